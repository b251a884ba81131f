/*
 * Describes the selected item on the remove button and forwards the item through Out. The button
 * is first cleared and disabled, then labeled and enabled for four item kinds; null or any other
 * kind leaves it disabled. ToolTip is set only for those kinds, so otherwise it keeps its old
 * text.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using System;
using DALVIZO.AppDesigner.WPF.FlowChartItems;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentRemoveButton
    {
        public void In(IItem item)
        {
            var tView = MainWindow.Instance.RemoveButton;

            tView.Label = string.Empty;
            tView.IsEnabled = false;

            if (item != null)
            {
                if (item is AppFlowRemarkItem)
                {
                    var tAppFlowRemarkItem = (AppFlowRemarkItem)item;

                    tView.Label = "Flow Remark";
                    tView.ToolTip = tAppFlowRemarkItem.Caption;
                    tView.IsEnabled = true;
                }
                else if (item is AppFlowMapItem)
                {
                    var tAppFlowMapItem = (AppFlowMapItem)item;

                    // The checks run in order, so an item that is both root flow and flow step
                    // gets Root Flow; an item that is neither is labeled Code Step.
                    if (tAppFlowMapItem.IsRootFlow) tView.Label = "Root Flow";
                    else if (tAppFlowMapItem.IsFlowStep) tView.Label = "Flow Step";
                    else tView.Label = "Code Step";
                    
                    tView.ToolTip = tAppFlowMapItem.KeyName;
                    tView.IsEnabled = true;
                }
                else if (item is AppPinItem)
                {
                    var tAppPinItem = (AppPinItem)item;

                    // A pin whose parent is the cached chart's flow map item is a Flow Pin. This
                    // reads Cache<FlowChart>.Value, which must be set.
                    if (Cache<FlowChart>.Value.FlowMapItem == tAppPinItem.Parent) tView.Label = "Flow Pin";
                    else tView.Label = "Step Pin";

                    tView.ToolTip = tAppPinItem.KeyName;
                    tView.IsEnabled = true;
                }
                else if (item is AppWireMapItem)
                {
                    var tAppWireMapItem = (AppWireMapItem)item;

                    tView.Label = "Wire";
                    // The wire tooltip shows the source and target key names, for example "S ->
                    // T".
                    tView.ToolTip = string.Format("{0} -> {1}", tAppWireMapItem.Source.KeyName, tAppWireMapItem.Target.KeyName);
                    tView.IsEnabled = true;
                }
            }

            Out.Invoke(item);
        }
        #region Events

        public event Action<IItem> Out;
        #endregion Events
    }
}
