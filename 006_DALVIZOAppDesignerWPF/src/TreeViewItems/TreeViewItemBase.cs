/*
 * Lays out the header shared by the tree nodes: a bordered row with an icon badge followed by a
 * caption, plus a short hover animation of border and background colour. Subclass constructors run
 * after this constructor has assembled the row, and they only set the texts and the badge look.
 * IsOwnSource lets a node ignore double clicks that bubbled up from its child nodes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{

#region *** Business-Logic ***

    public abstract class TreeViewItemBase : TreeViewItem
    {

    #region *** Variables and Properties ***

        private static readonly Thickness _StackPanelThickness;
        private static readonly Thickness _CaptionTextBlockMargin;
        private static readonly Thickness _IconTextBlockMargin;
        private static readonly Thickness _IconTextBlockPadding;
        private static readonly CornerRadius _IconBorderCornerRadius;
        private static readonly ColorAnimation _MouseEnterBorderBrushAnimation;
        private static readonly ColorAnimation _MouseEnterBackgroundAnimation;
        private static readonly ColorAnimation _MouseLeaveBorderBrushAnimation;
        private static readonly ColorAnimation  _MouseLeaveBackgroundAnimation;
        /// <summary>
        /// Static fields are filled here before any instance exists, so the instance field
        /// initializers below that read these margins see values that are already set.
        /// </summary>
        static TreeViewItemBase()
        {

            _StackPanelThickness = new Thickness(1, 1, 1, 1);
            _CaptionTextBlockMargin = new Thickness(4, 0, 4, 0);
            _IconTextBlockMargin = new Thickness(1, 0, 1, 0);
            _IconTextBlockPadding = new Thickness(0);
            _IconBorderCornerRadius = new CornerRadius(2);
            // The four animations are built once and shared by all nodes, and each runs 0.09
            // seconds. Entering animates to the two hex ARGB colours, and leaving animates back to
            // transparent.
            _MouseEnterBorderBrushAnimation = new ColorAnimation() { To = (Color)ColorConverter.ConvertFromString("#A826A0DA"), Duration = new Duration(TimeSpan.FromSeconds(0.09)) };
            _MouseEnterBackgroundAnimation = new ColorAnimation() { To = (Color)ColorConverter.ConvertFromString("#1F26A0DA"), Duration = new Duration(TimeSpan.FromSeconds(0.09)) };
            _MouseLeaveBorderBrushAnimation = new ColorAnimation() { To = Colors.Transparent, Duration = new Duration(TimeSpan.FromSeconds(0.09)) };
            _MouseLeaveBackgroundAnimation = new ColorAnimation() { To = Colors.Transparent, Duration = new Duration(TimeSpan.FromSeconds(0.09)) };

        }

        /// <summary>
        /// Enthält den Rahmen der gesamten treeViewItemBase
        /// </summary>
        public Border ItemBoarder { get; private set; } = new Border()
        {
            BorderBrush = new SolidColorBrush(Colors.Transparent),
            BorderThickness = new Thickness(1)
        };

        /// <summary>
        /// Enthält den inhalt des TreeViewItemBase
        /// </summary>
        protected StackPanel ItemContainer { get; private set; } = new StackPanel()
        {
            Background = new SolidColorBrush(Colors.Transparent),
            Margin = _StackPanelThickness,
            Orientation = Orientation.Horizontal
        };

        /// <summary>
        /// Enthält den Namen/Beschreibung des TreeViewItemBase
        /// </summary>
        protected TextBlock CaptionTextBlock { get; private set; } = new TextBlock()
        {
            FontWeight = FontWeights.Normal,
            Margin = _CaptionTextBlockMargin,
            VerticalAlignment = VerticalAlignment.Center
        };

        /// <summary>
        /// Badge text, set by subclasses; the constructor places it inside IconBorder.
        /// </summary>
        protected TextBlock IconTextBlock { get; private set; } = new TextBlock()
        {
            Background = Brushes.Transparent,
            FontSize = 10,
            FontWeight = FontWeights.Bold,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = _IconTextBlockMargin,
            Padding = _IconTextBlockPadding,
            VerticalAlignment = VerticalAlignment.Center
        };

        /// <summary>
        /// Fixed badge of 27 by 25. Border thickness and background are left to subclasses.
        /// </summary>
        protected Border IconBorder { get; private set; } = new Border()
        {
            BorderBrush = Brushes.Black,
            CornerRadius = _IconBorderCornerRadius,
            Height = 25,
            Width = 27
        };

    #endregion

    #region *** Construction and Destruction ***

        /// <summary>
        /// Erzeugt eine neue <see cref="TreeViewItemBase"/> Instanz.
        /// </summary>
        protected TreeViewItemBase() : base()
        {

            // Layout
            IconBorder.Child = IconTextBlock;
            // The badge is added before the caption, so it sits to the caption's left in the
            // horizontal panel.
            ItemContainer.Children.Add(IconBorder);
            ItemContainer.Children.Add(CaptionTextBlock);

            ItemBoarder.Child = ItemContainer;

            // The whole bordered row becomes the Header, so hovering anywhere on it starts the
            // animations.
            Header = ItemBoarder;

            // Events für die Hover-Animation
            ItemBoarder.MouseEnter += (sender, e) =>
            {
                // The animated brushes are the SolidColorBrush instances created for each node in
                // the field initializers, so animating one node's brush leaves other nodes
                // unchanged.
                ItemBoarder.BorderBrush.BeginAnimation(SolidColorBrush.ColorProperty, _MouseEnterBorderBrushAnimation);
                ItemContainer.Background.BeginAnimation(SolidColorBrush.ColorProperty, _MouseEnterBackgroundAnimation);
                e.Handled = true;
            };
            ItemBoarder.MouseLeave += (sender, e) =>
            {
                ItemBoarder.BorderBrush.BeginAnimation(SolidColorBrush.ColorProperty, _MouseLeaveBorderBrushAnimation);
                ItemContainer.Background.BeginAnimation(SolidColorBrush.ColorProperty, _MouseLeaveBackgroundAnimation);
                e.Handled = true;
            };

        }

        /// <summary>
        /// Every tree entry on the route raises its own double click, so an entry reacts only
        /// when the nearest tree entry above the clicked element is itself.
        /// </summary>
        internal bool IsOwnSource(object source)
        {
            // A source that is not a DependencyObject, including null, gives false. Otherwise the
            // walk takes the visual parent for Visual elements and the logical parent for others,
            // such as text content elements, and stops at the first TreeViewItem. Example: a
            // double click on a child node's caption reaches the child first, so the parent
            // returns false.
            var element = source as DependencyObject;
            while (element != null && !(element is TreeViewItem))
                element = element is Visual
                    ? VisualTreeHelper.GetParent(element)
                    : LogicalTreeHelper.GetParent(element);
            return element == this;
        }

    #endregion
    }

#endregion

}
