using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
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
    /// A child step of the charted flow: a border at the step's position and size, its kind icon
    /// above the top left corner, and one pin item per input and output pin on the border's edges.
    /// While selected, the step decorator lies over it and reports drags, resizes and clicks.
    /// </summary>
    public class FlowChartStepItem : FlowChartItemBase, IFlowChartItem
    {
        private FlowChartStepDecorator _Decorator;

        private readonly StackPanel _IconStackPanel = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Left,
            Orientation = Orientation.Horizontal,
            VerticalAlignment = VerticalAlignment.Top
        };

        public FlowChart ParentFlowChart { get; private set; }

        public AppFlowMapItem FlowMapItem { get; private set; }

        public Border StepBorder { get; private set; }

        public List<FlowChartStepPinItem> InputPinItems { get; private set; } = new List<FlowChartStepPinItem>();

        public List<FlowChartStepPinItem> OutputPinItems { get; private set; } = new List<FlowChartStepPinItem>();

        /// <summary>
        /// Draws the step on the chart's view and registers it in the chart's StepItems. The pin
        /// caption mode ("Nothing", "Named Only" or "All") is handed on to every pin of the step.
        /// </summary>
        public FlowChartStepItem(FlowChart flowChart, AppFlowMapItem flowMapItem, string stepPinCaptions)
        {
            ParentFlowChart = flowChart;
            FlowMapItem = flowMapItem;

            var tCaptionTextBlock = new TextBlock
            {
                Foreground = LayoutEx.StepForeground,
                HorizontalAlignment = HorizontalAlignment.Center,
                Padding = LayoutEx.StepTextBoxPadding,
                TextAlignment = TextAlignment.Center,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center
            };
            // The caption follows the tree entries: "CustomName (TypeName)", or the type name alone.
            if (string.IsNullOrEmpty(flowMapItem.CustomName))
                tCaptionTextBlock.Text = flowMapItem.TypeName;
            else
                tCaptionTextBlock.Text = flowMapItem.CustomName + " (" + flowMapItem.TypeName + ")";

            // Flow steps are gold with a thick border, code steps light blue with a thin one.
            StepBorder = new Border
            {
                Background = flowMapItem.IsFlowStep ? LayoutEx.FlowStepBackground : LayoutEx.SingleStepBackground,
                BorderBrush = LayoutEx.StepBorderBrush,
                BorderThickness = flowMapItem.IsFlowStep ? LayoutEx.FlowStepBorderThickness : LayoutEx.CodeStepBorderThickness,
                Child = tCaptionTextBlock,
                CornerRadius = LayoutEx.StepCornerRadius,
                Effect = RenderEx.ShadowEffect,
                Height = flowMapItem.Size.Height,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = flowMapItem.Position.ToAbsoluteMargin(),
                VerticalAlignment = VerticalAlignment.Top,
                Width = flowMapItem.Size.Width
            };
            // An unselected step has no decorator, so the border itself reports clicks and opens
            // the context menu. The click is reported on the press: the decorator then laid over
            // the step swallows the release. A double click asks to edit the step.
            StepBorder.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ClickCount == 1) SingleClickedEvent?.Invoke(this);
                else if (e.ClickCount == 2) DoubleClicked?.Invoke(FlowMapItem);
            };
            StepBorder.PreviewMouseRightButtonDown += (sender, e) => { if (StepBorder.ContextMenu == null) StepBorder.ContextMenu = GetContextMenu(); };
            ParentFlowChart.View.Children.Add(StepBorder);

            _IconStackPanel.Children.Add(new Image { Source = (flowMapItem.IsFlowStep ? Resources.FlowStep64x64 : Resources.CodeStep64x64).ToBitmapImage(), Width = 16 });
            _IconStackPanel.Margin = StepBorder.Margin.ToStepIconStackPanelMargin();
            ParentFlowChart.View.Children.Add(_IconStackPanel);

            // Each pin item adds itself to InputPinItems or OutputPinItems.
            foreach (var pinItem in flowMapItem.InputPins.Values)
            {
                new FlowChartStepPinItem(this, pinItem, stepPinCaptions);
            }
            foreach (var pinItem in flowMapItem.OutputPins.Values)
            {
                new FlowChartStepPinItem(this, pinItem, stepPinCaptions);
            }

            ParentFlowChart.StepItems.Add(this);
        }

        #region Events
        /// <summary>
        /// Static events are shared by every step of every chart, so one flow in the host receives
        /// them all.
        /// </summary>
        public static event Action<IFlowChartItem> SingleClickedEvent;

        public static event Action<IFlowChartItem> DesignChangedEvent;

        public static event Action<IFlowChartItem, Point> MovingEvent;

        public static event Action<IFlowChartItem> ResizingEvent;

        /// <summary>
        /// A double click and the context menu's edit entry both ask to edit the step.
        /// </summary>
        public static event Action<AppFlowMapItem> DoubleClicked;

        public static event Action<AppFlowMapItem> NavigateToEvent;

        public static event Action<AppFlowMapItem> AddWireFromSourceClicked;

        public static event Action<AppFlowMapItem> AddWireToTargetClicked;

        public static event Action<AppFlowMapItem> ShowAvailibalePinsClicked;

        public static event Action<AppFlowMapItem> RemoveUnusedPinsClicked;

        public static event Action<AppFlowMapItem> RemoveClicked;
        #endregion

        #region IFlowChartItem
        /// <summary>
        /// Moves the border by the relative point, then lays out the icon and the pins again.
        /// </summary>
        public void MoveView(Point relativePoint)
        {
            StepBorder.Margin = new Thickness
            {
                Left = StepBorder.Margin.Left + relativePoint.X,
                Top = StepBorder.Margin.Top + relativePoint.Y
            };
            UpdateView();
        }

        /// <summary>
        /// Places the kind icon and every pin again from the border's current margin and size.
        /// </summary>
        public void UpdateView()
        {
            _IconStackPanel.Margin = StepBorder.Margin.ToStepIconStackPanelMargin();
            foreach (var pinItem in InputPinItems) pinItem.UpdateView();
            foreach (var pinItem in OutputPinItems) pinItem.UpdateView();
        }

        #endregion

        /// <summary>
        /// Builds a new context menu; one entry per request the flows handle. Navigation exists for
        /// flow steps only, and removing unused pins for code steps only, as in the step tree.
        /// </summary>
        public ContextMenu GetContextMenu()
        {
            var contextMenu = new ContextMenu();
            contextMenu.Items.Add(GetHeaderMenuItem());
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem(FlowMapItem.IsFlowStep ? "Edit Properties of Flow Step" : "Edit Properties of Single Step", Resources.EditIcon64x64, () => DoubleClicked?.Invoke(FlowMapItem)));
            if (FlowMapItem.IsFlowStep)
                contextMenu.Items.Add(GetMenuItem("Navigate to Flow Step", Resources.FlowStep64x64, () => NavigateToEvent?.Invoke(FlowMapItem)));
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem("Add Wire from this Step", Resources.Arrow_Right, () => AddWireFromSourceClicked?.Invoke(FlowMapItem)));
            contextMenu.Items.Add(GetMenuItem("Add Wire to this Step", Resources.Arrow_Right, () => AddWireToTargetClicked?.Invoke(FlowMapItem)));
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem("Show available Pins", Resources.InputPinIcon64x64, () => ShowAvailibalePinsClicked?.Invoke(FlowMapItem)));
            if (!FlowMapItem.IsFlowStep)
                contextMenu.Items.Add(GetMenuItem("Remove unused Pins", Resources.Clear64x64, () => RemoveUnusedPinsClicked?.Invoke(FlowMapItem)));
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(GetMenuItem(FlowMapItem.IsFlowStep ? "Remove Flow Step" : "Remove Code Step", Resources.RemoveIcon_64x64, () => RemoveClicked?.Invoke(FlowMapItem)));
            return contextMenu;
        }

        private MenuItem GetHeaderMenuItem()
        {
            // The menu header shows "TypeName (CustomName)", as the flow map tree's menu does.
            string header;
            if (string.IsNullOrEmpty(FlowMapItem.CustomName))
                header = FlowMapItem.TypeName;
            else
                header = string.Format("{0} ({1})", FlowMapItem.TypeName, FlowMapItem.CustomName);

            return new MenuItem
            {
                FontWeight = FontWeights.ExtraBold,
                FontStyle = FontStyles.Italic,
                Header = header.ToContextMenuString(),
                IsHitTestVisible = false,
                Icon = new Image { Source = (FlowMapItem.IsFlowStep ? Resources.FlowStep64x64 : Resources.CodeStep64x64).ToBitmapImage(), Width = 16 }
            };
        }

        /// <summary>
        /// The decorator's notifications are raised again as this class's static events, with the
        /// step as sender. A resize first lays the pins out on the new border.
        /// </summary>
        protected override void AddDecorator()
        {
            _Decorator = new FlowChartStepDecorator(this);
            _Decorator.SingleClickedEvent += () => SingleClickedEvent?.Invoke(this);
            _Decorator.DoubleClickedEvent += () => DoubleClicked?.Invoke(FlowMapItem);
            _Decorator.DesignChangedEvent += () => DesignChangedEvent?.Invoke(this);
            _Decorator.MovingEvent += (point) => MovingEvent?.Invoke(this, point);
            _Decorator.ResizingEvent += () =>
            {
                UpdateView();
                ResizingEvent?.Invoke(this);
            };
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
