/*
 * Shows a modal pin editor whose icon and title depend on the pin's direction, offers the pins of
 * the matching step definition as choices, and on acceptance stores the typed name as the pin's
 * KeyName and raises DefaultOutputPin. The step definition is either the pin's parent step itself
 * or, when the parent is a flow item, the first cached step with the same TypeName and
 * IsGlobalDefined flag. Any other kind of parent throws NotSupportedException before the window is
 * shown.
 */
using System.Linq;
using DALVIZO.AppDesigner.Contracts;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Properties;
using DALVIZO.AppDesigner.WPF.Helpers;
using System;

using System.Windows;
using System.Windows.Controls;
using DALVIZO.AppDesigner.WPF.EditWindows;

namespace DALVIZO.AppDesigner.WPF.Editors
{
    public class EditPinItem
    {
        public event Action<AppPinItem> DefaultOutputPin;

        public void DefaultInputPin(AppPinItem item)
        {
            var tPinWindow = new EditPinWindow();

            // Only In and Out set an icon and title; any other direction keeps the window's own
            // defaults.
            switch (item.Direction)
            {
                case Directions.In:
                    tPinWindow.Icon = BitmapEx.ToBitmapImage(Resources.InputPinIcon64x64);
                    tPinWindow.Title = "Edit Input Pin Properties";
                    break;
                case Directions.Out:
                    tPinWindow.Icon = BitmapEx.ToBitmapImage(Resources.OutputPinIcon64x64);
                    tPinWindow.Title = "Edit Output Pin Properties";
                    break;
            }

            tPinWindow.PinNameTextBox.Text = item.KeyName;

            AppStepMapItem tStepMapItem;

            if (item.Parent is AppStepMapItem)
            {
                tStepMapItem = (AppStepMapItem)item.Parent; // via step 
            }
            else if (item.Parent is AppFlowMapItem)
            {
                AppFlowMapItem tFlowMapItem = (AppFlowMapItem)item.Parent;
                // The pin choices come from the first cached step whose TypeName and
                // IsGlobalDefined both match the flow item.
                tStepMapItem = Cache<System.Collections.Generic.List<AppStepMapItem>>.Value.FirstOrDefault(w => w.TypeName == tFlowMapItem.TypeName && w.IsGlobalDefined == tFlowMapItem.IsGlobalDefined);
            }
            else
                throw new NotSupportedException();

            // An input pin is offered the step's input pins; every other direction is offered its
            // output pins.
            if (item.Direction == Directions.In)
                tPinWindow.PinItemsListBox.ItemsSource = tStepMapItem.InputPins.Values;
            else
                tPinWindow.PinItemsListBox.ItemsSource = tStepMapItem.OutputPins.Values;

            // Double-clicking a listed pin copies its name into the name box, so the user can pick
            // an existing name instead of typing one.
            tPinWindow.PinItemsListBoxItemDoubleClicked += PinItemsListBoxItemDoubleClicked;

            var tDialogResult = tPinWindow.ShowDialog();
            
            if (tDialogResult.HasValue && tDialogResult.Value)
            {
                item.KeyName = tPinWindow.PinNameTextBox.Text;
                DefaultOutputPin(item);
            }
        }

        /// <summary>
        /// The list is bound to AppPinItem values, so each ListBoxItem's Content is cast back to
        /// AppPinItem to read its KeyName.
        /// </summary>
        private void PinItemsListBoxItemDoubleClicked(EditPinWindow window, ListBoxItem listBoxItem)
        {
            window.PinNameTextBox.Text = ((AppPinItem)listBoxItem.Content).KeyName;
        }
    }
}
