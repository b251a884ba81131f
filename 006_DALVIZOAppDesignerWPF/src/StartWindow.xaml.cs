using System;
using System.Windows;
using System.Windows.Threading;

namespace DALVIZO.AppDesigner.WPF
{
    /// <summary>
    /// The splash window shown while the program starts: the version and the step at work.
    /// </summary>
    public partial class StartWindow : Window
    {
        public StartWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The start runs on the UI thread, so the window is drawn here before the next step
        /// blocks it again.
        /// </summary>
        public void ShowProgressMessage(string message)
        {
            ProgressTextBlock.Text = message;
            Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }
    }
}
