/*
 * Edits a wire in a modal window with a caption box, text boxes for the source and target step and
 * pin, and two tree views for picking them by double click. In fills both trees with the flow
 * items under the wire's parent, sorted by KeyName. The source tree then lists the parent step's
 * own input pins and the target tree its output pins. It preselects the entries that match the
 * wire's current ends, and on acceptance writes the boxes back into the wire and raises Out. The
 * double-click handlers fill the boxes through GetWirePart. Brace-wrapped placeholder texts such
 * as {DefaultInputPin} are shown in grey and stored as empty keys by GetWireString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.EditWindows;
using System.Windows.Controls;

using System.Windows;
using DALVIZO.AppDesigner.WPF.Extensions;
using DALVIZO.AppDesigner.WPF.TreeViewItems;

namespace DALVIZO.AppDesigner.WPF.Editors
{
    public class EditWireMapItem
    {
        public event Action<AppWireMapItem> Out;

        public void In(AppWireMapItem item)
        {
            var tEditWireWindow = new EditWireWindow { Owner = MainWindow.Instance, WindowStartupLocation = WindowStartupLocation.CenterOwner };

            // The colouring handlers are attached before the texts are set, so the initial values
            // set below already get grey or black.
            tEditWireWindow.TextBoxSourceStep.TextChanged += SetTextBoxPropertiesByContext;
            tEditWireWindow.TextBoxSourcePin.TextChanged += SetTextBoxPropertiesByContext;
               
            tEditWireWindow.TextBoxTargetStep.TextChanged += SetTextBoxPropertiesByContext;
            tEditWireWindow.TextBoxTargetPin.TextChanged += SetTextBoxPropertiesByContext;
                
            tEditWireWindow.TextBoxCaption.Text = item.Caption;
            tEditWireWindow.TextBoxSourceStep.Text = item.ToSourceStepCaption();
            tEditWireWindow.TextBoxSourcePin.Text = item.ToSourcePinCaption();
            tEditWireWindow.TextBoxTargetStep.Text = item.ToTargetStepCaption();
            tEditWireWindow.TextBoxTargetPin.Text = item.ToTargetPinCaption();

            // Both trees list the same flow items in KeyName order, so the sorted list is built
            // once and reused for the source and target sides.
            List<AppFlowMapItem> tSteps = item.Parent.Children.Values.OrderBy(i => i.KeyName).ToList();

            WireMapStepTreeViewItem tStepTreeViewItem;
            WireMapPinTreeViewItem tPinTreeViewItem;

            WireMapStepTreeViewItem tSourceStepTreeViewItemActive = null;
            WireMapPinTreeViewItem tSourcePinTreeViewItemActive = null;

            WireMapStepTreeViewItem tTargetStepTreeViewItemActive = null;
            WireMapPinTreeViewItem tTargetPinTreeViewItemActive = null;

            // BeginInit and EndInit bracket the bulk adds so the tree view's initialization is
            // batched.
            tEditWireWindow.SourceTreeView.BeginInit();

            foreach (AppFlowMapItem tStep in tSteps)
            {
                tStepTreeViewItem = new WireMapStepTreeViewItem(tStep, PinModes.SourcePins);
                // MouseDoubleClick is a routed event that also reaches the step from its child
                // items, so the step handler runs only when IsOwnSource accepts e.OriginalSource;
                // pin double clicks arrive through PinItemDoubleClicked.
                tStepTreeViewItem.MouseDoubleClick += (sender, e) => { if (((WireMapStepTreeViewItem)sender).IsOwnSource(e.OriginalSource)) SourceTreeViewItemDoubleClicked(tEditWireWindow, sender, e); };
                tStepTreeViewItem.PinItemDoubleClicked += (sender, e) => SourceTreeViewItemDoubleClicked(tEditWireWindow, sender, e);
                tEditWireWindow.SourceTreeView.Items.Add(tStepTreeViewItem);

                // Remembers the tree item for the wire's current source step so it can be selected
                // once both trees are filled.
                if (tStep.KeyName == item.Source.StepKeyName)
                    tSourceStepTreeViewItemActive = tStepTreeViewItem;
            }

            // A separator is added only when both groups are non-empty: the flow items and the
            // parent step's input pins.
            if (tSteps.Count != 0 && item.Parent.ParentStepMapItem.InputPins.Count != 0) tEditWireWindow.SourceTreeView.Items.Add(new SeparatorTreeViewItem());

            // These root-level pins have the tree view, not a step item, as Parent, so GetWirePart
            // leaves StepKeyName empty and the source step box shows {DefaultInputPin}.
            foreach (AppPinItem tPin in item.Parent.ParentStepMapItem.InputPins.Values.OrderBy(i => i.KeyName))
            {
                tPinTreeViewItem = new WireMapPinTreeViewItem(tPin);
                tPinTreeViewItem.PreviewMouseDoubleClick += (sender, e) => SourceTreeViewItemDoubleClicked(tEditWireWindow, sender, e);
                tEditWireWindow.SourceTreeView.Items.Add(tPinTreeViewItem);

                if (tPin.KeyName == item.Source.PinKeyName)
                    tSourcePinTreeViewItemActive = tPinTreeViewItem;
            }

            tEditWireWindow.SourceTreeView.EndInit();
            tEditWireWindow.TargetTreeView.BeginInit();

            foreach (AppFlowMapItem tStep in tSteps)
            {
                // The target side is built the same way with PinModes.TargetPins and target
                // handlers.
                tStepTreeViewItem = new WireMapStepTreeViewItem(tStep, PinModes.TargetPins);
                tStepTreeViewItem.MouseDoubleClick += (sender, e) => { if (((WireMapStepTreeViewItem)sender).IsOwnSource(e.OriginalSource)) TargetTreeViewItemDoubleClicked(tEditWireWindow, sender, e); };
                tStepTreeViewItem.PinItemDoubleClicked += (sender, e) => TargetTreeViewItemDoubleClicked(tEditWireWindow, sender, e);
                tEditWireWindow.TargetTreeView.Items.Add(tStepTreeViewItem);

                if (tStep.KeyName == item.Target.StepKeyName)
                    tTargetStepTreeViewItemActive = tStepTreeViewItem;
            }

            if (tSteps.Count != 0 && item.Parent.ParentStepMapItem.OutputPins.Count != 0) tEditWireWindow.TargetTreeView.Items.Add(new SeparatorTreeViewItem());

            // The parent step's root-level output pins act as targets without a step, so the
            // target handler shows the step as {DefaultOutputPin}.
            foreach (AppPinItem tPin in item.Parent.ParentStepMapItem.OutputPins.Values.OrderBy(i => i.KeyName))
            {
                tPinTreeViewItem = new WireMapPinTreeViewItem(tPin);
                tPinTreeViewItem.PreviewMouseDoubleClick += (sender, e) => TargetTreeViewItemDoubleClicked(tEditWireWindow, sender, e);
                tEditWireWindow.TargetTreeView.Items.Add(tPinTreeViewItem);

                if (tPin.KeyName == item.Target.PinKeyName)
                    tTargetPinTreeViewItemActive = tPinTreeViewItem;
            }

            tEditWireWindow.TargetTreeView.EndInit();

            // A matching step takes precedence: it is selected, scrolled to and expanded, and its
            // child pin whose name matches the wire's source pin is selected too. A root-level pin
            // is selected only when no step matched.
            if (tSourceStepTreeViewItemActive != null)
            {
                tSourceStepTreeViewItemActive.IsSelected = true;
                tSourceStepTreeViewItemActive.BringIntoView();
                tSourceStepTreeViewItemActive.IsExpanded = true;

                // The cast assumes every child of a step item is a WireMapPinTreeViewItem.
                foreach (WireMapPinTreeViewItem tStepPinTreeViewItem in tSourceStepTreeViewItemActive.Items)
                {
                    if (tStepPinTreeViewItem.PinItem.KeyName == item.Source.PinKeyName)
                    {
                        tStepPinTreeViewItem.IsSelected = true;
                        tStepPinTreeViewItem.BringIntoView();
                        break;
                    }
                }
            }
            else if (tSourcePinTreeViewItemActive != null)
            {
                tSourcePinTreeViewItemActive.IsSelected = true;
                tSourcePinTreeViewItemActive.BringIntoView();
            }

            // Same selection order for the target tree, keyed on the wire's target step and pin
            // names.
            if (tTargetStepTreeViewItemActive != null)
            {
                tTargetStepTreeViewItemActive.IsSelected = true;
                tTargetStepTreeViewItemActive.BringIntoView();
                tTargetStepTreeViewItemActive.IsExpanded = true;

                foreach (WireMapPinTreeViewItem tStepPinTreeViewItem in tTargetStepTreeViewItemActive.Items)
                {
                    if (tStepPinTreeViewItem.PinItem.KeyName != item.Target.PinKeyName)
                        continue;

                    tStepPinTreeViewItem.BringIntoView();
                    tStepPinTreeViewItem.IsSelected = true;
                    break;
                }
            }
            else if (tTargetPinTreeViewItemActive != null)
            {
                tTargetPinTreeViewItemActive.IsSelected = true;
                tTargetPinTreeViewItemActive.BringIntoView();
            }

            var tDialogResult = tEditWireWindow.ShowDialog();

            if (tDialogResult.HasValue && tDialogResult.Value)
            {
                item.Caption = tEditWireWindow.TextBoxCaption.Text;
                // GetWireString turns an empty box, or text starting with '{', into an empty key,
                // so a source step of {DefaultInputPin} is stored as an empty StepKeyName.
                item.Source.StepKeyName = GetWireString(tEditWireWindow.TextBoxSourceStep.Text);
                item.Source.PinKeyName = GetWireString(tEditWireWindow.TextBoxSourcePin.Text);
                item.Target.StepKeyName = GetWireString(tEditWireWindow.TextBoxTargetStep.Text);
                item.Target.PinKeyName = GetWireString(tEditWireWindow.TextBoxTargetPin.Text);

                Out(item);
            }
        }

        /// <summary>
        /// Shows text that both starts with '{' and ends with '}', such as {DefaultOutputPin}, in
        /// grey and any other text in black, marking values that will be saved as empty keys.
        /// </summary>
        private void SetTextBoxPropertiesByContext(object sender, TextChangedEventArgs e)
        {
            TextBox tTextBox = (TextBox)sender;

            if (tTextBox.Text.StartsWith("{", StringComparison.OrdinalIgnoreCase) && tTextBox.Text.EndsWith("}", StringComparison.OrdinalIgnoreCase))
            {
                tTextBox.Foreground = System.Windows.Media.Brushes.Gray;
            }
            else
            {
                tTextBox.Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        /// <summary>
        /// Fills the source boxes from a double-clicked item. An empty step means a root input pin
        /// of the parent step, so the step box shows {DefaultInputPin} and the pin box shows the
        /// pin name. A step without pins gets {DefaultOutputPin} as its pin text, selected and
        /// focused so the user can overwrite it.
        /// </summary>
        private static void SourceTreeViewItemDoubleClicked(EditWireWindow window, object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            AppWirePart tWirePart;

            if (sender is WireMapStepTreeViewItem)
                tWirePart = GetWirePart((WireMapStepTreeViewItem)sender, e);
            else if (sender is WireMapPinTreeViewItem)
                tWirePart = GetWirePart((WireMapPinTreeViewItem)sender, e);
            else
                throw new ArgumentOutOfRangeException("sender");

            if (string.IsNullOrEmpty(tWirePart.StepKeyName))
            {
                window.TextBoxSourceStep.Text = "{DefaultInputPin}";
                window.TextBoxSourcePin.Text = tWirePart.PinKeyName;
            }
            else
            {
                window.TextBoxSourceStep.Text = tWirePart.StepKeyName;

                if (string.IsNullOrEmpty(tWirePart.PinKeyName))
                {
                    window.TextBoxSourcePin.Text = "{DefaultOutputPin}";
                    window.TextBoxSourcePin.SelectAll();
                    window.TextBoxSourcePin.Focus();
                }
                else
                    window.TextBoxSourcePin.Text = tWirePart.PinKeyName;
            }
        }

        /// <summary>
        /// This mirrors the source handler for the target boxes: a root output pin sets the step
        /// box to {DefaultOutputPin}, and a step without pins gets {DefaultInputPin} as its pin
        /// text.
        /// </summary>
        private static void TargetTreeViewItemDoubleClicked(EditWireWindow window, object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            AppWirePart tWirePart;

            if (sender is WireMapStepTreeViewItem)
                tWirePart = GetWirePart((WireMapStepTreeViewItem)sender, e);
            else if (sender is WireMapPinTreeViewItem)
                tWirePart = GetWirePart((WireMapPinTreeViewItem)sender, e);
            else
                throw new ArgumentOutOfRangeException("sender");

            if (string.IsNullOrEmpty(tWirePart.StepKeyName))
            {
                window.TextBoxTargetStep.Text = "{DefaultOutputPin}";
                window.TextBoxTargetPin.Text = tWirePart.PinKeyName;
            }
            else
            {
                window.TextBoxTargetStep.Text = tWirePart.StepKeyName;

                if (string.IsNullOrEmpty(tWirePart.PinKeyName))
                {
                    window.TextBoxTargetPin.Text = "{DefaultInputPin}";
                    window.TextBoxTargetPin.SelectAll();
                    window.TextBoxTargetPin.Focus();
                }
                else
                    window.TextBoxTargetPin.Text = tWirePart.PinKeyName;
            }
        }

        /// <summary>
        /// Double-clicking a step expands it and, if it has children, selects its first pin.
        /// StepKeyName is then the flow item's KeyName and PinKeyName is that first pin's name.
        /// With no children PinKeyName is not set, and the handlers fall back to a default-pin
        /// placeholder.
        /// </summary>
        private static AppWirePart GetWirePart(WireMapStepTreeViewItem treeViewItem, System.Windows.Input.MouseButtonEventArgs e)
        {
            var tWirePart = new AppWirePart { StepKeyName = treeViewItem.FlowMapItem.KeyName };
            treeViewItem.IsExpanded = true;

            if (treeViewItem.Items.Count != 0)
            {
                WireMapPinTreeViewItem tWireMapPinTreeViewItem = (WireMapPinTreeViewItem)treeViewItem.Items[0];
                tWirePart.PinKeyName = tWireMapPinTreeViewItem.PinItem.KeyName;

                tWireMapPinTreeViewItem.IsSelected = true;
                tWireMapPinTreeViewItem.BringIntoView();
            }

            // Marking the event handled keeps it from being handled again further along its route,
            // such as by an enclosing step item.
            e.Handled = true;

            return tWirePart;
        }

        private static AppWirePart GetWirePart(WireMapPinTreeViewItem pinTreeViewItem, System.Windows.Input.MouseButtonEventArgs e)
        {
            pinTreeViewItem.IsSelected = true;
            pinTreeViewItem.BringIntoView();

            e.Handled = true;

            // A pin under a step item reports both names. A root-level pin, whose Parent is the
            // tree view, reports only its pin name.
            if (pinTreeViewItem.Parent is WireMapStepTreeViewItem)
            {
                return new AppWirePart
                {
                    PinKeyName = pinTreeViewItem.PinItem.KeyName,
                    StepKeyName = ((WireMapStepTreeViewItem)pinTreeViewItem.Parent).FlowMapItem.KeyName
                };
            }
            else
            {
                return new AppWirePart { PinKeyName = pinTreeViewItem.PinItem.KeyName };
            }
        }

        /// <summary>
        /// Null, empty, or any text starting with '{' gives string.Empty, e.g. '{DefaultInputPin}'
        /// becomes an empty key, while 'Step1' is returned unchanged.
        /// </summary>
        private static string GetWireString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            if (value.StartsWith("{", StringComparison.OrdinalIgnoreCase))
                return string.Empty;

            return value;
        }
    }
}
