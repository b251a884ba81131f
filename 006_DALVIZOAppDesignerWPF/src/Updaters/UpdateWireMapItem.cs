/*
 * Copies a wire's caption and endpoints onto the wire at the same list position in every flow of
 * the owning step, then raises Out with the edited wire.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
    public class UpdateWireMapItem
    {
        public event Action<AppWireMapItem> Out;

        public void In(AppWireMapItem item, AppWireMapItem values)
        {
            //Get index of the edited wire
            int tIndex = item.Parent.WireItems.IndexOf(item);

            //Update relative steps wires
            AppWireMapItem tWireMapItem;
            foreach (AppFlowMapItem tFlowMapItem in item.Parent.ParentStepMapItem.FlowMapItems)
            {
                // Matching is by position only, so all these flows must list their wires in the
                // same order; for example, editing the third wire updates each flow's third wire.
                tWireMapItem = tFlowMapItem.WireItems[tIndex];
                tWireMapItem.Caption = values.Caption;
                tWireMapItem.Source.StepKeyName = values.Source.StepKeyName;
                tWireMapItem.Source.PinKeyName = values.Source.PinKeyName;
                tWireMapItem.Target.StepKeyName = values.Target.StepKeyName;
                tWireMapItem.Target.PinKeyName = values.Target.PinKeyName;

                tWireMapItem.TryAddPinItemToParentFlowMapItem();
            }

            this.Out(item);
        }
    }
}
