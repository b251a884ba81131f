/*
 * Draws a label box that follows the pointer while something is dragged over the adorned element.
 * The constructor prepares the text and a colour chosen by step kind, subscribes to DragOver and
 * caches the adorner layer. Each DragOver stores the position and requests a redraw, OnRender
 * draws there, and Attach and Detach use the cached layer.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.Adorners
{
    internal abstract class MapDragAdornerBase : Adorner
    {
        private readonly AdornerLayer _AdornerLayer;

        protected FormattedText _FormattedText;

        protected SolidColorBrush _BackgroundBrush;

        private Point _Position;

        protected MapDragAdornerBase(UIElement adornedElement, string stepText, bool isFlowStep) : base(adornedElement)
        {
            _FormattedText = new FormattedText(
                stepText,
                System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Verdana"),
                13,
                Brushes.Black);

            if (isFlowStep)
                _BackgroundBrush = Brushes.Gold;
            else
                _BackgroundBrush = Brushes.LightBlue;

            adornedElement.DragOver += adornedElement_DragOver;
            // The layer is looked up only once, so the element must already have an adorner layer
            // when the adorner is built.
            _AdornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
        }

        private void adornedElement_DragOver(Object sender, DragEventArgs e)
        {
            _Position = e.GetPosition(this.AdornedElement) + new Vector(5, 5);
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Point p = _Position;
            // The position starts at (0,0), so nothing is drawn until the first DragOver arrives.
            if (p.X == 0 || p.Y == 0)
                return;

            // The box is the text size plus 10 and the text sits 5 in, leaving 5 of padding per
            // side; for example, text 80 by 16 gives a box 90 by 26.
            drawingContext.DrawRoundedRectangle(
                _BackgroundBrush,
                new Pen(Brushes.Black, 1),
                new Rect(_Position, _Position + new Vector(_FormattedText.Width + 10, _FormattedText.Height + 10)),
                2,
                2);

            drawingContext.DrawText(_FormattedText, _Position + new Vector(5, 5));

            base.OnRender(drawingContext);
        }

        public void Attach()
        {
            _AdornerLayer.Add(this);
        }

        public void Detach()
        {
            _AdornerLayer.Remove(this);
        }
    }
}
