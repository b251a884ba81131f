using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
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
    /// A pin of a step: a small icon on one edge of the step's border and, depending on the caption
    /// mode, a caption beside it. A dragged pin slides along the step's edges.
    /// </summary>
    public class FlowChartStepPinItem : FlowChartItemBase, IFlowChartItem
    {
        private FlowChartStepPinDecorator _Decorator;

        public FlowChartStepItem ParentStepItem { get; private set; }

        public AppPinItem PinItem { get; private set; }

        public Border IconBorder { get; private set; }

        /// <summary>
        /// Null when the caption mode shows no caption for this pin.
        /// </summary>
        public TextBlock CaptionTextBlock { get; private set; }

        /// <summary>
        /// Draws the pin at its edge position and registers it in its step's InputPinItems or
        /// OutputPinItems. "Nothing" shows no caption, "Named Only" shows the captions of named
        /// pins, and "All" also shows the placeholder of the default pin.
        /// </summary>
        public FlowChartStepPinItem(FlowChartStepItem parentStepItem, AppPinItem pinItem, string stepPinCaptions)
        {
            ParentStepItem = parentStepItem;
            PinItem = pinItem;

            IconBorder = new Border
            {
                Background = LayoutEx.PinBorderBackgound,
                BorderThickness = LayoutEx.PinIconBorderThickness,
                Child = new TextBlock
                {
                    FontWeight = FontWeights.Bold,
                    Foreground = Brushes.White,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Text = pinItem.ToPinIconCaption(),
                    VerticalAlignment = VerticalAlignment.Center
                },
                CornerRadius = pinItem.StepPinPosition.Edge.ToStepPinCornerRadius(),
                Height = LayoutEx.PinSize,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = pinItem.ToStepPinMargin(parentStepItem),
                ToolTip = pinItem.ToToolTipCaption(),
                VerticalAlignment = VerticalAlignment.Top,
                Width = LayoutEx.PinSize
            };
            AddMouseHandlers(IconBorder);
            ParentStepItem.ParentFlowChart.View.Children.Add(IconBorder);

            if (stepPinCaptions == "All" || (stepPinCaptions == "Named Only" && !string.IsNullOrEmpty(pinItem.KeyName)))
            {
                CaptionTextBlock = new TextBlock
                {
                    Background = LayoutEx.CaptionBackground,
                    Foreground = LayoutEx.CaptionForeground,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Padding = LayoutEx.CaptionPadding,
                    Text = pinItem.ToFlowChartCaption(),
                    VerticalAlignment = VerticalAlignment.Top
                };
                // The caption's place depends on its measured size, so it is placed again once
                // the size is known and whenever it changes.
                CaptionTextBlock.SizeChanged += (sender, e) => CaptionTextBlock.Margin = this.ToStepPinCaptionMargin();
                AddMouseHandlers(CaptionTextBlock);
                ParentStepItem.ParentFlowChart.View.Children.Add(CaptionTextBlock);
                CaptionTextBlock.Margin = this.ToStepPinCaptionMargin();
            }

            switch (pinItem.Direction)
            {
                case Directions.In:
                    ParentStepItem.InputPinItems.Add(this);
                    break;
                case Directions.Out:
                    ParentStepItem.OutputPinItems.Add(this);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("pinItem", "Only Directions.In or Directions.Out are possible!");
            }
        }

        #region Events
        public static event Action<IFlowChartItem> SingleClickedEvent;

        public static event Action<IFlowChartItem> DesignChangedEvent;

        public static event Action<IFlowChartItem, Point> MovingEvent;

        public static event Action<AppPinItem> DoubleClicked;

        public static event Action<AppPinItem> EditClicked;

        public static event Action<AppPinItem> AddWireFromSourceClicked;

        public static event Action<AppPinItem> AddWireToTargetClicked;

        public static event Action<AppPinItem> ResetCaptionPositionClicked;

        public static event Action<AppPinItem> RemoveClicked;
        #endregion

        #region IFlowChartItem
        /// <summary>
        /// Slides the pin by the relative point, kept on the step's edge nearest to where the point
        /// would put the icon's centre. Along that edge the offset stays between the corner and
        /// StepCornerBase before the far corner, the range ToStepPinMargin uses.
        /// </summary>
        public void MoveView(Point relativePoint)
        {
            var tStepMargin = ParentStepItem.StepBorder.Margin;
            var tStepWidth = ParentStepItem.StepBorder.Width;
            var tStepHeight = ParentStepItem.StepBorder.Height;
            var tLeft = IconBorder.Margin.Left + relativePoint.X;
            var tTop = IconBorder.Margin.Top + relativePoint.Y;
            var tCenterX = tLeft + LayoutEx.PinSize / 2;
            var tCenterY = tTop + LayoutEx.PinSize / 2;

            var tLeftDistance = Math.Abs(tCenterX - tStepMargin.Left);
            var tRightDistance = Math.Abs(tCenterX - (tStepMargin.Left + tStepWidth));
            var tTopDistance = Math.Abs(tCenterY - tStepMargin.Top);
            var tBottomDistance = Math.Abs(tCenterY - (tStepMargin.Top + tStepHeight));
            var tMinDistance = Math.Min(Math.Min(tLeftDistance, tRightDistance), Math.Min(tTopDistance, tBottomDistance));

            PinEdges tEdge;
            Thickness tMargin;
            if (tMinDistance == tLeftDistance || tMinDistance == tRightDistance)
            {
                var tCornerOffset = Math.Max(0, Math.Min(tTop - tStepMargin.Top, tStepHeight - LayoutEx.StepCornerBase));
                tEdge = tMinDistance == tLeftDistance ? PinEdges.LeftEdge : PinEdges.RightEdge;
                tMargin = new Thickness
                {
                    Left = tEdge == PinEdges.LeftEdge ? tStepMargin.Left - LayoutEx.PinSize : tStepMargin.Left + tStepWidth,
                    Top = tStepMargin.Top + tCornerOffset
                };
            }
            else
            {
                var tCornerOffset = Math.Max(0, Math.Min(tLeft - tStepMargin.Left, tStepWidth - LayoutEx.StepCornerBase));
                tEdge = tMinDistance == tTopDistance ? PinEdges.TopEdge : PinEdges.BottomEdge;
                tMargin = new Thickness
                {
                    Left = tStepMargin.Left + tCornerOffset,
                    Top = tEdge == PinEdges.TopEdge ? tStepMargin.Top - LayoutEx.PinSize : tStepMargin.Top + tStepHeight
                };
            }

            IconBorder.Margin = tMargin;
            IconBorder.CornerRadius = tEdge.ToStepPinCornerRadius();
            if (CaptionTextBlock != null) CaptionTextBlock.Margin = this.ToStepPinCaptionMargin();
        }

        /// <summary>
        /// Places the icon and the caption again from the pin's stored edge position and the
        /// step's current border.
        /// </summary>
        public void UpdateView()
        {
            IconBorder.Margin = PinItem.ToStepPinMargin(ParentStepItem);
            IconBorder.CornerRadius = PinItem.StepPinPosition.Edge.ToStepPinCornerRadius();
            if (CaptionTextBlock != null) CaptionTextBlock.Margin = this.ToStepPinCaptionMargin();
        }

        #endregion

        /// <summary>
        /// Builds a new context menu. An output pin is where a wire starts and an input pin where
        /// it ends, so each pin offers the one wire entry that fits it.
        /// </summary>
        public ContextMenu GetContextMenu()
        {
            var contextMenu = new ContextMenu();
            contextMenu.Items.Add(new MenuItem
            {
                FontWeight = FontWeights.ExtraBold,
                FontStyle = FontStyles.Italic,
                Header = PinItem.ToStepPinContextMenuString(),
                IsHitTestVisible = false,
                Icon = PinItem.ToPinIconImage()
            });
            contextMenu.Items.Add(new Separator());
            var tEditMenuItem = GetMenuItem("Edit Properties", Resources.EditIcon64x64, () => EditClicked?.Invoke(PinItem));
            tEditMenuItem.ToolTip = "Note: Edit affects ALL related wires in ALL flows!";
            contextMenu.Items.Add(tEditMenuItem);
            contextMenu.Items.Add(new Separator());
            if (PinItem.Direction == Directions.Out)
                contextMenu.Items.Add(GetMenuItem("Add Wire from this Pin", Resources.Arrow_Right, () => AddWireFromSourceClicked?.Invoke(PinItem)));
            else
                contextMenu.Items.Add(GetMenuItem("Add Wire to this Pin", Resources.Arrow_Right, () => AddWireToTargetClicked?.Invoke(PinItem)));
            if (CaptionTextBlock != null)
                contextMenu.Items.Add(GetMenuItem("Reset Caption Position", Resources.Clear64x64, () => ResetCaptionPositionClicked?.Invoke(PinItem)));
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem("Remove Pin", Resources.RemoveIcon_64x64, () => RemoveClicked?.Invoke(PinItem)));
            return contextMenu;
        }

        /// <summary>
        /// Without a decorator the icon and caption themselves report clicks, on the press as for
        /// a step, and open the menu.
        /// </summary>
        private void AddMouseHandlers(FrameworkElement element)
        {
            element.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ClickCount == 1) SingleClickedEvent?.Invoke(this);
                else if (e.ClickCount == 2) DoubleClicked?.Invoke(PinItem);
            };
            element.PreviewMouseRightButtonDown += (sender, e) => { if (element.ContextMenu == null) element.ContextMenu = GetContextMenu(); };
        }

        protected override void AddDecorator()
        {
            _Decorator = new FlowChartStepPinDecorator(this);
            _Decorator.SingleClickedEvent += () => SingleClickedEvent?.Invoke(this);
            _Decorator.DoubleClickedEvent += () => DoubleClicked?.Invoke(PinItem);
            _Decorator.DesignChangedEvent += () => DesignChangedEvent?.Invoke(this);
            _Decorator.MovingEvent += (point) => MovingEvent?.Invoke(this, point);
        }

        protected override void RemoveDecorator()
        {
            if (_Decorator != null)
            {
                _Decorator.Remove();
                _Decorator = null;
            }
        }
    }
}
