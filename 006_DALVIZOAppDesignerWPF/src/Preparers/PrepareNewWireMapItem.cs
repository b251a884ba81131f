/*
 * Builds half-finished wires as the user starts or ends a connection. Each method creates an
 * AppWireMapItem owned by the flow the wire must live in, fills in either its Source or its Target
 * end, and raises Out. An end on a step records that step's key name and the wire belongs to the
 * step's parent flow. An end on a flow's own boundary pin records an empty step key name, and the
 * wire belongs to that flow itself. Out is raised without a null check, so a handler must be
 * attached first.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppDesigner.WPF.Preparers
{
    public class PrepareNewWireMapItem
    {
        /// <summary> Gets fired, when the <see cref="AppWireMapItem"/> is ready for processing! </summary>
        public event Action<AppWireMapItem> Out;

        public void ParentFlowMapItem(AppFlowMapItem parent) => Out.Invoke(new AppWireMapItem(parent));

        public void SourceFlowMapItem(AppFlowMapItem source)
        {
            // The nested initializer sets StepKeyName on the Source object made by the
            // constructor; it does not create a new one, so Source must already be non-null.
            var result = new AppWireMapItem(source.ParentFlowMapItem) { Source = { StepKeyName = source.KeyName } };
            Out.Invoke(result);
        }

        public void SourcePinItem(AppPinItem source)
        {
            AppWireMapItem result;
            // Pin direction decides the owner: an Out pin is a step's output seen from the
            // surrounding flow, and an In pin is the flow's own input seen from inside.
            if (source.Direction == Directions.Out)
            {
                // wire FROM ... goes OUT of the STEP
                var sourceFlow = (AppFlowMapItem)source.Parent;
                result = new AppWireMapItem(sourceFlow.ParentFlowMapItem)
                {
                    Source =
                    {
                        StepKeyName = sourceFlow.KeyName,
                        PinKeyName = source.KeyName
                    }
                };
            }
            else
            {
                // wire TO ... goes INTO the FLOW
                var sourceFlow = (AppFlowMapItem)source.Parent;
                // The empty StepKeyName marks the flow boundary rather than a child step.
                result = new AppWireMapItem(sourceFlow)
                {
                    Source =
                    {
                        StepKeyName = string.Empty,
                        PinKeyName = source.KeyName
                    }
                };
            }

            Out.Invoke(result);
        }

        public void TargetFlowMapItem(AppFlowMapItem target)
        {
            var result = new AppWireMapItem(target.ParentFlowMapItem) { Target = { StepKeyName = target.KeyName } };
            Out.Invoke(result);
        }

        public void TargetPinItem(AppPinItem target)
        {
            AppWireMapItem result;
            // This mirrors SourcePinItem: an In pin is a step's input, and an Out pin is the
            // flow's own output.
            if (target.Direction == Directions.In)
            { 
                // wire FROM ... goes INTO the STEP
                var parent = (AppFlowMapItem)target.Parent;
                result = new AppWireMapItem(parent.ParentFlowMapItem)
                {
                    Target =
                    {
                        StepKeyName = parent.KeyName,
                        PinKeyName = target.KeyName
                    }
                };
            }
            else
            {
                // wire TO ... goes OUT of the FLOW
                var parent = (AppFlowMapItem)target.Parent;
                // The cast throws when the pin's Parent is not an AppFlowMapItem.
                result = new AppWireMapItem(parent)
                {
                    Target =
                    {
                        StepKeyName = string.Empty,
                        PinKeyName = target.KeyName
                    }
                };
            }
            Out.Invoke(result);
        }
    }
}
