/*
 * Builds a new AppFlowMapItem from a given one and raises DefaultOutputPin with it; a null input
 * raises nothing.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Cloners
{
    public class CloneFlowMapItem
    {
        public void DefaultInputPin(AppFlowMapItem flowMapItem)
        {
            if (flowMapItem != null)
            {
                // Parent, type name and custom name go through the constructor. Children, both pin
                // collections and the pattern values are assigned straight from the source's
                // properties, with no new collections built here.
                AppFlowMapItem cloneFlowMapItem = new AppFlowMapItem(flowMapItem.ParentFlowMapItem, flowMapItem.TypeName, flowMapItem.CustomName)
                {
                    Children = flowMapItem.Children,
                    InputPins = flowMapItem.InputPins,
                    IsFlowStep = flowMapItem.IsFlowStep,
                    IsGlobalDefined = flowMapItem.IsGlobalDefined,
                    IsPreparedInstance = flowMapItem.IsPreparedInstance,
                    IsRootFlow = flowMapItem.IsRootFlow,
                    IsSingleInstance = flowMapItem.IsSingleInstance,
                    OutputPins = flowMapItem.OutputPins,
                    Pattern = flowMapItem.Pattern,
                    PatternParameters = flowMapItem.PatternParameters
                };

                this.DefaultOutputPin(cloneFlowMapItem);
            }
        }

        public event Action<AppFlowMapItem> DefaultOutputPin;
    }
}
