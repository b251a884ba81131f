/*
 * Opens a modal edit dialog for a map item and fills it from the item. On confirmation it writes
 * the edited values back into the same item instance and raises DefaultOutputPin with it. The
 * input method picks one of three editors, and each hides the EditStepWindow controls that do not
 * apply before showing the dialog centred over MainWindow.Instance. Cancelling leaves the item
 * untouched and raises nothing. Code-step pattern settings are stored as a Pattern value plus a
 * parameter string, which the code-step editor reads through StringEx and writes back as key=value
 * pairs joined by ", ".
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DALVIZO.AppDesigner.Contracts.Common;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.EditWindows;

namespace DALVIZO.AppDesigner.WPF.Editors
{
    public class EditMapItemBase
    {
        public event Action<AppMapItemBase> DefaultOutputPin;

        /// <summary>
        /// Root flow is tested first, so an item flagged both as root flow and as flow step gets
        /// the root editor. Anything that is neither is treated as a code step.
        /// </summary>
        public void DefaultInputPin(AppMapItemBase mapItem)
        {
            if (mapItem.IsRootFlow)
                EditRootFlow(mapItem);
            else
                if (mapItem.IsFlowStep)
                    EditFlowStep(mapItem);
                else
                    EditCodeStep(mapItem);
        }

        /// <summary>
        /// For the root flow only the type name is editable; every other field is collapsed, and on
        /// OK only TypeName is written back.
        /// </summary>
        private void EditRootFlow(AppMapItemBase mapItem)
        {
            EditStepWindow stepWindow = new EditStepWindow();
            stepWindow.Title = "Edit properties of root flow";
            stepWindow.textBoxTypeName.Text = mapItem.TypeName;
            stepWindow.textblockCustomName.Visibility = Visibility.Collapsed;
            stepWindow.textBoxCustomName.Visibility = Visibility.Collapsed;
            stepWindow.textblockGlobalDefined.Visibility = Visibility.Collapsed;
            stepWindow.checkBoxGlobalDefined.Visibility = Visibility.Collapsed;
            stepWindow.textblockPreparedInstance.Visibility = Visibility.Collapsed;
            stepWindow.checkBoxPreparedInstance.Visibility = Visibility.Collapsed;
            stepWindow.textblockSingleInstance.Visibility = Visibility.Collapsed;
            stepWindow.checkBoxSingleInstance.Visibility = Visibility.Collapsed;
            stepWindow.textblockPattern.Visibility = Visibility.Collapsed;
            stepWindow.tabControlPattern.Visibility = Visibility.Collapsed;

            // Owner must be set before ShowDialog so that CenterOwner has a window to centre on
            // and the dialog stays above the main window.
            stepWindow.Owner = MainWindow.Instance;
            stepWindow.WindowStartupLocation =  WindowStartupLocation.CenterOwner;
            // ShowDialog returns a nullable bool. Only an explicit true applies the changes; false
            // or null discards them.
            if (stepWindow.ShowDialog() == true)
            {
                mapItem.TypeName = stepWindow.textBoxTypeName.Text;
                DefaultOutputPin(mapItem);
            }
        }

        /// <summary>
        /// Step map items can edit only their type name, while other flow items can also edit the
        /// custom name. The flag and pattern controls stay hidden for both.
        /// </summary>
        private void EditFlowStep(AppMapItemBase mapItem)
        {
            EditStepWindow stepWindow = new EditStepWindow();
            stepWindow.Title = "Edit properties of all flow step";
            stepWindow.textBoxTypeName.Text = mapItem.TypeName;
            if (mapItem is AppStepMapItem)
            {
                stepWindow.textblockCustomName.Visibility = Visibility.Collapsed;
                stepWindow.textBoxCustomName.Visibility = Visibility.Collapsed;
            }
            else
            {
                stepWindow.textBoxCustomName.Text = mapItem.CustomName;
            }

            stepWindow.textblockGlobalDefined.Visibility = Visibility.Collapsed;
            stepWindow.checkBoxGlobalDefined.Visibility = Visibility.Collapsed;
            stepWindow.textblockPreparedInstance.Visibility = Visibility.Collapsed;
            stepWindow.checkBoxPreparedInstance.Visibility = Visibility.Collapsed;
            stepWindow.textblockSingleInstance.Visibility = Visibility.Collapsed;
            stepWindow.checkBoxSingleInstance.Visibility = Visibility.Collapsed;
            stepWindow.textblockPattern.Visibility = Visibility.Collapsed;
            stepWindow.tabControlPattern.Visibility = Visibility.Collapsed;

            stepWindow.Owner = MainWindow.Instance;
            stepWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (stepWindow.ShowDialog() == true)
            {
                mapItem.TypeName = stepWindow.textBoxTypeName.Text;
                // The custom name is written back only for AppFlowMapItem, matching the field
                // shown above for items that are not step maps.
                if (mapItem is AppFlowMapItem)
                    mapItem.CustomName = stepWindow.textBoxCustomName.Text;
                DefaultOutputPin(mapItem);
            }
        }

        /// <summary>
        /// Code steps expose every field: type and custom name, the three flags, and a pattern
        /// chosen by tab.
        /// </summary>
        private void EditCodeStep(AppMapItemBase mapItem)
        {

            EditStepWindow stepWindow = new EditStepWindow();
            stepWindow.Title = "Edit properties of code step";
            stepWindow.textBoxTypeName.Text = mapItem.TypeName;
            stepWindow.textBoxCustomName.Text = mapItem.CustomName;
            stepWindow.checkBoxGlobalDefined.IsChecked = mapItem.IsGlobalDefined;
            stepWindow.checkBoxPreparedInstance.IsChecked = mapItem.IsPreparedInstance;
            stepWindow.checkBoxSingleInstance.IsChecked = mapItem.IsSingleInstance;

            // Selects the tab for the stored pattern and restores its parameters. A missing key
            // leaves a text box at its initial content and puts a combo box on its first entry. A
            // stored value with no matching combo entry leaves that combo box's selection as it
            // was.
            switch (mapItem.Pattern)
            {
                case Patterns.ConvertToTrigger:
                    stepWindow.tabItemConvertToTrigger.IsSelected = true;
                    break;
                case Patterns.NoPattern:
                    stepWindow.tabItemNoPattern.IsSelected = true;
                    break;
                case Patterns.Switch:
                    stepWindow.tabItemSwitch.IsSelected = true;
                    var switchParameter = StringEx.GetKeyValuePairsFromString(mapItem.PatternParameters);
                    if (switchParameter.ContainsKey("Key"))
                    {
                        stepWindow.TextBoxSwitchKey.Text = switchParameter["Key"];
                    }
                    if (switchParameter.ContainsKey("Values"))
                    {
                        stepWindow.TextBoxSwitchValues.Text = switchParameter["Values"];
                    }
                    break;
                case Patterns.Synchronizer:
                    stepWindow.tabItemSynchronizer.IsSelected = true;
                    break;
                case Patterns.TaskAsynchronizer:
                    stepWindow.tabItemTaskAsynchronizer.IsSelected = true;
                    var taskAsynchronizerParameter = StringEx.GetKeyValuePairsFromString(mapItem.PatternParameters);
                    if (taskAsynchronizerParameter.ContainsKey("TaskLockOptions"))
                    {
                        var lockOptions = taskAsynchronizerParameter["TaskLockOptions"];
                        SelectComboBoxItemByText(stepWindow.comboBoxTaskAsynchronizerLockOptions, lockOptions);
                    }
                    else
                        stepWindow.comboBoxTaskAsynchronizerLockOptions.SelectedIndex = 0;

                    break;
                case Patterns.Terminator:
                    stepWindow.tabItemTerminator.IsSelected = true;
                    break;
                case Patterns.ThreadAsynchronizer:
                    stepWindow.tabItemThreadAsynchronizer.IsSelected = true;
                    var threadAsynchronizerParameter = StringEx.GetKeyValuePairsFromString(mapItem.PatternParameters);
                    if (threadAsynchronizerParameter.ContainsKey("ThreadOptions"))
                    {
                        var threadOptions = threadAsynchronizerParameter["ThreadOptions"];
                        SelectComboBoxItemByText(stepWindow.comboBoxThreadAsynchronizerThreadOptions, threadOptions);
                    }
                    else
                        stepWindow.comboBoxThreadAsynchronizerThreadOptions.SelectedIndex = 0;
                    if (threadAsynchronizerParameter.ContainsKey("ThreadLockOptions"))
                    {
                        var lockOptions = threadAsynchronizerParameter["ThreadLockOptions"];
                        SelectComboBoxItemByText(stepWindow.comboBoxThreadAsynchronizerLockOptions, lockOptions);
                    }
                    else
                        stepWindow.comboBoxThreadAsynchronizerLockOptions.SelectedIndex = 0;
                    break;
                default:
                    break;
            }

            stepWindow.Owner = MainWindow.Instance;
            stepWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (stepWindow.ShowDialog() == true)
            {
                mapItem.TypeName = stepWindow.textBoxTypeName.Text;
                mapItem.CustomName = stepWindow.textBoxCustomName.Text;
                mapItem.IsGlobalDefined = stepWindow.checkBoxGlobalDefined.IsChecked.Value;
                mapItem.IsPreparedInstance = stepWindow.checkBoxPreparedInstance.IsChecked.Value;
                mapItem.IsSingleInstance = stepWindow.checkBoxSingleInstance.IsChecked.Value;

                // Tabs are tested in a fixed order, and the first selected one sets Pattern; if
                // none is selected, Pattern keeps its old value. NoPattern, ConvertToTrigger,
                // Synchronizer and Terminator leave PatternParameters unchanged.
                if (stepWindow.tabItemNoPattern.IsSelected)
                {
                    mapItem.Pattern = Patterns.NoPattern;
                }
                else
                    if (stepWindow.tabItemConvertToTrigger.IsSelected)
                    {
                        mapItem.Pattern = Patterns.ConvertToTrigger;
                    }
                    else
                        if (stepWindow.tabItemSwitch.IsSelected)
                        {
                            mapItem.Pattern = Patterns.Switch;
                            // For key "Mode" and values "A;B" this stores "Key=Mode, Values=A;B",
                            // the pairs the Switch case above reads back.
                            mapItem.PatternParameters = "Key=" + stepWindow.TextBoxSwitchKey.Text + ", Values=" + stepWindow.TextBoxSwitchValues.Text;
                        }
                        else
                            if (stepWindow.tabItemSynchronizer.IsSelected)
                            {
                                mapItem.Pattern = Patterns.Synchronizer;
                            }
                            else
                                if (stepWindow.tabItemTaskAsynchronizer.IsSelected)
                                {
                                    mapItem.Pattern = Patterns.TaskAsynchronizer;
                                    // The combo entries are ComboBoxItem elements, so the stored
                                    // value is the selected entry's text, e.g.
                                    // "TaskLockOptions=Wait".
                                    mapItem.PatternParameters = "TaskLockOptions=" + ((ComboBoxItem)stepWindow.comboBoxTaskAsynchronizerLockOptions.SelectedItem).Content.ToString();
                                }
                                else
                                    if (stepWindow.tabItemTerminator.IsSelected)
                                    {
                                        mapItem.Pattern = Patterns.Terminator;
                                    }
                                    else
                                        if (stepWindow.tabItemThreadAsynchronizer.IsSelected)
                                        {
                                            mapItem.Pattern = Patterns.ThreadAsynchronizer;
                                            // Builds two pairs from the selected combo entries'
                                            // text, e.g. "ThreadOptions=A, ThreadLockOptions=B".
                                            mapItem.PatternParameters = "ThreadOptions=" + ((ComboBoxItem)stepWindow.comboBoxThreadAsynchronizerThreadOptions.SelectedItem).Content.ToString() + ", " +
                                                                        "ThreadLockOptions=" + ((ComboBoxItem)stepWindow.comboBoxThreadAsynchronizerLockOptions.SelectedItem).Content.ToString();
                                        }
                DefaultOutputPin(mapItem);
            }
        }

        /// <summary>
        /// Compares each ComboBoxItem's content text with the given text using an exact,
        /// case-sensitive match, and selects the first hit. With no match the current selection
        /// stays as it was.
        /// </summary>
        private static void SelectComboBoxItemByText(ComboBox comboBox, string text)
        {
            var result = comboBox.Items.Cast<object>().FirstOrDefault(w => ((ComboBoxItem)w).Content.ToString() == text);
            if (result != null)
                comboBox.SelectedItem = result;
        }
    }
}
