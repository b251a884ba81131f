/*
 * Adds a wire to its own flow map item and adds a copy to every other flow map item of the same
 * parent step. Each copy gets its own source and target parts. After each add, the helper is asked
 * to add the matching pin to that flow. The original item is then passed on through Out.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.Adders
{
    public class AddWireMapItem
    {
        public event Action<AppWireMapItem> Out;
        public void In(AppWireMapItem item)
        {
            //Außerhalb foreach da sich die Wireitems verändern 
            AppFlowMapItem parentFlowMapItem = item.Parent;

            AppWireMapItem newItem;

            foreach (var flowMapItem in item.Parent.ParentStepMapItem.FlowMapItems)
            {
                if (flowMapItem == parentFlowMapItem)
                {
                    flowMapItem.WireItems.Add(item);
                    PinHelperEx.TryAddPinItemToParentFlowMapItem(item);
                }
                else
                {
                    newItem = new AppWireMapItem(flowMapItem)
                    {
                        Source = new AppWirePart { PinKeyName = item.Source.PinKeyName, StepKeyName = item.Source.StepKeyName },
                        Target = new AppWirePart { PinKeyName = item.Target.PinKeyName, StepKeyName = item.Target.StepKeyName }
                    };
                    flowMapItem.WireItems.Add(newItem);
                    PinHelperEx.TryAddPinItemToParentFlowMapItem(newItem);
                }
            }

            Out.Invoke(item);
        }
    }
}
