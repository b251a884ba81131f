/*
 * Drops unwired pins from flow map items and removes the same pin keys from the items returned by
 * ToSimilarFlowMapItems. StepMapItem cleans every child flow map item of a step, while FlowMapItem
 * cleans one item. Both then pass their argument to Out.
 */
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.WPF.Extensions;

namespace DALVIZO.AppDesigner.WPF.Removers
{
    public class RemoveUnusedPinItems
    {
        #region Methods

        public void StepMapItem(AppStepMapItem instance)
        {
            foreach(AppFlowMapItem tAppFlowMapItem in instance.FlowMapItems)
            {
                DoRemove(tAppFlowMapItem);
            }

            Out.Invoke(instance);
        }

        public void FlowMapItem(AppFlowMapItem instance)
        {
            DoRemove(instance);

            Out.Invoke(instance);
        }

        private static void DoRemove(AppFlowMapItem instance)
        {
            // Pins are collected first and removed in a second loop, so InputPins is not changed
            // while its Values are being enumerated.
            List<AppPinItem> tInputPinItemsToRemove = new List<AppPinItem>();

            foreach(AppPinItem tPinItem in instance.InputPins.Values)
            {
                // The item must have a parent, whose WireItems are searched. Example: input pin P
                // on step S stays only if some wire's Target has StepKeyName S and PinKeyName P.
                if (instance.ParentFlowMapItem.WireItems.Count(w => w.Target.StepKeyName == instance.KeyName && w.Target.PinKeyName == tPinItem.KeyName) == 0)
                {
                    tInputPinItemsToRemove.Add(tPinItem);
                }
            }
            foreach (AppPinItem tPinItem in tInputPinItemsToRemove) instance.InputPins.Remove(tPinItem.KeyName);

            List<AppPinItem> tOutputPinItemsToRemove = new List<AppPinItem>();
            foreach (AppPinItem tPinItem in instance.OutputPins.Values)
            {
                // Output pins are matched the same way, but against each wire's Source instead of
                // its Target.
                if (instance.ParentFlowMapItem.WireItems.Count(w => w.Source.StepKeyName == instance.KeyName && w.Source.PinKeyName == tPinItem.KeyName) == 0)
                {
                    tOutputPinItemsToRemove.Add(tPinItem);
                }
            }
            foreach (AppPinItem tPinItem in tOutputPinItemsToRemove) instance.OutputPins.Remove(tPinItem.KeyName);

            // Similar items lose pins with the same key names, taken from this item's lists,
            // without checking their own wires.
            foreach (AppFlowMapItem tSimilarFlowMapItem in instance.ToSimilarFlowMapItems())
            {
                foreach (AppPinItem tPinItem in tInputPinItemsToRemove) tSimilarFlowMapItem.InputPins.Remove(tPinItem.KeyName);
                foreach (AppPinItem tPinItem in tOutputPinItemsToRemove) tSimilarFlowMapItem.OutputPins.Remove(tPinItem.KeyName);
            }
        }
        #endregion Methods

        #region Events

        public event Action<IItem> Out;
        #endregion Events
    }
}
