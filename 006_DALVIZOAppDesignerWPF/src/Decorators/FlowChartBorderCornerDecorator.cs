/*
 * Puts a small draggable Thumb handle at one of eight points around a Border that is placed by its
 * Margin, and turns drags of that handle into a proposed new margin and size. The constructor
 * picks the resize cursor for that point and hooks the border's LayoutUpdated, so UpdateLayout
 * moves the handle whenever the border is laid out; the hook is renewed on Loaded and dropped on
 * Unloaded. Each nonzero snapped drag step raises ResizingEvent with a ResizeEventArgs, which this
 * class does not apply to the border itself. Releasing the left button after such a step raises
 * ResizedEvent once, with _ViewMoved carrying that state from the drag handler to the button-up
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DALVIZO.AppDesigner.WPF.Datatypes;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    /// <summary>
    /// Enables the instance to get applied changes through an border corner
    /// </summary>
    internal class FlowChartBorderCornerDecorator
    {
        /// <summary>
        /// The _view moved
        /// </summary>
        private bool _ViewMoved;

        /// <summary>
        /// The border termplate
        /// </summary>
        private static string _BorderTermplate = "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' TargetType=\"Thumb\"><Border BorderThickness= \"2\" BorderBrush=\"Black\" Background=\"White\"><ContentPresenter/></Border></ControlTemplate>";


        /// <summary>
        /// Gets the decorated instance.
        /// </summary>
        protected Border DecoratedInstance { get; private set; }

        /// <summary>
        /// Gets the corner.
        /// </summary>
        public Corners Corner { get; private set; }

        /// <summary>
        /// Gets the view.
        /// </summary>
        public Thumb View { get; private set; } = new Thumb
            {
                Background = Brushes.Black,
                BorderBrush = Brushes.DarkGray,
                Height = Helpers.LayoutEx.FlowChartItemMoveDecoratorSize,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Opacity = 0.6,
                Template = (ControlTemplate)XamlReader.Parse(_BorderTermplate),
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                Width = Helpers.LayoutEx.FlowChartItemMoveDecoratorSize
            };

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowChartBorderCornerDecorator"/> class.
        /// </summary>
        /// <param name="decoratedInstance">The decorated instance.</param>
        /// <param name="corner">The corner.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">corner</exception>
        public FlowChartBorderCornerDecorator(Border decoratedInstance, Corners corner)
        {
            // Every position and resize proposal is worked out from this border's Margin, Width
            // and Height, so Width and Height must be set explicitly; unset WPF sizes are NaN, and
            // every value derived from them would then be NaN too.
            DecoratedInstance = decoratedInstance;
            // Starting false means a button-up before any real drag step raises no ResizedEvent.
            _ViewMoved = false;
            Corner = corner;
            // Each instance subscribes once here; these two handlers form the drag gesture: steps
            // during the drag, then one completion on release.
            View.DragDelta += View_DragDelta; ;
            View.PreviewMouseLeftButtonUp += View_PreviewMouseLeftButtonUp; ;
            // Opposite diagonal points share a cursor (TopLeft and BottomRight use NWSE, TopRight
            // and BottomLeft use NESW), and the edge midpoints show the single axis they can
            // change.
            switch (Corner)
            {
                case Corners.BottomLeft:
                    View.Cursor = Cursors.SizeNESW;
                    break;
                case Corners.BottomMiddle:
                    View.Cursor = Cursors.SizeNS;
                    break;
                case Corners.BottomRight:
                    View.Cursor = Cursors.SizeNWSE;
                    break;
                case Corners.MiddleLeft:
                    View.Cursor = Cursors.SizeWE;
                    break;
                case Corners.MiddleRight:
                    View.Cursor = Cursors.SizeWE;
                    break;
                case Corners.TopLeft:
                    View.Cursor = Cursors.SizeNWSE;
                    break;
                case Corners.TopMiddle:
                    View.Cursor = Cursors.SizeNS;
                    break;
                case Corners.TopRight:
                    View.Cursor = Cursors.SizeNESW;
                    break;
                default:
                    // A value outside the eight members, such as a cast integer, fails here, so
                    // UpdateLayout and View_DragDelta only ever see a valid Corner, since Corner
                    // is set nowhere else.
                    throw new ArgumentOutOfRangeException(nameof(corner));
            }
            // Subscribed at once so the handle follows the border even before the handle itself is
            // loaded.
            DecoratedInstance.LayoutUpdated += DecoratedInstance_LayoutUpdated;
            View.Loaded += (sender, e) =>
            {
                // Removing before adding keeps exactly one subscription; the first Loaded meets
                // the one made in the constructor, and without the removal UpdateLayout would run
                // twice per layout pass. Removing a handler that is not attached does nothing.
                DecoratedInstance.LayoutUpdated -= DecoratedInstance_LayoutUpdated;
                DecoratedInstance.LayoutUpdated += DecoratedInstance_LayoutUpdated;
            };
            // Once the handle leaves the visual tree the border stops moving it; the next Loaded
            // attaches it again.
            View.Unloaded += (sender, e) => DecoratedInstance.LayoutUpdated -= DecoratedInstance_LayoutUpdated;

        }

        private void DecoratedInstance_LayoutUpdated(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Updates the layout.
        /// </summary>
        public void UpdateLayout()
        {
            // Each case centres the handle on its anchor point by taking off half the handle's
            // size. Only Left and Top are set, which works because the handle is aligned Left and
            // Top.
            switch (Corner)
            {
                // With border Margin (100, 50), size 200 by 80 and an 8 by 8 handle: Left = 100 -
                // 4 = 96, Top = 50 + 80 - 4 = 126, so the handle's centre is (100, 130), the
                // border's bottom-left corner.
                case Corners.BottomLeft:
                    View.Margin = new Thickness
                    {
                        Left = DecoratedInstance.Margin.Left - View.Width / 2,
                        Top = DecoratedInstance.Margin.Top + DecoratedInstance.Height - View.Height / 2
                    };
                    break;
                // (Width - View.Width) / 2 is the same as Width / 2 - View.Width / 2; with the
                // numbers above, Left = 100 + (200 - 8) / 2 = 196, so the centre sits at x = 200,
                // the middle of the bottom edge.
                case Corners.BottomMiddle:
                    View.Margin = new Thickness
                    {
                        Left = DecoratedInstance.Margin.Left + (DecoratedInstance.Width - View.Width) / 2,
                        Top = DecoratedInstance.Margin.Top + DecoratedInstance.Height - View.Height / 2
                    };
                    break;
                // With the same numbers: Left = 100 + 200 - 4 = 296, Top = 126, so the centre is
                // (300, 130).
                case Corners.BottomRight:
                    View.Margin = new Thickness
                    {
                        Left = DecoratedInstance.Margin.Left + DecoratedInstance.Width - View.Width / 2,
                        Top = DecoratedInstance.Margin.Top + DecoratedInstance.Height - View.Height / 2
                    };
                    break;
                case Corners.MiddleLeft:
                    View.Margin = new Thickness
                    {
                        Left = DecoratedInstance.Margin.Left - View.Width / 2,
                        Top = DecoratedInstance.Margin.Top + (DecoratedInstance.Height - View.Height) / 2
                    };
                    break;
                case Corners.MiddleRight:
                    View.Margin = new Thickness
                    {
                        Left = DecoratedInstance.Margin.Left + DecoratedInstance.Width - View.Width / 2,
                        Top = DecoratedInstance.Margin.Top + (DecoratedInstance.Height - View.Height) / 2
                    };
                    break;
                case Corners.TopLeft:
                    View.Margin = new Thickness
                    {
                        Left = DecoratedInstance.Margin.Left - View.Width / 2,
                        Top = DecoratedInstance.Margin.Top - View.Height / 2
                    };
                    break;
                case Corners.TopMiddle:
                    View.Margin = new Thickness
                    {
                        Left = DecoratedInstance.Margin.Left + (DecoratedInstance.Width - View.Width) / 2,
                        Top = DecoratedInstance.Margin.Top - View.Height / 2
                    };
                    break;
                case Corners.TopRight:
                    View.Margin = new Thickness
                    {
                        Left = DecoratedInstance.Margin.Left + DecoratedInstance.Width - View.Width / 2,
                        Top = DecoratedInstance.Margin.Top - View.Height / 2
                    };
                    break;
            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonUp event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void View_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click with no nonzero snapped step in between does not count as a resize.
            if (_ViewMoved)
            {
                // Reset before raising so the next plain click cannot report the same resize
                // again.
                _ViewMoved = false;
                // ResizedEvent starts with an empty handler, so it is never null here.
                ResizedEvent(this);
            } 
        }

        /// <summary>
        /// Handles the DragDelta event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        private void View_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Snapped steps that come out as (0, 0) are ignored entirely: no flag, no event.
            var move = PointExtensions.ToSnapPoint(e.HorizontalChange, e.VerticalChange);
            if (move.X != 0 || move.Y != 0)
            {
                // Set before the size check, so a drag whose every proposal was too small still
                // raises ResizedEvent on release.
                _ViewMoved = true;
                ResizeEventArgs resize;
                // The edges on the dragged side move and the opposite edges stay fixed. Left-side
                // points add move.X to Margin.Left and subtract it from Width; top-side points do
                // the same with Top and Height. Right and bottom points only change Width or
                // Height, and edge midpoints ignore the other axis.
                switch (Corner)
                {
                    // Margin (100, 50), size 200 by 80, move (-10, 20): Left 90, Top 50, Width
                    // 210, Height 100; the right edge stays at 100 + 200 = 90 + 210 = 300.
                    case Corners.BottomLeft:
                        resize = new ResizeEventArgs
                        {
                            Margin = new Thickness
                            {
                                Left = DecoratedInstance.Margin.Left + move.X,
                                Top = DecoratedInstance.Margin.Top
                            },
                            Height = DecoratedInstance.Height + move.Y,
                            Width = DecoratedInstance.Width - move.X
                        };
                        break;
                    // move.X is dropped, so this point can only change the height.
                    case Corners.BottomMiddle:
                        resize = new ResizeEventArgs
                        {
                            Margin = new Thickness
                            {
                                Left = DecoratedInstance.Margin.Left,
                                Top = DecoratedInstance.Margin.Top
                            },
                            Height = DecoratedInstance.Height + move.Y,
                            Width = DecoratedInstance.Width
                        };
                        break;
                    // Margin stays put; move (15, -5) turns 200 by 80 into 215 by 75.
                    case Corners.BottomRight:
                        resize = new ResizeEventArgs
                        {
                            Margin = new Thickness
                            {
                                Left = DecoratedInstance.Margin.Left,
                                Top = DecoratedInstance.Margin.Top
                            },
                            Height = DecoratedInstance.Height + move.Y,
                            Width = DecoratedInstance.Width + move.X
                        };
                        break;
                    // move.Y is dropped; Left and Width change by opposite amounts, so the right
                    // edge stays fixed.
                    case Corners.MiddleLeft:
                        resize = new ResizeEventArgs
                        {
                            Margin = new Thickness
                            {
                                Left = DecoratedInstance.Margin.Left + move.X,
                                Top = DecoratedInstance.Margin.Top
                            },
                            Height = DecoratedInstance.Height,
                            Width = DecoratedInstance.Width - move.X,
                        };
                        break;
                    // Only Width changes, so the left edge stays put.
                    case Corners.MiddleRight:
                        resize = new ResizeEventArgs
                        {
                            Margin = new Thickness
                            {
                                Left = DecoratedInstance.Margin.Left,
                                Top = DecoratedInstance.Margin.Top
                            },
                            Height = DecoratedInstance.Height,
                            Width = DecoratedInstance.Width + move.X
                        };
                        break;
                    // Margin (100, 50), size 200 by 80, move (10, 10): Left 110, Top 60, Width
                    // 190, Height 70; the bottom-right corner stays at (300, 130).
                    case Corners.TopLeft:
                        resize = new ResizeEventArgs
                        {
                            Margin = new Thickness
                            {
                                Left = DecoratedInstance.Margin.Left + move.X,
                                Top = DecoratedInstance.Margin.Top + move.Y
                            },
                            Height = DecoratedInstance.Height - move.Y,
                            Width = DecoratedInstance.Width - move.X
                        };
                        break;
                    // move.X is dropped; Top and Height change by opposite amounts, so the bottom
                    // edge stays fixed.
                    case Corners.TopMiddle:
                        resize = new ResizeEventArgs
                        {
                            Margin = new Thickness
                            {
                                Left = DecoratedInstance.Margin.Left,
                                Top = DecoratedInstance.Margin.Top + move.Y
                            },
                            Height = DecoratedInstance.Height - move.Y,
                            Width = DecoratedInstance.Width
                        };
                        break;
                    // Top moves with move.Y while Width grows with move.X; the bottom-left corner
                    // stays fixed.
                    case Corners.TopRight:
                        resize = new ResizeEventArgs
                        {
                            Margin = new Thickness
                            {
                                Left = DecoratedInstance.Margin.Left,
                                Top = DecoratedInstance.Margin.Top + move.Y
                            },
                            Height = DecoratedInstance.Height - move.Y,
                            Width = DecoratedInstance.Width + move.X
                        };
                        break;
                    default:
                        // Cannot be reached for an instance that was built, since the constructor
                        // rejects unknown corners. A proposal is only raised when both sizes
                        // exceed 10, so a height of 11 passes and 10 is dropped.
                        throw new ArgumentOutOfRangeException(string.Format("This corner '{0}' is not possible", Corner));
                }

                // ignore the resizing when it's to small
                if (resize.Height > 10 && resize.Width > 10)
                    ResizingEvent(this, resize);
            }
        }

        /// <summary>
        /// Defines the different type of corners
        /// </summary>
        internal enum Corners
        {
            /// <summary>
            /// Bottom left corner
            /// </summary>
            BottomLeft,

            /// <summary>
            /// Bottom middle corner
            /// </summary>
            BottomMiddle,

            /// <summary>
            /// Bottom right corner
            /// </summary>
            BottomRight,

            /// <summary>
            /// Middle left corner
            /// </summary>
            MiddleLeft,

            /// <summary>
            /// Middle right corner
            /// </summary>
            MiddleRight,

            /// <summary>
            /// Top left corner
            /// </summary>
            TopLeft,

            /// <summary>
            /// Top middle corner
            /// </summary>
            TopMiddle,

            /// <summary>
            /// Top right corner
            /// </summary>
            TopRight
        }

        /// <summary>
        /// Occurs when [resizing event].
        /// </summary>
        public event Action<FlowChartBorderCornerDecorator, ResizeEventArgs> ResizingEvent;

        /// <summary>
        /// Occurs when [resized event].
        /// </summary>
        public event Action<FlowChartBorderCornerDecorator> ResizedEvent = (a) => { };
    }
}
