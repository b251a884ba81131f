using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.TypeConverters
{
    /// <summary>
    /// Rebuilds the flow definitions and the global step definitions of AppDefinition.Instance from
    /// the flow map items: steps with their options, wires, and the design attributes of remarks,
    /// pins, steps and wires. It is the reverse of PrepareRootFlowMapItems and
    /// PrepareChildrenFlowMapItems. The settings are left as they are.
    /// </summary>
    public class ConvertToAppDefinition
    {
        public event Action<List<AppFlowMapItem>> Out;

        public void FlowMapItems(List<AppFlowMapItem> flowMapItems)
        {
            // A flow type may stand at several places of the map. Its definition is taken from the
            // flow shown in the chart, where the edits are made, else from its first place.
            var currentFlowMapItem = Cache<AppFlowMapItem>.Value;
            var flows = new Dictionary<string, AppFlowMapItem>();

            foreach (var flowMapItem in flowMapItems)
                CollectFlows(flows, flowMapItem, currentFlowMapItem);

            foreach (var flow in flows.Values)
            {
                AppDefinition.Instance.FlowDefinitions[flow.TypeName] = ToFlowDefinition(flow);

                // A global step shows in the flows with the values of its global definition.
                foreach (var child in flow.Children.Values)
                {
                    if (child.IsGlobalDefined && !AppDefinition.Instance.GlobalStepDefinitions.Collection.ContainsKey(child.KeyName))
                    {
                        var globalStepDefinition = ToStepDefinition(child);

                        AppDefinition.Instance.GlobalStepDefinitions.Collection.Add(globalStepDefinition.KeyName, globalStepDefinition);
                    }
                }
            }

            Out(flowMapItems);
        }

        /// <summary>
        /// Root flows and flow steps are flows; code steps have no definition of their own.
        /// </summary>
        private static void CollectFlows(Dictionary<string, AppFlowMapItem> flows, AppFlowMapItem flowMapItem, AppFlowMapItem currentFlowMapItem)
        {
            if (!flowMapItem.IsRootFlow && !flowMapItem.IsFlowStep)
                return;

            if (!flows.ContainsKey(flowMapItem.TypeName) || flowMapItem == currentFlowMapItem)
                flows[flowMapItem.TypeName] = flowMapItem;

            foreach (var childFlowMapItem in flowMapItem.Children.Values)
                CollectFlows(flows, childFlowMapItem, currentFlowMapItem);
        }

        private static AppFlowDefinition ToFlowDefinition(AppFlowMapItem flowMapItem)
        {
            var flowDefinition = new AppFlowDefinition { TypeName = flowMapItem.TypeName };

            foreach (var child in flowMapItem.Children.Values)
                flowDefinition.StepDefinitions[child.KeyName] = ToStepDefinition(child);

            // The position of a wire in the list is the key of its design attribute.
            for (var index = 0; index < flowMapItem.WireItems.Count; index++)
            {
                var wireMapItem = flowMapItem.WireItems[index];

                flowDefinition.WireDefinitions.Add(new AppWireDefinition(index)
                {
                    Source = new AppWirePart { StepKeyName = wireMapItem.Source.StepKeyName, PinKeyName = wireMapItem.Source.PinKeyName },
                    Target = new AppWirePart { StepKeyName = wireMapItem.Target.StepKeyName, PinKeyName = wireMapItem.Target.PinKeyName }
                });
            }

            AddDesignAttributes(flowDefinition, flowMapItem);

            return flowDefinition;
        }

        private static AppStepDefinition ToStepDefinition(AppFlowMapItem flowMapItem)
        {
            return new AppStepDefinition
            {
                TypeName = flowMapItem.TypeName,
                CustomName = flowMapItem.CustomName,
                IsGlobalDefined = flowMapItem.IsGlobalDefined,
                IsPreparedInstance = flowMapItem.IsPreparedInstance,
                IsSingleInstance = flowMapItem.IsSingleInstance,
                Pattern = flowMapItem.Pattern,
                PatternParameters = flowMapItem.PatternParameters
            };
        }

        /// <summary>
        /// Writes the design attributes in the key forms that PrepareChildrenFlowMapItems reads: "?pin"
        /// (or empty) for a pin of the flow itself, "step" and "step?pin" for a pin of a child step,
        /// the step key for a step, and the wire's index for a wire.
        /// </summary>
        private static void AddDesignAttributes(AppFlowDefinition flowDefinition, AppFlowMapItem flowMapItem)
        {
            var designAttributes = flowDefinition.DesignAttributes;

            foreach (var flowRemarkItem in flowMapItem.FlowRemarks)
                designAttributes.Add(new AppDesignAttribute
                {
                    ElementType = ElementTypes.FlowRemark,
                    Caption = flowRemarkItem.Caption,
                    Position = DesignAttributeEx.GetPositionString(flowRemarkItem.Position),
                    Size = DesignAttributeEx.GetSizeString(flowRemarkItem.Size)
                });

            // Pins of the flow itself have an absolute place in its own chart.
            foreach (var pinItem in flowMapItem.InputPins.Values)
                designAttributes.Add(ToFlowPinDesignAttribute(pinItem, ElementTypes.InputPin));

            foreach (var pinItem in flowMapItem.OutputPins.Values)
                designAttributes.Add(ToFlowPinDesignAttribute(pinItem, ElementTypes.OutputPin));

            foreach (var child in flowMapItem.Children.Values)
            {
                // Pins of a step sit on an edge of the step.
                foreach (var pinItem in child.InputPins.Values)
                    designAttributes.Add(ToStepPinDesignAttribute(child, pinItem, ElementTypes.InputPin));

                foreach (var pinItem in child.OutputPins.Values)
                    designAttributes.Add(ToStepPinDesignAttribute(child, pinItem, ElementTypes.OutputPin));

                designAttributes.Add(new AppDesignAttribute
                {
                    ElementType = ElementTypes.Step,
                    ElementKey = child.KeyName,
                    Position = DesignAttributeEx.GetPositionString(child.Position),
                    Size = DesignAttributeEx.GetSizeString(child.Size)
                });
            }

            for (var index = 0; index < flowMapItem.WireItems.Count; index++)
            {
                var wireMapItem = flowMapItem.WireItems[index];

                designAttributes.Add(new AppDesignAttribute
                {
                    ElementType = ElementTypes.Wire,
                    ElementKey = index.ToString(),
                    Caption = wireMapItem.Caption ?? string.Empty,
                    LabelPosition = DesignAttributeEx.GetPositionString(wireMapItem.CaptionPosition),
                    Points = DesignAttributeEx.GetPointStrings(wireMapItem.Points)
                });
            }
        }

        private static AppDesignAttribute ToFlowPinDesignAttribute(AppPinItem pinItem, ElementTypes elementType)
        {
            return new AppDesignAttribute
            {
                ElementType = elementType,
                ElementKey = string.IsNullOrEmpty(pinItem.KeyName) ? string.Empty : "?" + pinItem.KeyName,
                Position = DesignAttributeEx.GetPositionString(pinItem.FlowPinPosition),
                LabelPosition = DesignAttributeEx.GetPositionString(pinItem.FlowPinCaptionPosition)
            };
        }

        private static AppDesignAttribute ToStepPinDesignAttribute(AppFlowMapItem stepItem, AppPinItem pinItem, ElementTypes elementType)
        {
            return new AppDesignAttribute
            {
                ElementType = elementType,
                ElementKey = string.IsNullOrEmpty(pinItem.KeyName) ? stepItem.KeyName : stepItem.KeyName + "?" + pinItem.KeyName,
                Position = DesignAttributeEx.GetPositionString(pinItem.StepPinPosition),
                LabelPosition = DesignAttributeEx.GetPositionString(pinItem.StepPinCaptionPosition)
            };
        }
    }
}
