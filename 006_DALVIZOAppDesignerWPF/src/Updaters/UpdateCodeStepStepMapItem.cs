/*
 * Pushes the edited step map item's settings to all its flow map items in every flow, with no
 * filtering. Each item is re-keyed in its parent's Children dictionary, and wires that referenced
 * its old key are rewritten. Then Out is raised with the existing item for the following updaters.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Linq;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
    public class UpdateCodeStepStepMapItem
    {
        public void In(AppStepMapItem existingItem, AppStepMapItem editedItem)
        {
            string tOldWireStepKeyName;

            foreach (AppFlowMapItem tCodeStepItem in existingItem.FlowMapItems)
            {
                // The old key is taken per item before the copies, since each item's key is read
                // again afterwards and compared.
                tOldWireStepKeyName = tCodeStepItem.KeyName;
                tCodeStepItem.ParentFlowMapItem.Children.Remove(tCodeStepItem.KeyName);

                tCodeStepItem.IsGlobalDefined = editedItem.IsGlobalDefined;
                tCodeStepItem.IsPreparedInstance = editedItem.IsPreparedInstance;
                tCodeStepItem.IsSingleInstance = editedItem.IsSingleInstance;
                tCodeStepItem.Pattern = editedItem.Pattern;
                tCodeStepItem.PatternParameters = editedItem.PatternParameters;
                tCodeStepItem.TypeName = editedItem.TypeName;
                // CustonName only on global-defined items ...
                if (editedItem.IsGlobalDefined) tCodeStepItem.CustomName = editedItem.CustomName;

                // re-store
                if (!tCodeStepItem.ParentFlowMapItem.Children.ContainsKey(tCodeStepItem.KeyName))
                    tCodeStepItem.ParentFlowMapItem.Children.Add(tCodeStepItem.KeyName, tCodeStepItem);

                // wire references to changed code step
                string tNewKeyName = tCodeStepItem.KeyName;
                // If the key is unchanged, the wires already point at the right step and are left
                // alone.
                if (tOldWireStepKeyName != tNewKeyName)
                {
                    foreach (AppWireMapItem tWireItem in tCodeStepItem.ParentFlowMapItem.WireItems.Where(w => w.Source.StepKeyName == tOldWireStepKeyName))
                    {
                        tWireItem.Source.StepKeyName = tNewKeyName;
                    }
                    foreach (AppWireMapItem tWireItem in tCodeStepItem.ParentFlowMapItem.WireItems.Where(w => w.Target.StepKeyName == tOldWireStepKeyName))
                    {
                        tWireItem.Target.StepKeyName = tNewKeyName;
                    }
                }
            }

            // call the following updaters
            Out(existingItem);
        }

        /// <summary>
        /// Must have a subscriber before In runs, as it is invoked without a null check.
        /// </summary>
        public event Action<AppStepMapItem> Out;
    }
}
