/*
 * Checks that a flow remark has a caption, showing an error box and raising InvalidOut when it is
 * null or empty, and otherwise raising IsValidOut. A whitespace-only caption passes because the
 * check does not trim.
 */
using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    public class ValidateFlowRemarkItem
    {
        public event Action<AppFlowRemarkItem> IsValidOut;
        public event Action<AppFlowRemarkItem> InvalidOut;

        public void In(AppFlowRemarkItem item)
        {
            if (string.IsNullOrEmpty(item.Caption))
            {
                MessageBox.Show("Caption value is missing!", "Validate flow remark properties", MessageBoxButton.OK, MessageBoxImage.Error);

                InvalidOut(item);

                return;
            }

            IsValidOut(item);
        }
    }
}
