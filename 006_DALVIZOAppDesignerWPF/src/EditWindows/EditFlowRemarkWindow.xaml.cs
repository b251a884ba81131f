using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EditWindows
{
    /// <summary>
    /// Caption dialog of a flow remark. EditFlowRemarkItem fills textBoxCaption and reads it back
    /// when DialogResult is true. The caption is stored in one quoted line of the design file, so
    /// the box takes a single line.
    /// </summary>
    public partial class EditFlowRemarkWindow : Window
    {
        public EditFlowRemarkWindow()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
