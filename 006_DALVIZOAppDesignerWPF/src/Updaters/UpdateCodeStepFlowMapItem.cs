/*
 * Applies an edited code step's settings to each flow map item that shares the step map item and
 * has the old key in a flow of the same type. It then re-keys that item in its parent's Children
 * dictionary and repoints wires at the new key. When done, it raises Out with the existing item so
 * the next updater in the chain runs.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Linq;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
    /// <summary>
    /// Responsible for updating wire which references to changed code step
    /// </summary>
    public class UpdateCodeStepFlowMapItem
    {
        /// <summary>
        /// Out is raised without a null check, so a handler must be attached before In is called.
        /// </summary>
        public void In(AppFlowMapItem existingItem, AppFlowMapItem editedItem)
        {
            string tOldWireStepKeyName;

            // Captured before the loop because existingItem may itself be one of the items changed
            // below, after which its KeyName would no longer match the others.
            string tOldKeyName = existingItem.KeyName;
            foreach (AppFlowMapItem tCodeStepItem in existingItem.ParentStepMapItem.FlowMapItems)
            {
                if (tCodeStepItem.ParentFlowMapItem.TypeName == existingItem.ParentFlowMapItem.TypeName &&
                   tCodeStepItem.KeyName == tOldKeyName)
                {
                    tOldWireStepKeyName = tCodeStepItem.KeyName;

                    // Removal must come first, while the old key is still valid, because after the
                    // copies below the key is read again and may differ.
                    tCodeStepItem.ParentFlowMapItem.Children.Remove(tCodeStepItem.KeyName);

                    tCodeStepItem.CustomName = editedItem.CustomName;
                    tCodeStepItem.IsGlobalDefined = editedItem.IsGlobalDefined;
                    tCodeStepItem.IsPreparedInstance = editedItem.IsPreparedInstance;
                    tCodeStepItem.IsSingleInstance = editedItem.IsSingleInstance;
                    tCodeStepItem.Pattern = editedItem.Pattern;
                    tCodeStepItem.PatternParameters = editedItem.PatternParameters;
                    tCodeStepItem.TypeName = editedItem.TypeName;

                    // re-store
                    if (!tCodeStepItem.ParentFlowMapItem.Children.ContainsKey(tCodeStepItem.KeyName))
                        tCodeStepItem.ParentFlowMapItem.Children.Add(tCodeStepItem.KeyName, tCodeStepItem);

                    // wire references to changed code step
                    string tNewKeyName = tCodeStepItem.KeyName;
                    // Wires name steps by key, so when a key changes, for example from 'Calc' to
                    // 'Calc2', each wire whose source or target is 'Calc' is rewritten to 'Calc2'.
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
            }

            // call the following updaters
            Out(existingItem);
        }

        public event Action<AppFlowMapItem> Out;        
    }
}
