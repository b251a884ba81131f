/*
 * Builds a new AppStepMapItem from a given one and raises DefaultOutputPin with it.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Cloners
{
    public class CloneStepMapItem
    {
        public void DefaultInputPin(AppStepMapItem stepMapItem)
        {
            // Type name and global flag go through the constructor. Everything else, including
            // FlowMapItems and both pin collections, is assigned straight from the source's
            // properties, with no new collections built here. A null argument throws when TypeName
            // is read.
            AppStepMapItem cloneStepMapItem = new AppStepMapItem(stepMapItem.TypeName, stepMapItem.IsGlobalDefined)
            {
                CustomName = stepMapItem.CustomName,
                FlowMapItems = stepMapItem.FlowMapItems,
                InputPins = stepMapItem.InputPins,
                IsFlowStep = stepMapItem.IsFlowStep,
                IsPreparedInstance = stepMapItem.IsPreparedInstance,
                IsRootFlow = stepMapItem.IsRootFlow,
                IsSingleInstance = stepMapItem.IsSingleInstance,
                OutputPins = stepMapItem.OutputPins,
                Pattern = stepMapItem.Pattern,
                PatternParameters = stepMapItem.PatternParameters
            };

            this.DefaultOutputPin(cloneStepMapItem);
        }

        public event Action<AppStepMapItem> DefaultOutputPin;
    }
}
