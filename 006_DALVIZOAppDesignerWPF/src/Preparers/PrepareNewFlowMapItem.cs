/*
 * Turns drops and menu actions in the flow designer into flow map items and hands each finished
 * item to subscribers of Out. DropFlowMapItem reads the target flow from Cache<AppFlowMapItem> and
 * rejects drops that would nest a flow type inside itself or add a second copy of a global step.
 * It then either moves a root flow under the target or deep-copies the dropped item with
 * GetDeepClone and SetCloneKeyName. Each accepted drop then gets its snapped position and is
 * finished by SetCloneProperties, which replaces the pins and size copied earlier. The New*
 * methods skip all checks and emit fresh items at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Extensions;

namespace DALVIZO.AppDesigner.WPF.Preparers
{
    public class PrepareNewFlowMapItem
    {
        /// <summary> Gets fired, when the <see cref="AppFlowMapItem"/> is ready for processing! </summary>
        public event Action<AppFlowMapItem> Out;

        public void DropFlowMapItem(AppFlowMapItem item, Point point)
        {
            // The target flow comes from a shared cache rather than a parameter; when it is null,
            // no flow is open and the drop is ignored after the snap values are computed.
            var parent = Cache<AppFlowMapItem>.Value;
            var snapPoint = point.ToSnapPoint();
            // The int casts truncate toward zero, so a snap point of (123.7, 40.2) becomes Left
            // 123, Top 40.
            var position = new AppAbsolutePosition {Left = (int)snapPoint.X, Top = (int)snapPoint.Y};
            AppFlowMapItem clone = null;

            if (parent is null)
                return;

            // Flows nicht in Flows ziehen ... [NOT ROOT]
            if (IsCircular(parent, item.TypeName))
            {
                // Reached when the dropped item's TypeName matches the target flow or any of its
                // ancestors, for example dropping flow A into flow B that itself sits inside A.
                var m = $"Flow '{item.KeyName}' is a parent! Circular references are not allowed ...";
                MessageBox.Show(m, @"Circular reference detected!", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Global definierte Steps nicht doppelt in einen Flow ziehen [NOT ROOT]
            if (item.IsGlobalDefined && parent.Children.ContainsKey(item.KeyName))
            {
                // Only global steps are checked, and only by KeyName among the target's direct
                // children; other steps are given a fresh name by SetCloneKeyName instead.
                var m = $"Global defined step with same key name '{item.KeyName}' exists already in this flow!";
                MessageBox.Show(m, @"Uniqueness issue!", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (item.IsRootFlow)
            {
                // A root flow is moved, not copied: the same instance loses its root flag, is
                // attached to the target, and is removed from the cached root list so it stops
                // counting as a root.
                clone = item;
                clone.IsRootFlow = false;

                clone.ParentFlowMapItem = parent;

                var dRoot = Cache<List<AppFlowMapItem>>.Value;
                dRoot.Remove(clone);
            }
            else if (item.IsFlowStep)
            {
                // Flow steps are deep-copied with all their children, wires and remarks, then
                // renamed if their type name is already taken in the target.
                clone = GetDeepClone(parent, item);
                SetCloneKeyName(clone);
            }
            else
            {
                // Code steps follow the same copy-and-rename path as flow steps.
                clone = GetDeepClone(parent, item);
                SetCloneKeyName(clone);
            }

            if (clone is not null)
            {
                // Overrides the position that GetDeepClone copied from the source item.
                clone.Position = position;
                // This must come after cloning because it replaces the cloned pins and Size with
                // ones built from item.ParentStepMapItem.
                SetCloneProperties(clone, item);
                // Out is invoked without a null check, so a handler must be attached before any
                // drop.
                Out.Invoke(clone);
            }
        }

        /// <summary>
        /// Uses only the first flow map item of the step; an empty FlowMapItems list makes the
        /// index fail.
        /// </summary>
        public void DropStepMapItem(AppStepMapItem item, Point point) => DropFlowMapItem(item.FlowMapItems[0], point);

        /// <summary>
        /// A new code step keeps the default flags, so it is neither a flow step nor a root flow.
        /// </summary>
        public void NewCodeStepItem(AppFlowMapItem parent) => Out.Invoke(new AppFlowMapItem(parent));

        public void NewFlowStepItem(AppFlowMapItem parent) => Out.Invoke(new AppFlowMapItem(parent) { IsFlowStep = true });

        public void NewRootFlowMapItem()
        {
            // A root flow has no parent, so IsCircular walks that start below it stop here.
            var i = new AppFlowMapItem(null) { IsFlowStep = true, IsRootFlow = true };
            Out.Invoke(i);
        }

        /// <summary> Erstellt eine Kopie aller Instance-relevanten Daten </summary>
        internal static AppFlowMapItem GetDeepClone(AppFlowMapItem cloneParent, AppFlowMapItem item)
        {
            // Flags are copied as they are, and Pattern and PatternParameters are assigned
            // directly rather than rebuilt, while position and size get new objects so that moving
            // the clone leaves the original in place.
            var clone = new AppFlowMapItem(cloneParent, item.TypeName, item.CustomName)
            {
                IsFlowStep = item.IsFlowStep,
                IsGlobalDefined = item.IsGlobalDefined,
                IsPreparedInstance = item.IsPreparedInstance,
                IsRootFlow = item.IsRootFlow,
                IsSingleInstance = item.IsSingleInstance,
                Pattern = item.Pattern,
                PatternParameters = item.PatternParameters,
                Position = new AppAbsolutePosition {Left = item.Position.Left, Top = item.Position.Top},
                Size = new AppSize {Height = item.Size.Height, Width = item.Size.Width},
            };

            // Each remark is rebuilt with its ParentFlowMapItem pointing at the clone, not at the
            // original item.
            foreach (var remark in item.FlowRemarks)
                clone.FlowRemarks.Add(new AppFlowRemarkItem
                {
                    Caption = remark.Caption,
                    ParentFlowMapItem = clone,
                    Position = new AppAbsolutePosition { Left = remark.Position.Left, Top = remark.Position.Top },
                    Size = new AppSize { Height = remark.Size.Height, Width = remark.Size.Width }
                });

            AppPinItem pin;
            // Pins are rebuilt with the clone as parent and keyed by their KeyName, and each of
            // the four position objects is copied field by field.
            foreach (var origPin in item.InputPins.Values)
            {
                pin = new AppPinItem(clone, origPin.Direction, origPin.KeyName)
                {
                    FlowPinCaptionPosition = new AppRelativePosition
                    {
                        Left = origPin.FlowPinCaptionPosition.Left,
                        Top = origPin.FlowPinCaptionPosition.Top
                    },
                    FlowPinPosition = new AppAbsolutePosition
                    {
                        Left = origPin.FlowPinPosition.Left,
                        Top = origPin.FlowPinPosition.Top
                    },
                    StepPinCaptionPosition = new AppRelativePosition
                    {
                        Left = origPin.StepPinCaptionPosition.Left,
                        Top = origPin.StepPinCaptionPosition.Top
                    },
                    StepPinPosition = new AppEdgePosition
                    {
                        Edge = origPin.StepPinPosition.Edge,
                        Offset = origPin.StepPinPosition.Offset
                    },
                };
                clone.InputPins.Add(pin.KeyName, pin);
            }

            // Output pins are copied the same way as input pins.
            foreach (var origPin in item.OutputPins.Values)
            {
                pin = new AppPinItem(clone, origPin.Direction, origPin.KeyName)
                {
                    FlowPinCaptionPosition = new AppRelativePosition
                    {
                        Left = origPin.FlowPinCaptionPosition.Left,
                        Top = origPin.FlowPinCaptionPosition.Top
                    },
                    FlowPinPosition = new AppAbsolutePosition
                    {
                        Left = origPin.FlowPinPosition.Left,
                        Top = origPin.FlowPinPosition.Top
                    },
                    StepPinCaptionPosition = new AppRelativePosition
                    {
                        Left = origPin.StepPinCaptionPosition.Left,
                        Top = origPin.StepPinCaptionPosition.Top
                    },
                    StepPinPosition = new AppEdgePosition
                    {
                        Edge = origPin.StepPinPosition.Edge,
                        Offset = origPin.StepPinPosition.Offset
                    },
                };
                clone.OutputPins.Add(pin.KeyName, pin);
            }

            AppWireMapItem wire;
            // Wire ends are copied as step and pin key-name strings, not as object references,
            // along with a fresh copy of every bend point.
            foreach (var origWire in item.WireItems)
            {
                wire = new AppWireMapItem(clone)
                {
                    Caption = origWire.Caption,
                    CaptionPosition = new AppRelativePosition
                    {
                        Left = origWire.CaptionPosition.Left,
                        Top = origWire.CaptionPosition.Top
                    },
                    Source = new AppWirePart
                    {
                        PinKeyName = origWire.Source.PinKeyName,
                        StepKeyName = origWire.Source.StepKeyName
                    },
                    Target = new AppWirePart
                    {
                        PinKeyName = origWire.Target.PinKeyName,
                        StepKeyName = origWire.Target.StepKeyName
                    },
                };

                foreach (var point in origWire.Points)
                    wire.Points.Add(new AppAbsolutePosition
                    {
                        Left = point.Left,
                        Top = point.Top
                    });

                clone.WireItems.Add(wire);
            }

            AppFlowMapItem deep;
            // Recursion copies the whole subtree, with each child copy parented to the new clone
            // and added under its own KeyName.
            foreach (var origDeep in item.Children.Values)
            {
                deep = GetDeepClone(clone, origDeep);
                clone.Children.Add(deep.KeyName, deep);
            }

            return clone;
        }

        private static void SetCloneKeyName(AppFlowMapItem clone)
        {
            // CustomName evtl. setzen
            clone.CustomName = string.Empty;
            // Picks the first free numeric suffix: if the parent's Children already has keys Calc
            // and Calc1, a new Calc clone gets CustomName Calc2, and with no Calc key the
            // CustomName stays empty.
            if (clone.ParentFlowMapItem.Children.ContainsKey(clone.TypeName))
            {
                var count = 1;
                while (clone.ParentFlowMapItem.Children.ContainsKey(clone.TypeName + count))
                    count += 1;
                clone.CustomName = clone.TypeName + count;
            }
        }
        
        /// <summary>
        /// Rebuilds pins from the dropped item's step map item in KeyName order, placing inputs on
        /// the left edge and outputs on the right edge at 40-unit steps, and sizes the box to fit.
        /// For example, three inputs and one output give offsets 0, 40 and 80 and 0, with xLeft 120
        /// and xRight 40, so Height is 120 and Width is 80.
        /// </summary>
        private static void SetCloneProperties(AppFlowMapItem clone, AppFlowMapItem item)
        {
            var xLeft = 0;
            var xRight = 0;

            clone.InputPins = new Dictionary<string, AppPinItem>();
            // Sorting by KeyName makes the edge order stable whatever order the source dictionary
            // returns.
            foreach (var stepInputPin in item.ParentStepMapItem.InputPins.Values.OrderBy(o => o.KeyName))
            {
                var flowPin = new AppPinItem(clone, stepInputPin.Direction)
                {
                    KeyName = stepInputPin.KeyName,
                    FlowPinCaptionPosition = new AppRelativePosition
                    {
                        Left = stepInputPin.FlowPinCaptionPosition.Left,
                        Top = stepInputPin.FlowPinCaptionPosition.Top
                    },
                    FlowPinPosition = new AppAbsolutePosition
                    {
                        Left = stepInputPin.FlowPinPosition.Left,
                        Top = stepInputPin.FlowPinPosition.Top
                    },
                    StepPinCaptionPosition = new AppRelativePosition(),
                    StepPinPosition = new AppEdgePosition { Edge = PinEdges.LeftEdge, Offset = xLeft }
                };
                clone.InputPins.Add(flowPin.KeyName, flowPin);
                // After the loop xLeft equals 40 times the input count, which the height step
                // below relies on.
                xLeft += 40;
            }

            clone.OutputPins = new Dictionary<string, AppPinItem>();
            foreach (var stepOutputPin in item.ParentStepMapItem.OutputPins.Values.OrderBy(o => o.KeyName))
            {
                var flowPin = new AppPinItem(clone, stepOutputPin.Direction)
                {
                    KeyName = stepOutputPin.KeyName,
                    FlowPinCaptionPosition = new AppRelativePosition
                    {
                        Left = stepOutputPin.FlowPinCaptionPosition.Left,
                        Top = stepOutputPin.FlowPinCaptionPosition.Top
                    },
                    FlowPinPosition = new AppAbsolutePosition
                    {
                        Left = stepOutputPin.FlowPinPosition.Left,
                        Top = stepOutputPin.FlowPinPosition.Top
                    },
                    StepPinCaptionPosition = new AppRelativePosition(),
                    StepPinPosition = new AppEdgePosition { Edge = PinEdges.RightEdge, Offset = xRight }
                };
                clone.OutputPins.Add(flowPin.KeyName, flowPin);
                xRight += 40;
            }

            // Standardwerte ...
            var maxHeight = 40;
            // Height is at least 40, even with no pins, and otherwise grows to the longer pin
            // column.
            if (xLeft > maxHeight)
                maxHeight = xLeft;
            if (xRight > maxHeight)
                maxHeight = xRight;

            clone.Size = new AppSize { Height = maxHeight, Width = 80 };
        }

        /// <summary> Prevent option for circular references ... </summary>
        private static bool IsCircular(AppFlowMapItem parent, string checkTypeName)
        {
            // The walk starts at the target flow itself, so dropping a flow into a flow of the
            // same type is also caught.
            AppFlowMapItem cParent = parent;
            var found = false;

            while (cParent != null)
            {
                if (cParent.TypeName == checkTypeName)
                {
                    found = true;
                    break;
                }
                cParent = cParent.ParentFlowMapItem;
            }
            return found;
        }
    }
}
