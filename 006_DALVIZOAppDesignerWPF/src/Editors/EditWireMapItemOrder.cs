/*
 * Lets the user reorder the wires of one source in a modal dialog, and emits the new order only if
 * it changed. In copies the wires into an observable collection bound to the window's list box and
 * hooks the up and down buttons. The click handlers move the selected wire within that collection
 * and set the shared _Dirty flag, which In checks after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.WPF.EditWindows;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System.Collections.ObjectModel;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Editors
{
    public class EditWireMapItemOrder
    {
        public event Action<List<AppWireMapItem>> Out;

        private EditWireOrderWindow _Window = null;

        private ObservableCollection<AppWireMapItem> _WireMapItems = null;

        /// <summary>
        /// Needs at least one wire, because the title uses the first wire's source key name and
        /// First throws on an empty list. A new window is created per call, so the button handlers
        /// are attached once per dialog. The caller's list is not changed; Out gets a fresh copy,
        /// and only when the user confirmed and actually moved a wire.
        /// </summary>
        public void In(IList<AppWireMapItem> wireMapItems)
        {
            _Window = new EditWireOrderWindow();

            _WireMapItems = new ObservableCollection<AppWireMapItem>(wireMapItems);
            _Window.Owner = MainWindow.Instance;
            _Window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            
            _Window.Title += " " + wireMapItems.First().Source.KeyName;
            _Window.WireItemListBox.ItemsSource = _WireMapItems;

            _Window.WireDownButton.Click += new RoutedEventHandler(WireDownButton_Click);
            _Window.WireUpButton.Click += new RoutedEventHandler(WireUpButton_Click);

            _Dirty = false;

            if (_Window.ShowDialog() == true && _Dirty)
            {
                Out(new List<AppWireMapItem>(_WireMapItems));
            }
        }
       

        /// <summary>
        /// Moves the selected wire one place up; the item at index 0 cannot move. Re-selecting at
        /// the new index lets repeated clicks keep moving the same wire.
        /// </summary>
        private void WireUpButton_Click(object sender, RoutedEventArgs e)
        {
            if (_Window.WireItemListBox.SelectedItem != null && _Window.WireItemListBox.SelectedIndex > 0)
            {
                AppWireMapItem item = (_Window.WireItemListBox.SelectedItem as AppWireMapItem);
                int index = _Window.WireItemListBox.SelectedIndex - 1;

                _WireMapItems.Remove(item);
                _WireMapItems.Insert(index, item);

                _Window.WireItemListBox.Items.Refresh();
                _Window.WireItemListBox.SelectedIndex = index;
                _Dirty = true;
            }
        }

        /// <summary>
        /// Removing the item and then inserting it at the old index + 1 puts it after its former
        /// successor: [A,B,C] with A selected becomes [B,A,C]. The last item cannot move down.
        /// </summary>
        private void WireDownButton_Click(object sender, RoutedEventArgs e)
        {
            if (_Window.WireItemListBox.SelectedItem != null && _Window.WireItemListBox.SelectedIndex < _Window.WireItemListBox.Items.Count - 1)
            {
                AppWireMapItem item = (_Window.WireItemListBox.SelectedItem as AppWireMapItem);
                int index = _Window.WireItemListBox.SelectedIndex + 1;

                _WireMapItems.Remove(item);
                _WireMapItems.Insert(index, item);

                _Window.WireItemListBox.Items.Refresh();
                _Window.WireItemListBox.SelectedIndex = index;
                _Dirty = true;
            }
        }

        /// <summary>
        /// Reset by In before each dialog and set only by an actual move, so confirming without
        /// changes emits nothing.
        /// </summary>
        private bool _Dirty = false;
    }
}
