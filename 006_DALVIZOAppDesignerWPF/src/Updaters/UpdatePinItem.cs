/*
 * Renames a pin, rewrites every place that refers to it by its old key, and then raises Out with
 * the pin. Which collections change depends on the pin's parent: a root flow, a flow step, another
 * kind of flow, or a step map item. Each branch first re-keys the pin dictionaries of the affected
 * flows. It then repoints the pin name on wires whose endpoint matched the old name. These are
 * either wires with an empty step key inside a flow, or wires in a parent flow that address the
 * flow by its key. Only the key name is read from the values argument.
 */
using System;
using System.Linq;
using System.Windows.Documents;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System.Collections.Generic;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
    public class UpdatePinItem
    {
        public event Action<AppPinItem> Out;

        public void In(AppPinItem pinItem, AppPinItem values)
        {
            // Saved before the rename because dictionaries are still keyed, and wires still named,
            // by the old key; for example, renaming 'Amount' to 'Total' looks up 'Amount'
            // everywhere below.
            string tItemPinKeyName = pinItem.KeyName;
            // The edited pin takes the new name at once, before any dictionary or wire is touched.
            pinItem.KeyName = values.KeyName;

            AppPinItem tPinItem;
            // The parent's runtime type selects the branch; a flow parent is split further by its
            // IsRootFlow and IsFlowStep flags.
            if (pinItem.Parent is AppFlowMapItem)
            {
                AppFlowMapItem tFlow = (AppFlowMapItem)pinItem.Parent;
                // For a root flow, only this flow's own pin dictionary and its own wires are
                // changed.
                if (tFlow.IsRootFlow)
                {
                    if (pinItem.Direction == Directions.In)
                    {
                        // A dictionary key cannot be changed in place, so the entry is removed and
                        // added again; the indexer throws KeyNotFoundException if the old key is
                        // missing.
                        tPinItem = tFlow.InputPins[tItemPinKeyName];
                        tFlow.InputPins.Remove(tItemPinKeyName);
                        tPinItem.KeyName = values.KeyName;

                        // If another pin already holds the new key, the renamed pin is not added
                        // back and the existing entry under that key stays.
                        if (!tFlow.InputPins.ContainsKey(tPinItem.KeyName))
                            tFlow.InputPins.Add(tPinItem.KeyName, tPinItem);
                    }
                    else
                    {
                        tPinItem = tFlow.OutputPins[tItemPinKeyName];
                        tFlow.OutputPins.Remove(tItemPinKeyName);
                        tPinItem.KeyName = values.KeyName;

                        if (!tFlow.OutputPins.ContainsKey(tPinItem.KeyName))
                            tFlow.OutputPins.Add(tPinItem.KeyName, tPinItem);
                    }

                    // Wires with an empty step key refer to this flow's own pins: input pins are
                    // matched on the wire source, output pins on the wire target.
                    if (pinItem.Direction == Directions.In)
                    {
                        // Example: renaming input 'A' to 'B' changes a wire source from (empty
                        // step, 'A') to (empty step, 'B').
                        foreach (AppWireMapItem tItem in tFlow.WireItems.Where(w => string.IsNullOrEmpty(w.Source.StepKeyName) && w.Source.PinKeyName == tItemPinKeyName))
                        {
                            tItem.Source.PinKeyName = values.KeyName;
                        }
                    }
                    else
                    {
                        foreach (AppWireMapItem tItem in tFlow.WireItems.Where(w => string.IsNullOrEmpty(w.Target.StepKeyName) && w.Target.PinKeyName == tItemPinKeyName))
                        {
                            tItem.Target.PinKeyName = values.KeyName;
                        }
                    }
                }
                else if (tFlow.IsFlowStep)
                {
                    //Update Pin
                    foreach (AppFlowMapItem tFlowMapItem in tFlow.ParentStepMapItem.FlowMapItems)
                    {
                        // A flow step's pin is renamed in every flow of its parent step map item,
                        // and each of those flows must contain the old key or the indexer throws.
                        if (pinItem.Direction == Directions.In)
                        {
                            tPinItem = tFlowMapItem.InputPins[tItemPinKeyName];
                            tFlowMapItem.InputPins.Remove(tItemPinKeyName);
                            tPinItem.KeyName = values.KeyName;

                            if (!tFlowMapItem.InputPins.ContainsKey(tPinItem.KeyName))
                                tFlowMapItem.InputPins.Add(tPinItem.KeyName, tPinItem);
                        }
                        else
                        {
                            tPinItem = tFlowMapItem.OutputPins[tItemPinKeyName];
                            tFlowMapItem.OutputPins.Remove(tItemPinKeyName);
                            tPinItem.KeyName = values.KeyName;

                            if (!tFlowMapItem.OutputPins.ContainsKey(tPinItem.KeyName))
                                tFlowMapItem.OutputPins.Add(tPinItem.KeyName, tPinItem);
                        }
                    }

                    //Update Relative Wire
                    foreach (AppFlowMapItem tFlowStepItem in tFlow.ParentStepMapItem.FlowMapItems)
                    {
                        // Second pass: in each flow's parent flow, wires that address the flow by
                        // its step key are repointed; there an input pin is a wire target and an
                        // output pin a wire source.
                        if (pinItem.Direction == Directions.In)
                        {
                            // Matched on both the flow's key and the old pin name, so wires to
                            // other steps with a same-named pin are left alone.
                            foreach (AppWireMapItem tWireItem in tFlowStepItem
                                .ParentFlowMapItem
                                .WireItems
                                .Where(w => w.Target.StepKeyName == tFlowStepItem.KeyName && w.Target.PinKeyName == tItemPinKeyName)
                            )
                            {
                                tWireItem.Target.PinKeyName = values.KeyName;
                            }
                        }
                        else
                        {
                            foreach (AppWireMapItem tWireItem in tFlowStepItem
                                .ParentFlowMapItem
                                .WireItems
                                .Where(w => w.Source.StepKeyName == tFlowStepItem.KeyName && w.Source.PinKeyName == tItemPinKeyName)
                            )
                            {
                                tWireItem.Source.PinKeyName = values.KeyName;
                            }
                        }
                    }

                    // Third pass: the same flows' internal wires with an empty step key, matched
                    // as in the root flow case.
                    foreach (AppFlowMapItem tFlowMapItem in tFlow.ParentStepMapItem.FlowMapItems)
                    {
                        if (pinItem.Direction == Directions.In)
                        {
                            foreach (AppWireMapItem tItem in tFlowMapItem.WireItems.Where(w => string.IsNullOrEmpty(w.Source.StepKeyName) && w.Source.PinKeyName == tItemPinKeyName))
                            {
                                tItem.Source.PinKeyName = values.KeyName;
                            }
                        }
                        else
                        {
                            foreach (AppWireMapItem tItem in tFlowMapItem.WireItems.Where(w => string.IsNullOrEmpty(w.Target.StepKeyName) && w.Target.PinKeyName == tItemPinKeyName))
                            {
                                tItem.Target.PinKeyName = values.KeyName;
                            }
                        }
                    }
                }
                else
                {
                    // For any other flow, the set of flows to rename comes from
                    // ToSimilarFlowMapItems, and each of them must hold the old key.
                    List<AppFlowMapItem> tSimilarFlowMapItems = tFlow.ToSimilarFlowMapItems();

                    //Update Pin
                    foreach (AppFlowMapItem tSimilarStep in tSimilarFlowMapItems)
                    {
                        if (pinItem.Direction == Directions.In)
                        {
                            tPinItem = tSimilarStep.InputPins[tItemPinKeyName];
                            tSimilarStep.InputPins.Remove(tItemPinKeyName);
                            tPinItem.KeyName = values.KeyName;

                            if (!tSimilarStep.InputPins.ContainsKey(tPinItem.KeyName))
                                tSimilarStep.InputPins.Add(tPinItem.KeyName, tPinItem);
                        }
                        else
                        {
                            tPinItem = tSimilarStep.OutputPins[tItemPinKeyName];
                            tSimilarStep.OutputPins.Remove(tItemPinKeyName);
                            tPinItem.KeyName = values.KeyName;

                            if (!tSimilarStep.OutputPins.ContainsKey(tPinItem.KeyName))
                                tSimilarStep.OutputPins.Add(tPinItem.KeyName, tPinItem);
                        }
                    }

                    // Unlike the flow step branch, internal wires with an empty step key are not
                    // changed here; only wires in each flow's parent flow that address it by key
                    // are repointed.
                    if (!tFlow.IsRootFlow)
                    {
                        //Update Relative Wire
                        foreach (AppFlowMapItem tSimilarStep in tSimilarFlowMapItems)
                        {
                            if (pinItem.Direction == Directions.In)
                            {
                                foreach (AppWireMapItem tWireItem in tSimilarStep
                                    .ParentFlowMapItem
                                    .WireItems
                                    .Where(w => w.Target.StepKeyName == tSimilarStep.KeyName && w.Target.PinKeyName == tItemPinKeyName)
                                )
                                {
                                    tWireItem.Target.PinKeyName = values.KeyName;
                                }
                            }
                            else
                            {
                                foreach (AppWireMapItem tWireItem in tSimilarStep
                                    .ParentFlowMapItem
                                    .WireItems
                                    .Where(w => w.Source.StepKeyName == tSimilarStep.KeyName && w.Source.PinKeyName == tItemPinKeyName)
                                )
                                {
                                    tWireItem.Source.PinKeyName = values.KeyName;
                                }
                            }
                        }
                    }
                }
            }
            else if (pinItem.Parent is AppStepMapItem)
            {
                // A pin owned by a step map item is renamed in each of the step's flows, with up
                // to three updates per flow inside this loop.
                AppStepMapItem tParent = (AppStepMapItem)pinItem.Parent;

                //1. Update pin   
                foreach (AppFlowMapItem tFlowMapItem in tParent.FlowMapItems)
                {
                    if (pinItem.Direction == Directions.In)
                    {
                        // Unlike the flow branches, a flow without the old key is skipped instead
                        // of throwing.
                        if (tFlowMapItem.InputPins.ContainsKey(tItemPinKeyName))
                        {
                            tPinItem = tFlowMapItem.InputPins[tItemPinKeyName];
                            tFlowMapItem.InputPins.Remove(tPinItem.KeyName);
                            tPinItem.KeyName = values.KeyName;

                            if (!tFlowMapItem.InputPins.ContainsKey(tPinItem.KeyName))
                                tFlowMapItem.InputPins.Add(tPinItem.KeyName, tPinItem);
                        }
                    }
                    else
                    {
                        if (tFlowMapItem.OutputPins.ContainsKey(tItemPinKeyName))
                        {
                            tPinItem = tFlowMapItem.OutputPins[tItemPinKeyName];
                            tFlowMapItem.OutputPins.Remove(tPinItem.KeyName);
                            tPinItem.KeyName = values.KeyName;

                            if (!tFlowMapItem.OutputPins.ContainsKey(tPinItem.KeyName))
                                tFlowMapItem.OutputPins.Add(tPinItem.KeyName, tPinItem);
                        }
                    }

                    //2. Update relative Wire target
                    if (!tParent.IsRootFlow)
                    {
                        // For a step that is not a root flow, wires in each flow's parent flow
                        // that address the flow by key are repointed: the target for input pins,
                        // the source for output pins.
                        if (pinItem.Direction == Directions.In)
                        {
                            foreach (AppWireMapItem tWireItem in tFlowMapItem
                                .ParentFlowMapItem
                                .WireItems
                                .Where(w => w.Target.StepKeyName == tFlowMapItem.KeyName && w.Target.PinKeyName == tItemPinKeyName)
                            )
                            {
                                tWireItem.Target.PinKeyName = values.KeyName;
                            }
                        }
                        else
                        {
                            foreach (AppWireMapItem tWireItem in tFlowMapItem
                                .ParentFlowMapItem
                                .WireItems
                                .Where(w => w.Source.StepKeyName == tFlowMapItem.KeyName && w.Source.PinKeyName == tItemPinKeyName)
                            )
                            {
                                tWireItem.Source.PinKeyName = values.KeyName;
                            }
                        }
                    }

                    //3. update relative wire source
                    if (tParent.IsRootFlow || tParent.IsFlowStep)
                    {
                        // Root flows and flow steps also get their internal empty-step-key wires
                        // renamed; other steps keep them.
                        if (pinItem.Direction == Directions.In)
                        {
                            foreach (AppWireMapItem tItem in tFlowMapItem.WireItems.Where(w => string.IsNullOrEmpty(w.Source.StepKeyName) && w.Source.PinKeyName == tItemPinKeyName))
                            {
                                tItem.Source.PinKeyName = values.KeyName;
                            }
                        }
                        else
                        {
                            foreach (AppWireMapItem tItem in tFlowMapItem.WireItems.Where(w => string.IsNullOrEmpty(w.Target.StepKeyName) && w.Target.PinKeyName == tItemPinKeyName))
                            {
                                tItem.Target.PinKeyName = values.KeyName;
                            }
                        }
                    }
                }
            }
            else
            {
                // Any other parent type stops here with an exception, so Out is not raised, but
                // the edited pin has already taken the new key name.
                throw new ArgumentOutOfRangeException("pinItem", "UpdatPinItem: This kind of parent is not supported (yet)");
            }


            // Raised once with the edited pin after all renames in the chosen branch are done.
            this.Out(pinItem);
        }
    }
}
