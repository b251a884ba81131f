/*
 * Expands root flow map items into a tree: an item whose type has a flow definition gets child
 * items, pins and wire items built from that flow's step and wire definitions. A caller passes the
 * roots to DefaultInputPin, which prepares each one in place and then raises DefaultOutputPin with
 * the same list. PrepareChildrenOfFlowMapItem fills one level in a fixed order (children, pins
 * through TryAddPinItem, wire items, remarks, then saved layout through TrySetDesignAttributes)
 * and then recurses into every child. Nesting ends only at items whose type has no flow
 * definition. All definitions are read from the shared AppDefinition.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.Preparers
{
    /// <summary>
    /// The class keeps no state besides the event. Each call works only on the items passed in and
    /// on the shared definitions.
    /// </summary>
    public class PrepareChildrenFlowMapItems
    {
        #region •members

        /// <summary>
        /// Raised once per DefaultInputPin call, after the whole tree has been prepared, with the
        /// same list instance that was passed in. It is invoked without a null check, so a handler
        /// must be attached before DefaultInputPin runs.
        /// </summary>
        public event Action<List<AppFlowMapItem>> DefaultOutputPin;

        #endregion •members

        #region ©methods

        /// <summary>
        /// Items are changed in place and the list itself is not replaced. An empty list prepares
        /// nothing but still raises the event.
        /// </summary>
        public void DefaultInputPin(List<AppFlowMapItem> rootFlowMapItems)
        {
            foreach (var rootFlowMapItem in rootFlowMapItems)            
                PrepareChildrenOfFlowMapItem(rootFlowMapItem);

            DefaultOutputPin(rootFlowMapItems);
        }

        /// <summary>
        /// Prepares one item and, through recursion, every item below it. Children are created
        /// first, and wire items and layout come after them, because the layout pass looks up
        /// children by key and wires by index. The recursion comes last, so each child is expanded
        /// only after its parent's level is complete.
        /// </summary>
        private void PrepareChildrenOfFlowMapItem(AppFlowMapItem flowMapItem)
        {
            // An item whose type is not a flow is a plain step. It gets no children, pins or
            // layout from here, and the recursion ends on this branch.
            if (!AppDefinition.Instance.FlowDefinitions.ContainsKey(flowMapItem.TypeName)) 
                return;

            flowMapItem.IsFlowStep = true;

            var flowDefinition = AppDefinition.Instance.FlowDefinitions[flowMapItem.TypeName];

            // Each step definition becomes a child stored under the step's KeyName. The child
            // starts with the step's own flags and pattern.
            foreach (var stepDefinition in flowDefinition.StepDefinitions.Values)
            {
                var childFlowMapItem = new AppFlowMapItem(flowMapItem, stepDefinition.TypeName, stepDefinition.CustomName)
                {
                    IsGlobalDefined = stepDefinition.IsGlobalDefined,
                    IsPreparedInstance = stepDefinition.IsPreparedInstance,
                    IsSingleInstance = stepDefinition.IsSingleInstance,
                    Pattern = stepDefinition.Pattern,
                    PatternParameters = stepDefinition.PatternParameters
                };

                // A global step definition stored under the child's KeyName overrides the local
                // values, including TypeName. The later recursion therefore expands the child by
                // the global type. IsGlobalDefined is set to true here whatever the local step
                // said.
                if (AppDefinition.Instance.GlobalStepDefinitions.Collection.ContainsKey(childFlowMapItem.KeyName))
                {
                    var globalStepDefinition = AppDefinition.Instance.GlobalStepDefinitions.Collection[childFlowMapItem.KeyName];

                    childFlowMapItem.CustomName = globalStepDefinition.CustomName;
                    childFlowMapItem.IsGlobalDefined = true;
                    childFlowMapItem.IsPreparedInstance = globalStepDefinition.IsPreparedInstance;
                    childFlowMapItem.IsSingleInstance = globalStepDefinition.IsSingleInstance;
                    childFlowMapItem.Pattern = globalStepDefinition.Pattern;
                    childFlowMapItem.PatternParameters = globalStepDefinition.PatternParameters;
                    childFlowMapItem.TypeName = globalStepDefinition.TypeName;
                }

                // The child is stored under the step definition's KeyName, which is the key the
                // wire and layout passes below look up.
                flowMapItem.Children.Add(stepDefinition.KeyName, childFlowMapItem);
            }

            // Wire sources that name a step add an output pin to that step. If no child exists
            // under the step key yet, one is created from the flow's step definition, or else from
            // a global step definition, or else as a bare item. The first match in that order
            // wins.
            foreach (var wireDefinitionItem in flowDefinition.WireDefinitions.Where(s => !string.IsNullOrEmpty(s.Source.StepKeyName)).ToList())
            {
                if (!flowMapItem.Children.ContainsKey(wireDefinitionItem.Source.StepKeyName))
                {
                    if (flowDefinition.StepDefinitions.ContainsKey(wireDefinitionItem.Source.StepKeyName))
                    {
                        var stepDefinition = flowDefinition.StepDefinitions[wireDefinitionItem.Source.StepKeyName];

                        var childFlowMapItem = new AppFlowMapItem(flowMapItem, stepDefinition.TypeName, stepDefinition.CustomName)
                        {
                            IsGlobalDefined = stepDefinition.IsGlobalDefined, 
                            IsPreparedInstance = stepDefinition.IsPreparedInstance,
                            IsSingleInstance = stepDefinition.IsSingleInstance,
                            Pattern = stepDefinition.Pattern, 
                            PatternParameters = stepDefinition.PatternParameters
                        };

                        // TryAddPinItem skips a pin name that is already present, so several wires
                        // leaving the same pin produce one pin.
                        TryAddPinItem(childFlowMapItem, wireDefinitionItem.Source.PinKeyName, Directions.Out);

                        flowMapItem.Children.Add(stepDefinition.KeyName, childFlowMapItem);
                    }
                    else if (AppDefinition.Instance.GlobalStepDefinitions.Collection.ContainsKey(wireDefinitionItem.Source.StepKeyName))
                    {
                        var globalStepDefinition = AppDefinition.Instance.GlobalStepDefinitions.Collection[wireDefinitionItem.Source.StepKeyName];

                        var childFlowMapItem = new AppFlowMapItem(flowMapItem, globalStepDefinition.TypeName, globalStepDefinition.CustomName)
                        {
                            IsGlobalDefined = globalStepDefinition.IsGlobalDefined, 
                            IsPreparedInstance = globalStepDefinition.IsPreparedInstance,
                            IsSingleInstance = globalStepDefinition.IsSingleInstance,
                            Pattern = globalStepDefinition.Pattern,
                            PatternParameters = globalStepDefinition.PatternParameters,
                        };

                        TryAddPinItem(childFlowMapItem, wireDefinitionItem.Source.PinKeyName, Directions.Out);

                        // Stored under the global definition's KeyName, not under the wire's step
                        // key that found it.
                        flowMapItem.Children.Add(globalStepDefinition.KeyName, childFlowMapItem);
                    }
                    else
                    {
                        // No definition matches, so the step key itself is passed as the type name
                        // and the item keeps its default settings.
                        var childFlowMapItem = new AppFlowMapItem(flowMapItem, wireDefinitionItem.Source.StepKeyName);

                        TryAddPinItem(childFlowMapItem, wireDefinitionItem.Source.PinKeyName, Directions.Out);

                        flowMapItem.Children.Add(wireDefinitionItem.Source.StepKeyName, childFlowMapItem);
                    }
                }
                else
                {
                    // The child already exists, either from the step loop or from an earlier wire,
                    // so it only gains the pin.
                    var childFlowMapItem = flowMapItem.Children[wireDefinitionItem.Source.StepKeyName];

                    TryAddPinItem(childFlowMapItem, wireDefinitionItem.Source.PinKeyName, Directions.Out);
                }
            }

            // Wire targets go through the same lookup chain but add input pins. Because this pass
            // runs after the source pass, a step first met as a source is found here and reused
            // instead of being created twice.
            foreach (var wireDefinitionItem in flowDefinition.WireDefinitions.Where(s => !string.IsNullOrEmpty(s.Target.StepKeyName)).ToList())
            {
                if (!flowMapItem.Children.ContainsKey(wireDefinitionItem.Target.StepKeyName))
                {
                    if (flowDefinition.StepDefinitions.ContainsKey(wireDefinitionItem.Target.StepKeyName))
                    {
                        var stepDefinition = flowDefinition.StepDefinitions[wireDefinitionItem.Target.StepKeyName];

                        var childFlowMapItem = new AppFlowMapItem(flowMapItem, stepDefinition.TypeName, stepDefinition.CustomName)
                        {
                            IsGlobalDefined = stepDefinition.IsGlobalDefined, 
                            IsPreparedInstance = stepDefinition.IsPreparedInstance,
                            IsSingleInstance = stepDefinition.IsSingleInstance,
                            Pattern = stepDefinition.Pattern,
                            PatternParameters = stepDefinition.PatternParameters,
                        }; 

                        TryAddPinItem(childFlowMapItem, wireDefinitionItem.Target.PinKeyName, Directions.In);

                        flowMapItem.Children.Add(stepDefinition.KeyName, childFlowMapItem);
                    }
                    else if (AppDefinition.Instance.GlobalStepDefinitions.Collection.ContainsKey(wireDefinitionItem.Target.StepKeyName))
                    {
                        var globalStepDefinition = AppDefinition.Instance.GlobalStepDefinitions.Collection[wireDefinitionItem.Target.StepKeyName];

                        var childFlowMapItem = new AppFlowMapItem(flowMapItem, globalStepDefinition.TypeName, globalStepDefinition.CustomName)
                        {
                            IsGlobalDefined = globalStepDefinition.IsGlobalDefined,
                            IsPreparedInstance = globalStepDefinition.IsPreparedInstance,
                            IsSingleInstance = globalStepDefinition.IsSingleInstance,
                            Pattern = globalStepDefinition.Pattern,
                            PatternParameters = globalStepDefinition.PatternParameters
                        };

                        TryAddPinItem(childFlowMapItem, wireDefinitionItem.Target.PinKeyName, Directions.In);

                        flowMapItem.Children.Add(globalStepDefinition.KeyName, childFlowMapItem);
                    }
                    else
                    {
                        // As for sources, an unmatched target key becomes both the type name and
                        // the key of a bare child.
                        var childFlowMapItem = new AppFlowMapItem(flowMapItem, wireDefinitionItem.Target.StepKeyName);

                        TryAddPinItem(childFlowMapItem, wireDefinitionItem.Target.PinKeyName, Directions.In);

                        flowMapItem.Children.Add(wireDefinitionItem.Target.StepKeyName, childFlowMapItem);
                    }
                }
                else
                {
                    var childFlowMapItem = flowMapItem.Children[wireDefinitionItem.Target.StepKeyName];

                    TryAddPinItem(childFlowMapItem, wireDefinitionItem.Target.PinKeyName, Directions.In);
                }
            }

            // A wire whose source has no step key starts at the flow's own boundary, so the flow
            // item itself gets an input pin of that name. For example, a wire from ("", "in1") to
            // ("Calc", "a") gives the flow the input pin "in1" and gives child Calc the input pin
            // "a".
            foreach (var w in flowDefinition.WireDefinitions.Where(s => string.IsNullOrEmpty(s.Source.StepKeyName)).ToList())
                TryAddPinItem(flowMapItem, w.Source.PinKeyName, Directions.In);

            // Likewise, an empty target step key means the wire ends at the boundary, and that pin
            // becomes an output pin of the flow item.
            foreach (var w in flowDefinition.WireDefinitions.Where(s => string.IsNullOrEmpty(s.Target.StepKeyName)).ToList())
                TryAddPinItem(flowMapItem, w.Target.PinKeyName, Directions.Out);

            // One wire item per definition, added in definition order, with the endpoint names set
            // on new AppWirePart objects. Wire layout entries refer to a wire by its position in
            // WireItems, so this order must match the definition list.
            foreach (var wire in flowDefinition.WireDefinitions)
            {
                var wireMapItem = new AppWireMapItem(flowMapItem)
                {
                    Source = new AppWirePart {PinKeyName = wire.Source.PinKeyName, StepKeyName = wire.Source.StepKeyName},
                    Target = new AppWirePart {PinKeyName = wire.Target.PinKeyName, StepKeyName = wire.Target.StepKeyName},
                };

                flowMapItem.WireItems.Add(wireMapItem);
            }

            // Remark entries belong to no step or pin. Each one becomes a remark of this flow,
            // with an absolute position and a size.
            foreach (var flowDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.FlowRemark))
                flowMapItem.FlowRemarks.Add(new AppFlowRemarkItem
                {
                    Caption = flowDesignAttribute.Caption,
                    ParentFlowMapItem = flowMapItem,
                    Position = flowDesignAttribute.Position.GetAbsolutePosition(),
                    Size = flowDesignAttribute.Size.GetSize()
                });

            // Must run after children, pins and wire items exist. Step and Wire entries only
            // update items already present, while pin entries may still create pins.
            TrySetDesignAttributes(flowMapItem, flowDefinition);

            // Depth-first over the children. A child whose type is itself a flow gets its own
            // children, pins and layout from its own definition.
            foreach (var childFlowMapItemValue in flowMapItem.Children.Values)
                PrepareChildrenOfFlowMapItem(childFlowMapItemValue);
        }

        /// <summary>
        /// Chooses InputPins or OutputPins by direction and adds a new pin under pinName only when
        /// that name is absent. An existing pin is left as it is.
        /// </summary>
        private static void TryAddPinItem(AppFlowMapItem flowMapItem, string pinName, Directions direction)
        {
            var collection = direction == Directions.In ? flowMapItem.InputPins : flowMapItem.OutputPins;

            if (collection.ContainsKey(pinName) == false)
            {
                var pinItem = new AppPinItem(flowMapItem, direction, pinName);

                collection.Add(pinName, pinItem);
            }
        }

        /// <summary>
        /// Applies saved layout. InputPin entries position input pins, OutputPin entries position output
        /// pins, and Step and Wire entries position children and wires. Entries whose step key
        /// matches no child are ignored.
        /// </summary>
        private static void TrySetDesignAttributes(AppFlowMapItem flowMapItem, AppFlowDefinition flowDefinition)
        {
            // ElementKey takes four forms. An empty key means the flow's own unnamed pin, "?pin" a
            // named pin of the flow, "step" the unnamed pin of a child, and "step?pin" a named pin
            // of a child. Missing pins are created on demand, but an entry whose child is missing
            // is skipped.
            foreach (var flowDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.InputPin))
            {
                if (string.IsNullOrEmpty(flowDesignAttribute.ElementKey))
                {
                    AppPinItem pinItem;

                    // An existing unnamed pin is looked up under the empty key, while a new one is
                    // stored under its own KeyName.
                    if (flowMapItem.InputPins.ContainsKey(string.Empty) == false)
                    {
                        pinItem = new AppPinItem(flowMapItem, Directions.In);

                        flowMapItem.InputPins.Add(pinItem.KeyName, pinItem);
                    }
                    else
                        pinItem = flowMapItem.InputPins[string.Empty];

                    // Pins of the flow item itself get FlowPin positions. Pins of children, set in
                    // the branches below, get StepPin positions instead.
                    pinItem.FlowPinPosition = flowDesignAttribute.Position.GetAbsolutePosition();
                    pinItem.FlowPinCaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();
                }
                else if (flowDesignAttribute.ElementKey.StartsWith("?", StringComparison.OrdinalIgnoreCase))
                {
                    // Removes the leading '?', so "?data" names the flow pin "data".
                    var pinKeyName = flowDesignAttribute.ElementKey.Remove(0, 1);

                    AppPinItem pinItem;

                    if (!flowMapItem.InputPins.ContainsKey(pinKeyName))
                    {
                        pinItem = new AppPinItem(flowMapItem, Directions.In, pinKeyName);

                        flowMapItem.InputPins.Add(pinItem.KeyName, pinItem);
                    }
                    else
                        pinItem = flowMapItem.InputPins[pinKeyName];

                    pinItem.FlowPinPosition = flowDesignAttribute.Position.GetAbsolutePosition();
                    pinItem.FlowPinCaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();
                }
                else if (!flowDesignAttribute.ElementKey.Contains('?'))
                {
                    if (flowMapItem.Children.ContainsKey(flowDesignAttribute.ElementKey))
                    {
                        var childFlowMapItem = flowMapItem.Children[flowDesignAttribute.ElementKey];

                        AppPinItem pinItem;

                        if (!childFlowMapItem.InputPins.ContainsKey(string.Empty))
                        {
                            pinItem = new AppPinItem(childFlowMapItem, Directions.In);

                            childFlowMapItem.InputPins.Add(pinItem.KeyName, pinItem);
                        }
                        else
                            pinItem = childFlowMapItem.InputPins[string.Empty];

                        // The step pin position comes from GetEdgePosition with the pin's
                        // direction, not from GetAbsolutePosition as for flow pins.
                        pinItem.StepPinPosition = flowDesignAttribute.Position.GetEdgePosition(pinItem.Direction);
                        pinItem.StepPinCaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();
                    }
                }
                else
                {
                    // Splits at the first '?'. "Calc?a" gives step "Calc" and pin "a", and "X?a?b"
                    // gives step "X" and pin "a?b".
                    var flowMapKeyName = flowDesignAttribute.ElementKey.Substring(0, flowDesignAttribute.ElementKey.IndexOf('?'));
                    var pinKeyName = flowDesignAttribute.ElementKey.Substring(flowDesignAttribute.ElementKey.IndexOf('?') + 1);

                    if (flowMapItem.Children.ContainsKey(flowMapKeyName))
                    {
                        var childFlowMapItem = flowMapItem.Children[flowMapKeyName];

                        AppPinItem pinItem;

                        if (!childFlowMapItem.InputPins.ContainsKey(pinKeyName))
                        {
                            pinItem = new AppPinItem(childFlowMapItem, Directions.In, pinKeyName);

                            childFlowMapItem.InputPins.Add(pinItem.KeyName, pinItem);
                        }
                        else
                            pinItem = childFlowMapItem.InputPins[pinKeyName];

                        pinItem.StepPinPosition = flowDesignAttribute.Position.GetEdgePosition(pinItem.Direction);
                        pinItem.StepPinCaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();
                    }
                }
            }

            // Same key forms as InputPin entries, applied to output pins.
            foreach (var flowDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.OutputPin))
            {
                // An empty key again means the flow's own unnamed pin, here on the output side.
                if (string.IsNullOrEmpty(flowDesignAttribute.ElementKey))
                {
                    AppPinItem pinItem;

                    if (!flowMapItem.OutputPins.ContainsKey(string.Empty))
                    {
                        pinItem = new AppPinItem(flowMapItem, Directions.Out);

                        flowMapItem.OutputPins.Add(pinItem.KeyName, pinItem);
                    }
                    else
                        pinItem = flowMapItem.OutputPins[string.Empty];

                    pinItem.FlowPinPosition = flowDesignAttribute.Position.GetAbsolutePosition();
                    pinItem.FlowPinCaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();
                }
                else if (flowDesignAttribute.ElementKey.StartsWith("?", StringComparison.OrdinalIgnoreCase))
                {
                    // "?result" names the flow's output pin "result", which is created when no
                    // wire produced it.
                    var pinKeyName = flowDesignAttribute.ElementKey.Remove(0, 1);

                    AppPinItem pinItem;

                    if (!flowMapItem.OutputPins.ContainsKey(pinKeyName))
                    {
                        pinItem = new AppPinItem(flowMapItem, Directions.Out, pinKeyName);

                        flowMapItem.OutputPins.Add(pinItem.KeyName, pinItem);
                    }
                    else
                        pinItem = flowMapItem.OutputPins[pinKeyName];

                    pinItem.FlowPinPosition = flowDesignAttribute.Position.GetAbsolutePosition();
                    pinItem.FlowPinCaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();
                }
                else if (!flowDesignAttribute.ElementKey.Contains('?'))
                {
                    // Only a key that matches an existing child has an effect. Otherwise the entry
                    // is skipped without creating a child.
                    if (flowMapItem.Children.ContainsKey(flowDesignAttribute.ElementKey))
                    {
                        var childFlowMapItem = flowMapItem.Children[flowDesignAttribute.ElementKey];

                        AppPinItem pinItem;

                        if (!childFlowMapItem.OutputPins.ContainsKey(string.Empty))
                        {
                            pinItem = new AppPinItem(childFlowMapItem, Directions.Out);

                            childFlowMapItem.OutputPins.Add(pinItem.KeyName, pinItem);
                        }
                        else
                            pinItem = childFlowMapItem.OutputPins[string.Empty];

                        // GetEdgePosition receives the pin's direction, which is Out for every pin
                        // reached in this loop.
                        pinItem.StepPinPosition = flowDesignAttribute.Position.GetEdgePosition(pinItem.Direction);
                        pinItem.StepPinCaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();
                    }
                }
                else
                {
                    // Same first-'?' split as for input pins. "Calc?sum" targets output pin "sum"
                    // of child Calc.
                    var flowMapKeyName = flowDesignAttribute.ElementKey.Substring(0, flowDesignAttribute.ElementKey.IndexOf('?'));
                    var pinKeyName = flowDesignAttribute.ElementKey.Substring(flowDesignAttribute.ElementKey.IndexOf('?') + 1);

                    if (flowMapItem.Children.ContainsKey(flowMapKeyName))
                    {
                        var childFlowMapItem = flowMapItem.Children[flowMapKeyName];

                        AppPinItem pinItem;

                        if (!childFlowMapItem.OutputPins.ContainsKey(pinKeyName))
                        {
                            pinItem = new AppPinItem(childFlowMapItem, Directions.Out, pinKeyName);

                            childFlowMapItem.OutputPins.Add(pinItem.KeyName, pinItem);
                        }
                        else
                            pinItem = childFlowMapItem.OutputPins[pinKeyName];

                        pinItem.StepPinPosition = flowDesignAttribute.Position.GetEdgePosition(pinItem.Direction);
                        pinItem.StepPinCaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();
                    }
                }
            }

            // Step entries set a child's absolute position and size. This method never sets the
            // position of the flow item itself.
            foreach (var flowDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.Step))
            {
                if (flowMapItem.Children.ContainsKey(flowDesignAttribute.ElementKey))
                {
                    var childFlowMapItem = flowMapItem.Children[flowDesignAttribute.ElementKey];

                    childFlowMapItem.Position = flowDesignAttribute.Position.GetAbsolutePosition();
                    childFlowMapItem.Size = flowDesignAttribute.Size.GetSize();
                }
            }

            foreach (var flowDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.Wire))
            {
                // ElementKey is read as a position in WireItems, which follows WireDefinitions
                // order, so "2" means the third wire definition. A non-numeric key makes int.Parse
                // throw a FormatException.
                var index = int.Parse(flowDesignAttribute.ElementKey);

                // An index at or past the end of WireItems is ignored, so an entry for a wire the
                // definition no longer has leaves nothing behind.
                if (index < flowMapItem.WireItems.Count)
                {
                    var wireMapItem = flowMapItem.WireItems[index];

                    // Caption and caption position are replaced, not merged.
                    wireMapItem.Caption = flowDesignAttribute.Caption;
                    wireMapItem.CaptionPosition = flowDesignAttribute.LabelPosition.GetRelativePosition();

                    // Saved bend points are appended in their saved order to whatever Points
                    // already holds.
                    foreach (var point in flowDesignAttribute.Points)
                        wireMapItem.Points.Add(point.GetAbsolutePosition());
                }
            }
        }

        #endregion ©methods
    }
}
