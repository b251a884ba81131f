using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DALVIZO.AppDesigner.WPF.Datatypes;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    /// <summary>
    /// Enables the instance to get applied the resizing of a border
    /// </summary>
    internal class FlowChartBorderResizeDecorator
    {
        /// <summary>
        /// Gets the children.
        /// </summary>
        public List<FlowChartBorderCornerDecorator> Children { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowChartBorderResizeDecorator"/> class.
        /// </summary>
        /// <param name="decoratedInstance">The decorated instance.</param>
        public FlowChartBorderResizeDecorator(Border decoratedInstance)
        {
            // One handle is created for each of the eight positions; every handle resizes the same
            // border.
            Children = new List<FlowChartBorderCornerDecorator>();
            foreach (
                FlowChartBorderCornerDecorator.Corners corner in
                    new[]
                    {
                        FlowChartBorderCornerDecorator.Corners.BottomLeft,
                        FlowChartBorderCornerDecorator.Corners.BottomMiddle,
                        FlowChartBorderCornerDecorator.Corners.BottomRight,
                        FlowChartBorderCornerDecorator.Corners.MiddleLeft,
                        FlowChartBorderCornerDecorator.Corners.MiddleRight,
                        FlowChartBorderCornerDecorator.Corners.TopLeft,
                        FlowChartBorderCornerDecorator.Corners.TopMiddle,
                        FlowChartBorderCornerDecorator.Corners.TopRight 
                    })
            {
                var newItem = new FlowChartBorderCornerDecorator(decoratedInstance, corner);
                // Handle events are re-raised with this decorator as the sender, so listeners
                // subscribe once rather than to eight handles.
                newItem.ResizingEvent += (sender, e) => ResizingEvent(this, e);
                // A resize is reported once per handle release, and only when that handle produced
                // a snapped movement.
                newItem.ResizedEvent += (sender) => ResizedEvent(this);
                Children.Add(newItem);
            }

        }

        /// <summary>
        /// Occurs when [resizing event].
        /// </summary>
        public event Action<FlowChartBorderResizeDecorator, ResizeEventArgs> ResizingEvent =
            (a, b) => { };

        /// <summary>
        /// Occurs when [resized event].
        /// </summary>
        public event Action<FlowChartBorderResizeDecorator> ResizedEvent = (a) => { };
    }
}
