/*
 * Copies an AppWireMapItem with its parent, caption and both end keys, and raises DefaultOutputPin
 * with the copy.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Cloners
{
    public class CloneWireMapItem
    {
        public void DefaultInputPin(AppWireMapItem wireMapItem)
        {
            AppWireMapItem cloneWireMapItem = new AppWireMapItem(wireMapItem.Parent)
            {
                Caption = wireMapItem.Caption,

                Source =
                {
                    PinKeyName = wireMapItem.Source.PinKeyName,
                    StepKeyName = wireMapItem.Source.StepKeyName
                },

                Target =
                {
                    PinKeyName = wireMapItem.Target.PinKeyName,
                    StepKeyName = wireMapItem.Target.StepKeyName
                }
            };

            this.DefaultOutputPin(cloneWireMapItem);
        }

        public event Action<AppWireMapItem> DefaultOutputPin;
    }
}
