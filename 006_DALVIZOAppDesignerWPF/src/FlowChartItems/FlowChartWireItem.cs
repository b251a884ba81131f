using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Decorators;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Interfaces;
using DALVIZO.AppDesigner.WPF.Properties;

namespace DALVIZO.AppDesigner.WPF.FlowChartItems
{
    /// <summary>
    /// A wire of the charted flow: consecutive lines from the source pin through the wire's points
    /// to the target pin, an arrow at the target and, when wire captions are switched on, the
    /// wire's caption beside the last line.
    /// </summary>
    public class FlowChartWireItem : FlowChartItemBase, IFlowChartItem
    {
        private const double _StrokeThickness = 2;

        private FlowChartWireDecorator _Decorator;

        /// <summary>
        /// The pin items the wire joins; each is a flow pin item or a step pin item of this chart.
        /// </summary>
        private readonly IFlowChartItem _SourcePinItem;
        private readonly IFlowChartItem _TargetPinItem;

        public FlowChart ParentFlowChart { get; private set; }

        public AppWireMapItem WireMapItem { get; private set; }

        /// <summary>
        /// Line i ends at wire point i; the last line ends at the arrow's base.
        /// </summary>
        public List<Line> Lines { get; private set; } = new List<Line>();

        public Path Arrow { get; private set; }

        /// <summary>
        /// Null when wire captions are switched off or the wire has no caption.
        /// </summary>
        public TextBlock CaptionTextBlock { get; private set; }

        /// <summary>
        /// An empty target step key means the wire ends at an output pin of the charted flow.
        /// </summary>
        public bool TargetPinIsFlowPin
        {
            get { return string.IsNullOrEmpty(WireMapItem.Target.StepKeyName); }
        }

        /// <summary>
        /// Draws the wire between pin items already on the chart, so the renderers draw pins
        /// first, and registers it in the chart's WireItems. A wire whose pin is not drawn on the
        /// chart has nowhere to start or end; it is neither drawn nor registered.
        /// </summary>
        public FlowChartWireItem(FlowChart flowChart, AppWireMapItem wireMapItem)
        {
            ParentFlowChart = flowChart;
            WireMapItem = wireMapItem;

            // An empty step key means a pin of the charted flow: a source starts at one of its
            // input pins, a target ends at one of its output pins.
            if (string.IsNullOrEmpty(wireMapItem.Source.StepKeyName))
                _SourcePinItem = flowChart.InputPinItems.FirstOrDefault(w => w.PinItem.KeyName == wireMapItem.Source.PinKeyName);
            else
                _SourcePinItem = flowChart.StepItems.Where(w => w.FlowMapItem.KeyName == wireMapItem.Source.StepKeyName).SelectMany(s => s.OutputPinItems).FirstOrDefault(w => w.PinItem.KeyName == wireMapItem.Source.PinKeyName);
            if (TargetPinIsFlowPin)
                _TargetPinItem = flowChart.OutputPinItems.FirstOrDefault(w => w.PinItem.KeyName == wireMapItem.Target.PinKeyName);
            else
                _TargetPinItem = flowChart.StepItems.Where(w => w.FlowMapItem.KeyName == wireMapItem.Target.StepKeyName).SelectMany(s => s.InputPinItems).FirstOrDefault(w => w.PinItem.KeyName == wireMapItem.Target.PinKeyName);
            if (_SourcePinItem == null || _TargetPinItem == null) return;

            // One line more than there are points.
            for (int i = 0; i <= wireMapItem.Points.Count; i++)
            {
                var tLine = new Line
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Stroke = LayoutEx.WireStroke,
                    StrokeThickness = _StrokeThickness,
                    VerticalAlignment = VerticalAlignment.Top
                };
                AddMouseHandlers(tLine);
                Lines.Add(tLine);
                ParentFlowChart.View.Children.Add(tLine);
            }
            Arrow = new Path
            {
                Fill = LayoutEx.WireStroke,
                HorizontalAlignment = HorizontalAlignment.Left,
                Stroke = LayoutEx.WireStroke,
                StrokeThickness = 1,
                VerticalAlignment = VerticalAlignment.Top
            };
            AddMouseHandlers(Arrow);
            ParentFlowChart.View.Children.Add(Arrow);

            if (AppDesignerConfig.Instance.GetValueAsBoolean("FlowChartWireCaptions") && !string.IsNullOrEmpty(wireMapItem.Caption))
            {
                CaptionTextBlock = new TextBlock
                {
                    Background = LayoutEx.CaptionBackground,
                    Foreground = LayoutEx.CaptionForeground,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Padding = LayoutEx.CaptionPadding,
                    Text = wireMapItem.Caption,
                    VerticalAlignment = VerticalAlignment.Top
                };
                // The caption is centred by its measured size, so it is placed again once the
                // size is known and whenever it changes.
                CaptionTextBlock.SizeChanged += (sender, e) => CaptionTextBlock.Margin = this.ToWireCaptionMargin();
                AddMouseHandlers(CaptionTextBlock);
                ParentFlowChart.View.Children.Add(CaptionTextBlock);
            }

            LayoutLines(wireMapItem.Points.Select(s => new Point(s.Left, s.Top)).ToList());

            ParentFlowChart.WireItems.Add(this);
        }

        #region Events
        public static event Action<IFlowChartItem> SingleClickedEvent;

        public static event Action<IFlowChartItem> DesignChangedEvent;

        /// <summary>
        /// A double click and the context menu's edit entry both ask to edit the wire.
        /// </summary>
        public static event Action<AppWireMapItem> DoubleClicked;

        public static event Action<AppWireMapItem> ReorderWiresClicked;

        public static event Action<AppWireMapItem> ResetCaptionPositionClicked;

        public static event Action<AppWireMapItem> ResetWirePointsClicked;

        /// <summary>
        /// Raised after a point was inserted into the wire's Points.
        /// </summary>
        public static event Action<AppWireMapItem> WirePointAddedEvent;

        /// <summary>
        /// Raised after a point was taken out of the wire's Points.
        /// </summary>
        public static event Action<AppWireMapItem> WirePointRemovedEvent;

        public static event Action<AppWireMapItem> RemoveClicked;
        #endregion

        #region IFlowChartItem
        /// <summary>
        /// Moves every line, the arrow and the caption by the relative point. A wire is moved only
        /// as part of a selection holding both its ends, which move by the same point.
        /// </summary>
        public void MoveView(Point relativePoint)
        {
            // The arrow's tip is the first point of its figure, see GetArrowPathGeometry.
            var tTipPoint = ((PathGeometry)Arrow.Data).Figures[0].StartPoint;
            foreach (var tLine in Lines)
            {
                tLine.X1 += relativePoint.X;
                tLine.Y1 += relativePoint.Y;
                tLine.X2 += relativePoint.X;
                tLine.Y2 += relativePoint.Y;
            }
            var tLastLine = Lines.Last();
            Arrow.Data = GetArrowGeometry(new Point(tLastLine.X1, tLastLine.Y1), new Point(tTipPoint.X + relativePoint.X, tTipPoint.Y + relativePoint.Y));
            if (CaptionTextBlock != null) CaptionTextBlock.Margin = this.ToWireCaptionMargin();
        }

        /// <summary>
        /// Joins the wire to its pins again where they are drawn now, keeping the bends as they
        /// are drawn, and places the arrow and the caption.
        /// </summary>
        public void UpdateView()
        {
            LayoutLines(Lines.Take(Lines.Count - 1).Select(s => new Point(s.X2, s.Y2)).ToList());
        }

        #endregion

        #region Arrow
        /// <summary>
        /// A filled triangle with its tip at the line's end, pointing along the line; its length
        /// and base are LayoutEx.WireTriangleWitdh.
        /// </summary>
        public Geometry GetArrowPathGeometry(Line line)
        {
            return GetArrowGeometry(new Point(line.X1, line.Y1), new Point(line.X2, line.Y2));
        }

        /// <summary>
        /// The vector from the arrow's base to its tip, for a line that ends at the tip. Taking it
        /// off the line's end makes the line stop at the arrow's base.
        /// </summary>
        public Point GetArrowPoint(Line line)
        {
            var tDirection = GetDirection(new Point(line.X1, line.Y1), new Point(line.X2, line.Y2));
            return new Point(tDirection.X * LayoutEx.WireTriangleWitdh, tDirection.Y * LayoutEx.WireTriangleWitdh);
        }

        private static Geometry GetArrowGeometry(Point startPoint, Point tipPoint)
        {
            var tDirection = GetDirection(startPoint, tipPoint);
            var tNormal = new Vector(-tDirection.Y, tDirection.X) * (LayoutEx.WireTriangleWitdh / 2.0);
            var tBasePoint = tipPoint - tDirection * LayoutEx.WireTriangleWitdh;

            var tFigure = new PathFigure { IsClosed = true, IsFilled = true, StartPoint = tipPoint };
            tFigure.Segments.Add(new LineSegment(tBasePoint + tNormal, true));
            tFigure.Segments.Add(new LineSegment(tBasePoint - tNormal, true));
            return new PathGeometry(new[] { tFigure });
        }

        /// <summary>
        /// The unit vector from start to end; a line of no length points right.
        /// </summary>
        private static Vector GetDirection(Point startPoint, Point endPoint)
        {
            var tVector = endPoint - startPoint;
            if (tVector.Length < 0.001) return new Vector(1, 0);
            tVector.Normalize();
            return tVector;
        }
        #endregion

        #region ContextMenus
        /// <summary>
        /// The menu of line index: besides the wire's entries, it adds a point in the middle of
        /// that line.
        /// </summary>
        public ContextMenu GetCenterAdornerContextMenu(int index)
        {
            return GetContextMenu(GetMenuItem("Add Wire Point", Resources.Arrow_Right, () =>
            {
                var tLine = Lines[index];
                var tPoint = PointExtensions.ToSnapPoint((tLine.X1 + tLine.X2) / 2, (tLine.Y1 + tLine.Y2) / 2);
                // Line i ends at point i, so the new point goes before point i.
                WireMapItem.Points.Insert(Math.Min(index, WireMapItem.Points.Count), new AppAbsolutePosition { Left = (int)tPoint.X, Top = (int)tPoint.Y });
                WirePointAddedEvent?.Invoke(WireMapItem);
            }));
        }

        /// <summary>
        /// The menu of the bend at the end of line index, which is wire point index: besides the
        /// wire's entries, it removes that point.
        /// </summary>
        public ContextMenu GetPointAdornerContextMenu(int index)
        {
            return GetContextMenu(GetMenuItem("Remove Wire Point", Resources.Clear64x64, () =>
            {
                if (index < WireMapItem.Points.Count)
                {
                    WireMapItem.Points.RemoveAt(index);
                    WirePointRemovedEvent?.Invoke(WireMapItem);
                }
            }));
        }

        private ContextMenu GetContextMenu(MenuItem pointMenuItem)
        {
            var contextMenu = new ContextMenu();
            contextMenu.Items.Add(new MenuItem
            {
                FontWeight = FontWeights.ExtraBold,
                FontStyle = FontStyles.Italic,
                Header = string.Format("{0}?{1} -> {2}?{3}",
                    WireMapItem.ToSourceStepCaption(),
                    WireMapItem.ToSourcePinCaption(),
                    WireMapItem.ToTargetStepCaption(),
                    WireMapItem.ToTargetPinCaption()).ToContextMenuString(),
                IsHitTestVisible = false,
                Icon = new Image { Source = Resources.Arrow_Right.ToBitmapImage(), Width = 16 }
            });
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem("Edit Wire", Resources.EditIcon64x64, () => DoubleClicked?.Invoke(WireMapItem)));
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(pointMenuItem);
            if (WireMapItem.Points.Count > 0)
                contextMenu.Items.Add(GetMenuItem("Reset Wire Points", Resources.Clear64x64, () => ResetWirePointsClicked?.Invoke(WireMapItem)));
            if (CaptionTextBlock != null)
                contextMenu.Items.Add(GetMenuItem("Reset Caption Position", Resources.Clear64x64, () => ResetCaptionPositionClicked?.Invoke(WireMapItem)));
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem("Reorder Wires", Resources.Arrow_Right, () => ReorderWiresClicked?.Invoke(WireMapItem)));
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem("Remove Wire", Resources.RemoveIcon_64x64, () => RemoveClicked?.Invoke(WireMapItem)));
            return contextMenu;
        }

        #endregion

        /// <summary>
        /// Lays the lines out from the source pin through the bend points to the target pin. A
        /// flow pin is met on the side facing its neighbouring point, a step pin on its outer side.
        /// The last line then stops at the arrow's base.
        /// </summary>
        private void LayoutLines(IList<Point> bendPoints)
        {
            Point tTargetReferencePoint;
            if (_TargetPinItem is FlowChartFlowPinItem)
                tTargetReferencePoint = ((FlowChartFlowPinItem)_TargetPinItem).ToFlowPinCenterPoint();
            else
                tTargetReferencePoint = ((FlowChartStepPinItem)_TargetPinItem).ToStepPinWirePoint();

            Point tStartPoint;
            if (_SourcePinItem is FlowChartFlowPinItem)
                tStartPoint = ((FlowChartFlowPinItem)_SourcePinItem).ToFlowPinEdgePoint(bendPoints.Count > 0 ? bendPoints[0] : tTargetReferencePoint);
            else
                tStartPoint = ((FlowChartStepPinItem)_SourcePinItem).ToStepPinWirePoint();

            Point tEndPoint;
            if (_TargetPinItem is FlowChartFlowPinItem)
                tEndPoint = ((FlowChartFlowPinItem)_TargetPinItem).ToFlowPinEdgePoint(bendPoints.Count > 0 ? bendPoints[bendPoints.Count - 1] : tStartPoint);
            else
                tEndPoint = tTargetReferencePoint;

            var tPoints = new List<Point> { tStartPoint };
            tPoints.AddRange(bendPoints);
            tPoints.Add(tEndPoint);
            for (int i = 0; i < Lines.Count; i++)
            {
                Lines[i].X1 = tPoints[i].X;
                Lines[i].Y1 = tPoints[i].Y;
                Lines[i].X2 = tPoints[i + 1].X;
                Lines[i].Y2 = tPoints[i + 1].Y;
            }

            var tLastLine = Lines.Last();
            Arrow.Data = GetArrowPathGeometry(tLastLine);
            var tArrowPoint = GetArrowPoint(tLastLine);
            tLastLine.X2 = tLastLine.X2 - tArrowPoint.X;
            tLastLine.Y2 = tLastLine.Y2 - tArrowPoint.Y;

            if (CaptionTextBlock != null) CaptionTextBlock.Margin = this.ToWireCaptionMargin();
        }

        /// <summary>
        /// Without a decorator the lines, arrow and caption themselves report clicks, on the press
        /// as for a step, and open the menu of the line they belong to; the arrow and the caption
        /// belong to the last line.
        /// </summary>
        private void AddMouseHandlers(FrameworkElement element)
        {
            element.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ClickCount == 1) SingleClickedEvent?.Invoke(this);
                else if (e.ClickCount == 2) DoubleClicked?.Invoke(WireMapItem);
            };
            element.PreviewMouseRightButtonDown += (sender, e) =>
            {
                if (element.ContextMenu == null)
                {
                    var tIndex = element is Line ? Lines.IndexOf((Line)element) : Lines.Count - 1;
                    element.ContextMenu = GetCenterAdornerContextMenu(tIndex);
                }
            };
        }

        /// <summary>
        /// A selected wire is drawn in the selection colour and gets the wire decorator's handles.
        /// </summary>
        protected override void AddDecorator()
        {
            SetStroke(new SolidColorBrush(LayoutEx.SelectedBorderColor));
            _Decorator = new FlowChartWireDecorator(this);
            _Decorator.SingleClickedEvent += () => SingleClickedEvent?.Invoke(this);
            _Decorator.DoubleClickedEvent += () => DoubleClicked?.Invoke(WireMapItem);
            _Decorator.DesignChangedEvent += () => DesignChangedEvent?.Invoke(this);
        }

        protected override void RemoveDecorator()
        {
            if (_Decorator != null)
            {
                _Decorator.Remove();
                _Decorator = null;
            }
            SetStroke(LayoutEx.WireStroke);
        }

        private void SetStroke(Brush brush)
        {
            foreach (var tLine in Lines) tLine.Stroke = brush;
            if (Arrow != null)
            {
                Arrow.Fill = brush;
                Arrow.Stroke = brush;
            }
        }
    }
}
