/*
 * Builds the editing handles for a wire. Every line segment except the last gets a centre handle
 * and an end-point handle at its joint with the next segment, and the caption gets a move handle
 * when there is one. Dragging an end-point handle snaps the joint and moves the next segment's
 * start with it. At the final joint it also re-aims the last segment at the target pin and redraws
 * the arrow and caption. Handle positions in the two lists match segment indexes and are passed to
 * the wire's context-menu builders. Releases, double clicks and drops are relayed through the
 * class's events, and Remove clears every handle from the chart canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.Helpers;
using Cache = DALVIZO.AppDesigner.Contracts.BaseClasses.Cache<DALVIZO.AppDesigner.WPF.FlowChartItems.FlowChart>;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    internal class FlowChartWireDecorator
    {
        /// <summary>
        /// Wire being edited. The handlers below read and change its Lines list, caption, arrow and
        /// map item.
        /// </summary>
        private readonly FlowChartWireItem _FlowChartWireItem;
        private FlowChartTextBlockMoveDecorator _CaptionMoveDecorator;
        /// <summary>
        /// Centre handles in segment order, so list index i refers to segment i. A handle for the
        /// last segment is appended only in some cases below.
        /// </summary>
        private List<FlowChartWireLineDecorator> _CenterOfLineDecorators = new List<FlowChartWireLineDecorator>();
        /// <summary>
        /// End-point handles, one for each segment except the last. Each sits on its segment's end,
        /// which is also the next segment's start.
        /// </summary>
        private List<FlowChartWireLineDecorator> _EndOfLineDecorators = new List<FlowChartWireLineDecorator>();

        public event Action SingleClickedEvent;

        public event Action DesignChangedEvent;

        public event Action DoubleClickedEvent;

        public FlowChartWireDecorator(FlowChartWireItem flowChartWireItem)
        {
            _FlowChartWireItem = flowChartWireItem;
            // Captured once, and later handlers keep using this captured segment as the final one.
            // Lines.Last throws on an empty list, so a wire needs at least one segment.
            var tLastLine = flowChartWireItem.Lines.Last();
            foreach (var line in flowChartWireItem.Lines)
            {
                // The last segment ends at the target pin, so it gets no end-point handle, and its
                // centre handle is decided separately below.
                if (line != tLastLine)
                {
                    _CenterOfLineDecorators.Add(new FlowChartWireLineDecorator(line, FlowChartWireLineDecorator.DecoratorPositions.CenterOfLine));
                    _EndOfLineDecorators.Add(new FlowChartWireLineDecorator(line, FlowChartWireLineDecorator.DecoratorPositions.EndOfLine));
                }
            }
            if (flowChartWireItem.CaptionTextBlock != null)
            {
                _CaptionMoveDecorator = new FlowChartTextBlockMoveDecorator(_FlowChartWireItem.CaptionTextBlock);
                _FlowChartWireItem.ParentFlowChart.View.Children.Add(_CaptionMoveDecorator.View);
                _CaptionMoveDecorator.UpdateLayout();
                // Caption drags add each delta to the caption's Left and Top margin and reset
                // Right and Bottom to 0.
                _CaptionMoveDecorator.MovingEvent += (sender, point) => { _FlowChartWireItem.CaptionTextBlock.Margin = new Thickness{Left = _FlowChartWireItem.CaptionTextBlock.Margin.Left + point.X, Top = _FlowChartWireItem.CaptionTextBlock.Margin.Top + point.Y}; };
                _CaptionMoveDecorator.MovedEvent += (sender) => { DesignChangedEvent(); };
                _CaptionMoveDecorator.View.PreviewMouseDoubleClick += (sender, e) => { DoubleClickedEvent(); };
                _CaptionMoveDecorator.View.PreviewMouseRightButtonDown += (sender, e) =>
                                                                          {
                                                                              if (_CaptionMoveDecorator.View.ContextMenu == null)
                                                                              {
                                                                                  // The caption's menu uses the last segment's index,
                                                                                  // the same index a centre handle on that segment
                                                                                  // would get.
                                                                                  var tIndex = _FlowChartWireItem.Lines.IndexOf(tLastLine);
                                                                                  _CaptionMoveDecorator.View.ContextMenu = _FlowChartWireItem.GetCenterAdornerContextMenu(tIndex);
                                                                              }
                                                                          };
                _CaptionMoveDecorator.View.PreviewMouseLeftButtonUp += (sender, e) => { if (e.ClickCount == 1) SingleClickedEvent(); };
                //show additional middle line editor if the caption had been moved
                if (Math.Abs(flowChartWireItem.WireMapItem.CaptionPosition.Left) + Math.Abs(flowChartWireItem.WireMapItem.CaptionPosition.Top) > 5)
                {
                    _CenterOfLineDecorators.Add(new FlowChartWireLineDecorator(tLastLine, FlowChartWireLineDecorator.DecoratorPositions.CenterOfLine));
                }
            }
            else
            {
                // Without a caption, the last segment always gets a centre handle.
                _CenterOfLineDecorators.Add(new FlowChartWireLineDecorator(tLastLine, FlowChartWireLineDecorator.DecoratorPositions.CenterOfLine));
            }
            foreach (var wireLineDecorator in _CenterOfLineDecorators)
            {
                _FlowChartWireItem.ParentFlowChart.View.Children.Add(wireLineDecorator.View);
                wireLineDecorator.UpdateLayout();
                wireLineDecorator.View.PreviewMouseRightButtonDown += (sender, e) =>
                                                                      {
                                                                          var tView = (Thumb)sender;
                                                                          if (tView.ContextMenu == null)
                                                                          {
                                                                              // The handle is found by its thumb. Its position in
                                                                              // _CenterOfLineDecorators is the segment index
                                                                              // passed to the centre context menu, which is built
                                                                              // only on the first right-button press.
                                                                              var tWireDecorator = _CenterOfLineDecorators.First(w => w.View == tView);
                                                                              var tIndex = _CenterOfLineDecorators.IndexOf(tWireDecorator);
                                                                              tView.ContextMenu = _FlowChartWireItem.GetCenterAdornerContextMenu(tIndex);
                                                                          }
                                                                      };
                wireLineDecorator.View.PreviewMouseDoubleClick += (sender, e) => { DoubleClickedEvent(); };
                wireLineDecorator.View.PreviewMouseLeftButtonUp += (sender, e) => { if (e.ClickCount == 1) SingleClickedEvent(); };
                wireLineDecorator.MovingEvent += (sender, e) =>
                                                 {
                                                 };
                wireLineDecorator.MovedEvent += (sender) =>
                                                {
                                                };
            }
            foreach (var wireLineDecorator in _EndOfLineDecorators)
            {
                _FlowChartWireItem.ParentFlowChart.View.Children.Add(wireLineDecorator.View);
                wireLineDecorator.UpdateLayout();
                wireLineDecorator.View.PreviewMouseRightButtonDown += (sender, e) =>
                                                                      {
                                                                          var tView = (Thumb)sender;
                                                                          if (tView.ContextMenu == null)
                                                                          {
                                                                              var tWireDecorator = _EndOfLineDecorators.First(w => w.View == tView);
                                                                              var tIndex = _EndOfLineDecorators.IndexOf(tWireDecorator);
                                                                              // End handles use the point context menu, indexed by
                                                                              // their position in _EndOfLineDecorators, which
                                                                              // equals their segment index.
                                                                              tView.ContextMenu = _FlowChartWireItem.GetPointAdornerContextMenu(tIndex);
                                                                          }
                                                                      };
                wireLineDecorator.View.PreviewMouseDoubleClick += (sender, e) => { DoubleClickedEvent(); };
                wireLineDecorator.View.PreviewMouseLeftButtonUp += (sender, e) => { if (e.ClickCount == 1) SingleClickedEvent(); };
                wireLineDecorator.MovingEvent += (sender, point) =>
                                                 {
                                                     // The new joint is the old end plus the drag delta,
                                                     // snapped by the helper and written back to the
                                                     // dragged segment.
                                                     var tSnapPoint = PointExtensions.ToSnapPoint(sender.DecoratedInstance.X2 + point.X, sender.DecoratedInstance.Y2 + point.Y);
                                                     sender.DecoratedInstance.X2 = tSnapPoint.X;
                                                     sender.DecoratedInstance.Y2 = tSnapPoint.Y;

                                                     // End handles exist only for non-last segments, so
                                                     // the next index is always inside Lines. Moving the
                                                     // next segment's start onto the joint keeps the wire
                                                     // connected; dragging the end of segment 0 in a
                                                     // three-segment wire moves segment 1's start.
                                                     var tNextLineIndex = _FlowChartWireItem.Lines.IndexOf(sender.DecoratedInstance) + 1;
                                                     var tNextLine = _FlowChartWireItem.Lines[tNextLineIndex];
                                                     tNextLine.X1 = sender.DecoratedInstance.X2;
                                                     tNextLine.Y1 = sender.DecoratedInstance.Y2;

                                                     // The final segment's end is recomputed only when
                                                     // the moved joint is its start, since that is when
                                                     // its direction to the target pin changes.
                                                     if (tNextLine == _FlowChartWireItem.Lines.Last())
                                                     {
                                                         // A flow-pin target is found among the cached
                                                         // chart's output pin items by pin key, and the end
                                                         // goes to that pin's edge as seen from the joint.
                                                         // Otherwise the target step is found by step key,
                                                         // its input pin by pin key, and the end goes to that
                                                         // pin's wire point.
                                                         if (_FlowChartWireItem.TargetPinIsFlowPin)
                                                         {
                                                             var tDestinationPin = Cache.Value.OutputPinItems.First(w => w.PinItem.KeyName == _FlowChartWireItem.WireMapItem.Target.PinKeyName);
                                                             var tPoint = new Point(tNextLine.X1, tNextLine.Y1);
                                                             var tPointEnd = tDestinationPin.ToFlowPinEdgePoint(tPoint);
                                                             tLastLine.X2 = tPointEnd.X;
                                                             tLastLine.Y2 = tPointEnd.Y;
                                                         }
                                                         else
                                                         {
                                                             var tDestinationStep = Cache.Value.StepItems.First(w => w.FlowMapItem.KeyName == _FlowChartWireItem.WireMapItem.Target.StepKeyName);
                                                             var tDestinationPin = tDestinationStep.InputPinItems.First(w => w.PinItem.KeyName == _FlowChartWireItem.WireMapItem.Target.PinKeyName);
                                                             var tPoint = tDestinationPin.ToStepPinWirePoint();
                                                             tLastLine.X2 = tPoint.X;
                                                             tLastLine.Y2 = tPoint.Y;
                                                         }
                                                         // The arrow is computed from the segment ending on
                                                         // the pin, and only afterwards is the end pulled
                                                         // back by the arrow point. For example, an end at
                                                         // (200, 100) with an arrow point of (8, 0) becomes
                                                         // (192, 100).
                                                         _FlowChartWireItem.Arrow.Data = _FlowChartWireItem.GetArrowPathGeometry(tNextLine);
                                                         var tArrowPoint = flowChartWireItem.GetArrowPoint(tNextLine);
                                                         tLastLine.X2 = tLastLine.X2 - tArrowPoint.X;
                                                         tLastLine.Y2 = tLastLine.Y2 - tArrowPoint.Y;
                                                         // The caption is repositioned only on this path;
                                                         // moving an earlier joint leaves it where it is.
                                                         if (_FlowChartWireItem.CaptionTextBlock != null) _FlowChartWireItem.CaptionTextBlock.Margin = flowChartWireItem.ToWireCaptionMargin();
                                                     }
                                                 };
                // Dropping an end-point handle is reported as a design change.
                wireLineDecorator.MovedEvent += (sender) => { DesignChangedEvent(); };
            }
        }

        /// <summary>
        /// Both lists are replaced with new empty ones and the caption handle is nulled, so a
        /// second call removes nothing.
        /// </summary>
        public void Remove()
        {
            foreach (var wireLineDecorator in _CenterOfLineDecorators)
            {
                _FlowChartWireItem.ParentFlowChart.View.Children.Remove(wireLineDecorator.View);
            }
            _CenterOfLineDecorators = new List<FlowChartWireLineDecorator>();
            foreach (var wireLineDecorator in _EndOfLineDecorators)
            {
                _FlowChartWireItem.ParentFlowChart.View.Children.Remove(wireLineDecorator.View);
            }
            _EndOfLineDecorators = new List<FlowChartWireLineDecorator>();
            if (_CaptionMoveDecorator != null)
            {
                _FlowChartWireItem.ParentFlowChart.View.Children.Remove(_CaptionMoveDecorator.View);
                _CaptionMoveDecorator = null;
            }
        }
    }
}
