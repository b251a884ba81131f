/*
 * Gives a flow map item every input and output pin that its parent step declares but the item
 * lacks, then passes the item on through Out. It first finds the largest offset already used on
 * the left edge by input pins and on the right edge by output pins. Each missing pin is then
 * appended 40 units below the previous one on its edge, copying the step pin's flow positions.
 * Finally the item's height grows to fit the lowest pin. Out must have a subscriber before In is
 * called, as it is invoked directly.
 */
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppDesigner.WPF.Adders
{
    public class AddUnusedPins
    {
        public event System.Action<AppFlowMapItem> Out;

        public void In(AppFlowMapItem item)
        {
            var inputPinMaxOffset = 0;
            var outputPinMaxOffset = 0;

            // Only left-edge input pins set the start offset; sorting ascending and taking the
            // last yields the highest offset, or null when there are none, leaving the start at 0.
            var pin = item.InputPins.Values.Where(w=>w.StepPinPosition.Edge == PinEdges.LeftEdge).OrderBy(o=>o.StepPinPosition.Offset).LastOrDefault();
            if (pin != null)
                inputPinMaxOffset = pin.StepPinPosition.Offset;

            pin = item.OutputPins.Values.Where(w => w.StepPinPosition.Edge == PinEdges.RightEdge).OrderBy(o => o.StepPinPosition.Offset).LastOrDefault();
            if (pin != null)
                outputPinMaxOffset = pin.StepPinPosition.Offset;

            // Missing pins are placed in key order, so with a start of 80 and missing keys "B" and
            // "A", A gets offset 120 and B gets 160.
            foreach (var stepPin in item.ParentStepMapItem.InputPins.Values.OrderBy(o => o.KeyName))
            {
                // Pins the item already has keep their positions, so repeating the call adds
                // nothing new.
                if (!item.InputPins.ContainsKey(stepPin.KeyName))
                {
                    inputPinMaxOffset += 40;
                    // The new pin copies the step pin's flow and caption coordinates into fresh
                    // position objects, while its caption position on the step starts at default
                    // values.
                    pin = new AppPinItem(item, stepPin.Direction)
                        { KeyName = stepPin.KeyName,
                            FlowPinCaptionPosition = new AppRelativePosition
                            {
                                Left = stepPin.FlowPinCaptionPosition.Left,
                                Top = stepPin.FlowPinCaptionPosition.Top,
                            },
                            FlowPinPosition = new AppAbsolutePosition()
                            {
                                Left = stepPin.FlowPinPosition.Left,
                                Top = stepPin.FlowPinPosition.Top,
                            },
                            StepPinCaptionPosition = new AppRelativePosition(),
                            StepPinPosition = new AppEdgePosition()
                            { 
                                Edge = PinEdges.LeftEdge, 
                                Offset = inputPinMaxOffset
                            }                           
                        };
                    item.InputPins.Add(pin.KeyName, pin);
                }
            }
            foreach (var stepPin in item.ParentStepMapItem.OutputPins.Values.OrderBy(o => o.KeyName))
            {
                if (!item.OutputPins.ContainsKey(stepPin.KeyName))
                {
                    outputPinMaxOffset += 40;
                    pin = new AppPinItem(item, stepPin.Direction)
                    {
                        KeyName = stepPin.KeyName,
                        FlowPinCaptionPosition = new AppRelativePosition
                        {
                            Left = stepPin.FlowPinCaptionPosition.Left,
                            Top = stepPin.FlowPinCaptionPosition.Top,
                        },
                        FlowPinPosition = new AppAbsolutePosition()
                        {
                            Left = stepPin.FlowPinPosition.Left,
                            Top = stepPin.FlowPinPosition.Top,
                        },
                        StepPinCaptionPosition = new AppRelativePosition(),
                        StepPinPosition = new AppEdgePosition()
                        {
                            Edge = PinEdges.RightEdge,
                            Offset = outputPinMaxOffset
                        }
                    };
                    item.OutputPins.Add(pin.KeyName, pin);
                }
            }
            // The height only grows, never shrinks: with a height of 100 and a last output offset
            // of 160, it becomes 160.
            if (inputPinMaxOffset > item.Size.Height)
                item.Size.Height = inputPinMaxOffset;
            if (outputPinMaxOffset > item.Size.Height)
                item.Size.Height = outputPinMaxOffset;

            Out.Invoke(item);
        }
    }
}
