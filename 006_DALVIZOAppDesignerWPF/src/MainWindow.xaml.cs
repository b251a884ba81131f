/*
 * Keeps one static reference to the ribbon main window and re-applies margins to its title bar,
 * icon, quick access toolbar and client border whenever the window loads or changes state. The
 * margin routine picks one set of values for maximized and another for normal. It finds template
 * parts by name and searches the visual tree with extension methods.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Controls.Ribbon.Primitives;
using DALVIZO.AppDesigner.WPF.Extensions;

namespace DALVIZO.AppDesigner.WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {
        /// <summary>
        /// Set in the constructor, so it points at the most recently constructed window.
        /// </summary>
        public static MainWindow Instance { get; private set; }

        /// <summary>
        /// Only initialized to false here.
        /// </summary>
        public bool PresentFileContentAtWork { get; set; }

        public MainWindow()
        {
            InitializeComponent();

            Instance = this;
            PresentFileContentAtWork = false;

            // Maximize and restore change the needed margins, so every state change re-runs the
            // adjustment.
            StateChanged += (a, b) => TitleBarHack_UpdateMargins();
            // The lookups search the applied template and visual tree, so they run on Loaded as
            // well as on later state changes.
            Loaded += (a, b) => TitleBarHack_UpdateMargins();
        }

        #region [Private Methods]

        /// <summary>
        /// On header and tool bar and status bar I changed the appearance ... For that reason some adjustments are necessary ...
        /// </summary>
        private void TitleBarHack_UpdateMargins()
        {
            // A minimized state matches neither branch, so margins stay as they were last set.
            if (WindowState == WindowState.Maximized)
            {
                var PART_MAIN = Template.FindName("PART_Icon", this) as System.Windows.Controls.Image;
                PART_MAIN.Margin = new Thickness(1, 4, 0, 0);

                // On main window
                var grid = this.GetVisualChildCollection<System.Windows.Controls.Grid>().FirstOrDefault();
                System.Windows.Controls.Border border = null;

                // Takes the first Border in the grid's visual children whose name is not one of
                // the three skipped borders.
                foreach (var x in grid.GetVisualChildCollection<System.Windows.Controls.Border>())
                {
                    if (x.Name.Equals("NonClientAreaBorder") || x.Name.Equals("PART_ClientAreaBorder") || x.Name.Equals("OuterBorder"))
                        continue;

                    border = x;
                    break;
                }

                border.Margin = new Thickness(4, 0, 4, 4);

                // On ribbon
                var PART_RIBBON = ribbon.FindChild<RibbonQuickAccessToolBarPanel>("PART_MainPanel");
                PART_RIBBON.Margin = new Thickness(0, 6, 0, 0);

                var PART_RIBBON_TITLEHOST = ribbon.FindChild<FrameworkElement>("PART_TitleHost");
                PART_RIBBON_TITLEHOST.Margin = new Thickness(1, 5, 3, 0);
            }
            else if (WindowState == WindowState.Normal)
            {
                // This branch leaves that border alone, so its 4,0,4,4 margin from a maximized
                // state stays after restoring.
                var PART_MAIN = Template.FindName("PART_Icon", this) as System.Windows.Controls.Image;
                PART_MAIN.Margin = new Thickness(1.0, 1.0, 0.0, 0.0);

                // On ribbon
                var PART_RIBBON = ribbon.FindChild<RibbonQuickAccessToolBarPanel>("PART_MainPanel");
                PART_RIBBON.Margin = new Thickness(0.0, 5.0, 0.0, 0.0);

                var PART_RIBBON_TITLEHOST = ribbon.FindChild<FrameworkElement>("PART_TitleHost");
                PART_RIBBON_TITLEHOST.Margin = new Thickness(3.0, 3.0, 3.0, 0.0);
            }
        }

        #endregion
    }
}
