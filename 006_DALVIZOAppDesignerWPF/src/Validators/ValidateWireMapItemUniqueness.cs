/*
 * Rejects a wire whose source and target key pair already exists among the wire definitions of its
 * parent flow's definition. OldWireMapItemInputPin stores the wire being edited and must be called
 * before NewWireMapItemInputPin for edit mode. In that mode a wire whose endpoints are unchanged
 * is accepted without a search, since the search would find the wire itself.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using System.Linq;
using System.Windows;
using System;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    public class ValidateWireMapItemUniqueness
    {
        #region Fields

        /// <summary>
        /// Set only by OldWireMapItemInputPin and never cleared in this class, so after the first
        /// edit every later call takes the edit path.
        /// </summary>
        AppWireMapItem _OldWireMapItem = null;

        #endregion Fields

        #region Public Methods

        public void NewWireMapItemInputPin(AppWireMapItem wireMapItem)
        {
            string tInfo = string.Empty;
            if (_OldWireMapItem != null)
            {
                // edit-mode: new item but has old type ...
                if (_OldWireMapItem.Source.KeyName != wireMapItem.Source.KeyName ||
                    _OldWireMapItem.Target.KeyName != wireMapItem.Target.KeyName)
                {
                    if (IsDuplicate(wireMapItem)) tInfo = "The Flow already contains this wire! Wire is not possible ...";
                }
            }
            else
            {
                // add wiring ...
                if (IsDuplicate(wireMapItem)) tInfo = "The Flow already contains this wire! Wire is not possible ...";
            }

            if (string.IsNullOrEmpty(tInfo)) ValidOutputPin(wireMapItem);
            else
            {
                MessageBox.Show(tInfo, "Validate if wire is duplicate", MessageBoxButton.OK, MessageBoxImage.Hand);
                InvalidOutputPin(wireMapItem);
            }
        }

        private static bool IsDuplicate(AppWireMapItem wireMapItem)
        {
            // ... get parent (which has to be flow) AppFlowMapItem
            AppFlowDefinition tFlowDefinition = AppDefinition.Instance.FlowDefinitions[wireMapItem.Parent.TypeName];

            // search for existing source/target combination
            if (tFlowDefinition.WireDefinitions.FirstOrDefault(w => w.Source.KeyName == wireMapItem.Source.KeyName && w.Target.KeyName == wireMapItem.Target.KeyName) != null) return true;
            else return false;
        }

        public void OldWireMapItemInputPin(AppWireMapItem wireMapItem)
        {
            // Kept for the next NewWireMapItemInputPin call.
            _OldWireMapItem = wireMapItem;
        }

        #endregion Public Methods

        #region Events

        public event Action<AppWireMapItem> InvalidOutputPin;

        public event Action<AppWireMapItem> ValidOutputPin;

        #endregion Events
    }
}
