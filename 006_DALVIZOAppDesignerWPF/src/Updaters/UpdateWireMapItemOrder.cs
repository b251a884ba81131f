/*
 * Moves a group of wires to the end of their flow's wire list, in the given order, and repeats
 * this in related flows. A root flow only changes itself; otherwise each flow of the parent step
 * with the same key and the same parent flow type name is reordered by the same indexes.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System.Collections.Generic;
using System.Linq;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
    public class UpdateWireMapItemOrder
    {
        public event Action<List<AppWireMapItem>> Out;

        public void In(List<AppWireMapItem> items)
        {
            List<AppFlowMapItem> tRelativeFlows;
            // First throws on an empty list.
            AppFlowMapItem tParent = items.First().Parent;
            
            //save current order
            List<int> tIndexes = new List<int>(items.Count);
            foreach (AppWireMapItem tItem in items)
            {
                tIndexes.Add(tParent.WireItems.IndexOf(tItem));
            }

            //change order
            if (tParent.IsRootFlow)
                tRelativeFlows = new List<AppFlowMapItem>() { tParent };
            else
                tRelativeFlows = tParent
                    .ParentStepMapItem
                    .FlowMapItems
                    .Where(w =>
                        w.ParentFlowMapItem.TypeName == tParent.ParentFlowMapItem.TypeName &&
                        w.KeyName == tParent.KeyName
                    ).ToList();

            //Change order on relative steps
            foreach (AppFlowMapItem tRelativeFlow in tRelativeFlows)
            {
                // Wires are gathered by index before any removal, since removing shifts later
                // indexes; for example, [A,B,C,D] with items [B,A] gives indexes [1,0] and ends as
                // [C,D,B,A].
                List<AppWireMapItem> tWires = new List<AppWireMapItem>();
                foreach (int tIndex in tIndexes)
                {
                    tWires.Add(tRelativeFlow.WireItems[tIndex]);
                }

                foreach (AppWireMapItem tWire in tWires)
                {
                    tRelativeFlow.WireItems.Remove(tWire);
                }
                foreach (AppWireMapItem tWire in tWires)
                {
                    tRelativeFlow.WireItems.Add(tWire);
                }
            }

            Out(items);
        }
    }
}
