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
    /// An input or output pin of the charted flow itself: an icon at the pin's absolute position
    /// and, depending on the caption mode, a caption centred below it.
    /// </summary>
    public class FlowChartFlowPinItem : FlowChartItemBase, IFlowChartItem
    {
        private FlowChartFlowPinDecorator _Decorator;

        public FlowChart ParentFlowChart { get; private set; }

        public AppPinItem PinItem { get; private set; }

        public Border IconBorder { get; private set; }

        /// <summary>
        /// Null when the caption mode shows no caption for this pin.
        /// </summary>
        public TextBlock CaptionTextBlock { get; private set; }

        /// <summary>
        /// Draws the pin and registers it in the chart's InputPinItems or OutputPinItems.
        /// "Nothing" shows no caption, "Named Only" shows the captions of named pins, and "All"
        /// also shows the placeholder of the default pin.
        /// </summary>
        public FlowChartFlowPinItem(FlowChart flowChart, AppPinItem pinItem, string flowPinCaptions)
        {
            ParentFlowChart = flowChart;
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
                CornerRadius = LayoutEx.FlowPinBorderCornerRadius,
                Height = LayoutEx.PinSize,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = pinItem.FlowPinPosition.ToAbsoluteMargin(),
                ToolTip = pinItem.ToToolTipCaption(),
                VerticalAlignment = VerticalAlignment.Top,
                Width = LayoutEx.PinSize
            };
            AddMouseHandlers(IconBorder);
            ParentFlowChart.View.Children.Add(IconBorder);

            if (flowPinCaptions == "All" || (flowPinCaptions == "Named Only" && !string.IsNullOrEmpty(pinItem.KeyName)))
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
                // The caption is centred by its measured width, so it is placed again once the
                // size is known and whenever it changes.
                CaptionTextBlock.SizeChanged += (sender, e) => CaptionTextBlock.Margin = PinItem.ToFlowPinCaptionMargin(this);
                AddMouseHandlers(CaptionTextBlock);
                ParentFlowChart.View.Children.Add(CaptionTextBlock);
                CaptionTextBlock.Margin = PinItem.ToFlowPinCaptionMargin(this);
            }

            switch (pinItem.Direction)
            {
                case Directions.In:
                    ParentFlowChart.InputPinItems.Add(this);
                    break;
                case Directions.Out:
                    ParentFlowChart.OutputPinItems.Add(this);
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

        /// <summary>
        /// Asks to show the chart of the flow that uses the charted flow as a step.
        /// </summary>
        public static event Action<AppPinItem> NavigateToParentClicked;

        public static event Action<AppPinItem> RemoveClicked;
        #endregion

        #region IFlowChartItem
        /// <summary>
        /// Moves the icon by the relative point; the caption keeps its offset to the icon.
        /// </summary>
        public void MoveView(Point relativePoint)
        {
            IconBorder.Margin = new Thickness
            {
                Left = IconBorder.Margin.Left + relativePoint.X,
                Top = IconBorder.Margin.Top + relativePoint.Y
            };
            UpdateView();
        }

        /// <summary>
        /// Places the caption again below the icon's current position, shifted by its stored
        /// offset.
        /// </summary>
        public void UpdateView()
        {
            if (CaptionTextBlock != null) CaptionTextBlock.Margin = PinItem.ToFlowPinCaptionMargin(this);
        }

        #endregion

        /// <summary>
        /// Builds a new context menu. Inside the flow, a wire starts at one of the flow's input
        /// pins and ends at one of its output pins, so each pin offers the wire entry that fits
        /// it. A flow that is used as a step has a parent to navigate to; a root flow has none.
        /// </summary>
        public ContextMenu GetContextMenu()
        {
            var contextMenu = new ContextMenu();
            contextMenu.Items.Add(new MenuItem
            {
                FontWeight = FontWeights.ExtraBold,
                FontStyle = FontStyles.Italic,
                Header = PinItem.ToFlowPinContextMenuString(),
                IsHitTestVisible = false,
                Icon = PinItem.ToPinIconImage()
            });
            contextMenu.Items.Add(new Separator());
            var tEditMenuItem = GetMenuItem("Edit Properties", Resources.EditIcon64x64, () => EditClicked?.Invoke(PinItem));
            tEditMenuItem.ToolTip = "Note: Edit affects ALL related wires in ALL flows!";
            contextMenu.Items.Add(tEditMenuItem);
            contextMenu.Items.Add(new Separator());
            if (PinItem.Direction == Directions.In)
                contextMenu.Items.Add(GetMenuItem("Add Wire from this Pin", Resources.Arrow_Right, () => AddWireFromSourceClicked?.Invoke(PinItem)));
            else
                contextMenu.Items.Add(GetMenuItem("Add Wire to this Pin", Resources.Arrow_Right, () => AddWireToTargetClicked?.Invoke(PinItem)));
            if (CaptionTextBlock != null)
                contextMenu.Items.Add(GetMenuItem("Reset Caption Position", Resources.Clear64x64, () => ResetCaptionPositionClicked?.Invoke(PinItem)));
            if (ParentFlowChart.FlowMapItem.ParentFlowMapItem != null)
                contextMenu.Items.Add(GetMenuItem("Navigate to Parent Flow", Resources.FlowStep64x64, () => NavigateToParentClicked?.Invoke(PinItem)));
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
            _Decorator = new FlowChartFlowPinDecorator(this);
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
