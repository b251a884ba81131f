using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DALVIZO.AppDesigner.WPF.EditWindows
{
    /// <summary>
    /// Name dialog of a pin. EditPinItem fills PinNameTextBox and the pin list, and reads the name
    /// back when DialogResult is true. A double-clicked entry of the list is handed on through
    /// PinItemsListBoxItemDoubleClicked; its Content is the AppPinItem.
    /// </summary>
    public partial class EditPinWindow : Window
    {
        public event Action<EditPinWindow, ListBoxItem> PinItemsListBoxItemDoubleClicked;

        public EditPinWindow()
        {
            InitializeComponent();
        }

        private void PinItemsListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (PinItemsListBoxItemDoubleClicked != null)
                PinItemsListBoxItemDoubleClicked(this, (ListBoxItem)sender);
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
