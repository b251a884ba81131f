/*
 * Chooses a step pin icon's corner radius from LayoutEx according to the step edge the pin sits
 * on; any other PinEdges value throws ArgumentOutOfRangeException.
 */
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Helpers;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    internal static class PinEdgeExtensions
    {
        internal static CornerRadius ToStepPinCornerRadius(this PinEdges item)
        {
            switch (item)
            {
                case PinEdges.BottomEdge:
                    return(LayoutEx.StepPinBottomEdgeCornerRadius);

                case PinEdges.LeftEdge:
                    return(LayoutEx.StepPinLeftEdgeCornerRadius);

                case PinEdges.TopEdge:
                    return(LayoutEx.StepPinTopEdgeCornerRadius);

                case PinEdges.RightEdge:
                    return(LayoutEx.StepPinRightEdgeCornerRadius);

                default:
                    throw(new ArgumentOutOfRangeException("item"));
            }
        }
    }
}
