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
    /// A remark of the charted flow: a yellow note at the remark's position and size that shows its
    /// caption.
    /// </summary>
    public class FlowChartFlowRemarkItem : FlowChartItemBase, IFlowChartItem
    {
        private FlowChartFlowRemarkDecorator _Decorator;

        private readonly TextBlock _CaptionTextBlock = new TextBlock
        {
            Foreground = LayoutEx.FlowRemarkForeground,
            TextWrapping = TextWrapping.Wrap
        };

        public FlowChart ParentFlowChart { get; private set; }

        public AppFlowRemarkItem FlowRemarkItem { get; private set; }

        public Border FlowRemarkBorder { get; private set; }

        /// <summary>
        /// Draws the remark and registers it in the chart's FlowRemarkItems.
        /// </summary>
        public FlowChartFlowRemarkItem(FlowChart flowChart, AppFlowRemarkItem flowRemarkItem)
        {
            ParentFlowChart = flowChart;
            FlowRemarkItem = flowRemarkItem;

            FlowRemarkBorder = new Border
            {
                Background = new SolidColorBrush(LayoutEx.FlowRemarkBackgroundColor),
                BorderBrush = new SolidColorBrush(LayoutEx.FlowRemarkBorderColor),
                BorderThickness = LayoutEx.FlowRemarkBorderThickness,
                Child = _CaptionTextBlock,
                Effect = RenderEx.ShadowEffect,
                Height = flowRemarkItem.Size.Height,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = flowRemarkItem.Position.ToAbsoluteMargin(),
                Padding = LayoutEx.FlowRemarkPadding,
                VerticalAlignment = VerticalAlignment.Top,
                Width = flowRemarkItem.Size.Width
            };
            UpdateView();
            // Without a decorator the note itself reports clicks, on the press as for a step, and
            // opens the menu; a double click asks to edit the remark.
            FlowRemarkBorder.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ClickCount == 1) SingleClickedEvent?.Invoke(this);
                else if (e.ClickCount == 2) DoubleClicked?.Invoke(FlowRemarkItem);
            };
            FlowRemarkBorder.PreviewMouseRightButtonDown += (sender, e) => { if (FlowRemarkBorder.ContextMenu == null) FlowRemarkBorder.ContextMenu = GetContextMenu(); };
            ParentFlowChart.View.Children.Add(FlowRemarkBorder);

            ParentFlowChart.FlowRemarkItems.Add(this);
        }

        #region Events
        public static event Action<IFlowChartItem> SingleClickedEvent;

        public static event Action<IFlowChartItem> DesignChangedEvent;

        public static event Action<IFlowChartItem, Point> MovingEvent;

        public static event Action<IFlowChartItem> ResizingEvent;

        /// <summary>
        /// A double click and the context menu's edit entry both ask to edit the remark.
        /// </summary>
        public static event Action<AppFlowRemarkItem> DoubleClicked;

        public static event Action<AppFlowRemarkItem> RemoveClicked;
        #endregion

        #region IFlowChartItem
        public void MoveView(Point relativePoint)
        {
            FlowRemarkBorder.Margin = new Thickness
            {
                Left = FlowRemarkBorder.Margin.Left + relativePoint.X,
                Top = FlowRemarkBorder.Margin.Top + relativePoint.Y
            };
            UpdateView();
        }

        /// <summary>
        /// Shows the remark's current caption, also as tool tip, since a small note may cut it off.
        /// </summary>
        public void UpdateView()
        {
            _CaptionTextBlock.Text = FlowRemarkItem.Caption;
            FlowRemarkBorder.ToolTip = FlowRemarkItem.Caption;
        }

        #endregion

        /// <summary>
        /// Builds a new context menu with one entry per request the flows handle.
        /// </summary>
        public ContextMenu GetContextMenu()
        {
            var contextMenu = new ContextMenu();
            contextMenu.Items.Add(new MenuItem
            {
                FontWeight = FontWeights.ExtraBold,
                FontStyle = FontStyles.Italic,
                Header = "Flow Remark",
                IsHitTestVisible = false
            });
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem("Edit Flow Remark", Resources.EditIcon64x64, () => DoubleClicked?.Invoke(FlowRemarkItem)));
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem("Remove Flow Remark", Resources.RemoveIcon_64x64, () => RemoveClicked?.Invoke(FlowRemarkItem)));
            return contextMenu;
        }

        /// <summary>
        /// The decorator's notifications are raised again as this class's static events, with the
        /// remark as sender; the decorator has already applied a resize to the border.
        /// </summary>
        protected override void AddDecorator()
        {
            _Decorator = new FlowChartFlowRemarkDecorator(this);
            _Decorator.SingleClickedEvent += () => SingleClickedEvent?.Invoke(this);
            _Decorator.DoubleClickedEvent += () => DoubleClicked?.Invoke(FlowRemarkItem);
            _Decorator.DesignChangedEvent += () => DesignChangedEvent?.Invoke(this);
            _Decorator.MovingEvent += (point) => MovingEvent?.Invoke(this, point);
            _Decorator.ResizingEvent += () => ResizingEvent?.Invoke(this);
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
