using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EditWindows
{
    /// <summary>
    /// Dialog of a wire. EditWireMapItem fills the two trees with the steps and pins that a wire
    /// may start from and end at, fills the caption and the step and pin boxes, and reads the boxes
    /// back when DialogResult is true.
    /// </summary>
    public partial class EditWireWindow : Window
    {
        public EditWireWindow()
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
