using System;
using System.Windows;
using System.Windows.Controls;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Properties;

namespace DALVIZO.AppDesigner.WPF.FlowChartItems
{
    /// <summary>
    /// The name of the charted flow, drawn at the top right of the chart. A double click or the
    /// context menu asks to edit the flow itself.
    /// </summary>
    public class FlowChartTitleItem
    {
        private readonly FlowChart _ParentFlowChart;

        private readonly TextBlock _TitleTextBlock = new TextBlock
        {
            FontWeight = FontWeights.Bold,
            Foreground = LayoutEx.StepForeground,
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(0, 5, 10, 0),
            Padding = LayoutEx.CaptionPadding,
            VerticalAlignment = VerticalAlignment.Top
        };

        /// <summary>
        /// The title is added to the chart's view and registered as its TitleItem; the font is left
        /// to the chart, so it follows the flow chart font options.
        /// </summary>
        public FlowChartTitleItem(FlowChart flowChart)
        {
            _ParentFlowChart = flowChart;

            // The caption follows the tree entries: "CustomName (TypeName)", or the type name alone.
            if (string.IsNullOrEmpty(flowChart.FlowMapItem.CustomName))
                _TitleTextBlock.Text = flowChart.FlowMapItem.TypeName;
            else
                _TitleTextBlock.Text = flowChart.FlowMapItem.CustomName + " (" + flowChart.FlowMapItem.TypeName + ")";

            _TitleTextBlock.MouseLeftButtonDown += (sender, e) =>
            {
                if (e.ClickCount == 2)
                    DoubleClicked?.Invoke(_ParentFlowChart.FlowMapItem);
            };
            // The context menu is built on the first right click and then reused.
            _TitleTextBlock.PreviewMouseRightButtonDown += (sender, e) =>
            {
                if (_TitleTextBlock.ContextMenu == null)
                {
                    _TitleTextBlock.ContextMenu = new ContextMenu();
                    _TitleTextBlock.ContextMenu.Items.Add(GetHeaderMenuItem());
                    _TitleTextBlock.ContextMenu.Items.Add(new Separator());
                    _TitleTextBlock.ContextMenu.Items.Add(GetEditMenuItem());
                }
            };

            _ParentFlowChart.View.Children.Add(_TitleTextBlock);
            _ParentFlowChart.TitleItem = _TitleTextBlock;
        }

        #region DoubleClicked
        /// <summary>
        /// Raised with the charted flow; the edit flows for root flows and flow steps filter it.
        /// </summary>
        public static event Action<AppFlowMapItem> DoubleClicked;
        #endregion

        private MenuItem GetHeaderMenuItem()
        {
            return new MenuItem
            {
                FontWeight = FontWeights.ExtraBold,
                FontStyle = FontStyles.Italic,
                Header = _TitleTextBlock.Text.ToContextMenuString(),
                IsHitTestVisible = false,
                Icon = new Image
                {
                    Source = (_ParentFlowChart.FlowMapItem.IsRootFlow ? Resources.RootFlow64x64 : Resources.FlowStep64x64).ToBitmapImage(),
                    Width = 16
                }
            };
        }

        private MenuItem GetEditMenuItem()
        {
            var item = new MenuItem
            {
                Header = _ParentFlowChart.FlowMapItem.IsRootFlow ? "Edit Properties of Root Flow" : "Edit Properties of Flow Step",
                Icon = new Image { Source = Resources.EditIcon64x64.ToBitmapImage(), Width = 16 }
            };
            item.Click += (sender, e) => DoubleClicked?.Invoke(_ParentFlowChart.FlowMapItem);
            return item;
        }
    }
}
