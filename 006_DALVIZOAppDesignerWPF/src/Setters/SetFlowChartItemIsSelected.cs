/*
 * Applies a new selection to every element of the cached flow chart, then forwards the same
 * incoming collection on Out. The collection's size picks one selection mode for all of its
 * members. Every remark, pin, step, step pin and wire of the chart then goes through
 * SetIsSelected, which compares that element with the collection.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetFlowChartItemIsSelected
    {
        public event Action<ICollection<IFlowChartItem>> Out;

        public void FlowChartItemsIn(ICollection<IFlowChartItem> flowChartItems)
        {
            // The chart is read from the shared Cache, so that cache must hold a chart before this
            // input fires.
            var flowChart = Cache<FlowChartItems.FlowChart>.Value;
            SelectionModes selectionMode;
            // Example: 0 items give NotSelected, 1 gives SingleSelected and 3 give MultiSelected.
            // A lone item is therefore marked differently from the same item inside a group.
            if (flowChartItems.Count == 0)
                selectionMode = SelectionModes.NotSelected;
            else if (flowChartItems.Count == 1)
                selectionMode = SelectionModes.SingleSelected;
            else
                selectionMode = SelectionModes.MultiSelected;

            foreach (var flowChartFlowRemarkItem in flowChart.FlowRemarkItems)
            {
                SetIsSelected(flowChartItems, flowChartFlowRemarkItem, selectionMode);
            }
            foreach (var inputPinItem in flowChart.InputPinItems)
            {
                SetIsSelected(flowChartItems, inputPinItem, selectionMode);
            }
            foreach (var outputPinItem in flowChart.OutputPinItems)
            {
                SetIsSelected(flowChartItems, outputPinItem, selectionMode);
            }
            foreach (var stepItem in flowChart.StepItems)
            {
                SetIsSelected(flowChartItems, stepItem, selectionMode);
                // A step's pins are visited after the step itself. If the step is not in the
                // selection, its branch below has already cleared them.
                foreach (var inputPinItem in stepItem.InputPinItems)
                {
                    SetIsSelected(flowChartItems, inputPinItem, selectionMode);
                }
                foreach (var outputPinItem in stepItem.OutputPinItems)
                {
                    SetIsSelected(flowChartItems, outputPinItem, selectionMode);
                }
            }
            foreach (var wireItem in flowChart.WireItems)
            {
                SetIsSelected(flowChartItems, wireItem, selectionMode);
            }

            this.Out(flowChartItems);
        }

        /// <summary>
        /// Sets one element's state. Members take selectionMode. A non-member step is cleared
        /// together with its pins. A non-member step pin is left as it is, so it changes only
        /// through its step. Any other non-member is cleared.
        /// </summary>
        private static void SetIsSelected(ICollection<IFlowChartItem> flowChartItems, IFlowChartItem flowChartItem, SelectionModes selectionMode)
        {
            if (flowChartItems.Contains(flowChartItem))
            {
                // A member already in the target mode is left untouched. Otherwise it is cleared
                // first and then switched. Example: a SingleSelected item that joins a three-item
                // selection goes to NotSelected, then to MultiSelected.
                if (flowChartItem.IsSelected != selectionMode)
                {
                    flowChartItem.SetNotSelected();
                    switch (selectionMode)
                    {
                        case SelectionModes.MultiSelected:
                            flowChartItem.SetMultiSelect();
                            break;
                        case SelectionModes.NotSelected:
                            flowChartItem.SetNotSelected();
                            break;
                        case SelectionModes.SingleSelected:
                            flowChartItem.SetSingleSelect();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("flowChartItem");
                    }
                }
            }
            else if (flowChartItem is FlowChartStepItem)
            {
                // Each state is checked before clearing, so elements that are already NotSelected
                // get no call.
                if (flowChartItem.IsSelected != SelectionModes.NotSelected)
                    flowChartItem.SetNotSelected();
                var flowChartStepItem = (FlowChartStepItem)flowChartItem;
                foreach (var inputPinItem in flowChartStepItem.InputPinItems)
                {
                    if (inputPinItem.IsSelected != SelectionModes.NotSelected)
                        inputPinItem.SetNotSelected();
                }
                foreach (var outputPinItem in flowChartStepItem.OutputPinItems)
                {
                    if (outputPinItem.IsSelected != SelectionModes.NotSelected)
                        outputPinItem.SetNotSelected();
                }
            }
            else if (flowChartItem is FlowChartStepPinItem)
            {
                //Everything is legally selected
            }
            else
            {
                // Reached by non-members that are neither steps nor step pins. They are cleared
                // only when not already NotSelected.
                if (flowChartItem.IsSelected != SelectionModes.NotSelected)
                {
                    flowChartItem.SetNotSelected();
                }
            }

        }
    }
}
