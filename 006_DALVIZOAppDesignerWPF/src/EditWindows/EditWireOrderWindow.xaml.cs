using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EditWindows
{
    /// <summary>
    /// Order dialog of the wires that leave one pin. EditWireMapItemOrder appends the source pin
    /// to the title, fills WireItemListBox, moves its entries on WireUpButton and WireDownButton,
    /// and takes the order when DialogResult is true.
    /// </summary>
    public partial class EditWireOrderWindow : Window
    {
        public EditWireOrderWindow()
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
