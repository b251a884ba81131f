/*
 * Opens a modal dialog owned by and centred on the main window, pre-filled with the remark item's
 * caption, and on acceptance writes the edited caption back and raises Out with the same item.
 */
using System;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.EditWindows;

using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Editors
{
    public class EditFlowRemarkItem
    {
        public event Action<AppFlowRemarkItem> Out;
       
        public void In(AppFlowRemarkItem item)
        {
            EditFlowRemarkWindow tWindow = new EditFlowRemarkWindow();
            tWindow.textBoxCaption.Text = item.Caption;

            tWindow.Owner = MainWindow.Instance;
            tWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var tDialogResult = tWindow.ShowDialog();
            
            // ShowDialog returns a nullable bool, so Cancel or closing the window leaves the item
            // unchanged and raises no event.
            if (tDialogResult.HasValue && tDialogResult.Value)
            {
                item.Caption = tWindow.textBoxCaption.Text;
                Out(item);
            }
        }
    }
}
