/*
 * Pushes saved settings into the ribbon and panels and then announces each control to subscribers.
 * Configure reads every font, caption and visibility setting from AppDesignerConfig and fills the
 * matching gallery or check box. Font values are also applied directly to the flow chart scroll
 * viewer or to the flow map and step map trees. After each setting it raises two events in fixed
 * order, the control first and then the config key it was loaded from, so a subscriber can pair
 * them. Buttons and text boxes with no stored setting are announced through their control event
 * alone.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Core.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Senders
{
    public class SendUIControls : IConfigure
    {
        /// <summary>
        /// Every event is raised without a null check, so each one needs a handler before Configure
        /// is called, or a NullReferenceException stops the remaining setup.
        /// </summary>
        public void Configure(Object arg)
        {
            FontFamily FontFamily;
            // Sizes offered in all three font size galleries, 4 to 15 in steps of 0.5. A stored
            // size outside this list, such as 11.25, has no entry to select but is still applied
            // to the view.
            Double[] FontSizes = new Double[] { 4.0, 4.5, 5.0, 5.5, 6.0, 6.5, 7.0, 7.5, 8.0, 8.5, 9.0, 9.5, 10.0, 10.5, 11.0, 11.5, 12.0, 12.5, 13.0, 13.5, 14.0, 14.5, 15.0 };
            Double FontSize;
            // Choices shared by both pin caption galleries. The stored caption string is selected
            // among these by value.
            String[] Captions = new String[] { "Nothing", "Named Only", "All" };

            #region Flowchart
            FontFamily = AppDesignerConfig.Instance.GetValueAsFontFamily("FlowChartFontFamily");
            // SystemFontFamilies lists the fonts installed on the machine, and the stored family
            // is then selected from it.
            MainWindow.Instance.FlowChartFontFamilyComboBoxItems.ItemsSource = Fonts.SystemFontFamilies;
            MainWindow.Instance.FlowChartFontFamilyComboBox.SelectedItem = FontFamily;
            // The font is applied to the scroll viewer as well as selected, so the chart uses it
            // without waiting for a gallery change.
            MainWindow.Instance.FlowChartScrollViewer.FontFamily = FontFamily;
            // Control first, then its config key, and subscribers receive each pair in this order.
            FlowChartFontFamilyControl.Invoke(MainWindow.Instance.FlowChartFontFamilyComboBox);
            FlowChartFontFamilyParameterName.Invoke("FlowChartFontFamily");
            MainWindow.Instance.FlowChartFontSizeComboBoxItems.ItemsSource = FontSizes;
            // Read as a double so it can match a FontSizes entry and be assigned to the view's
            // FontSize.
            FontSize = AppDesignerConfig.Instance.GetValueAsDouble("FlowChartFontSize");
            MainWindow.Instance.FlowChartFontSizeComboBox.SelectedItem = FontSize;
            MainWindow.Instance.FlowChartScrollViewer.FontSize = FontSize;
            FlowChartFontSizeControl.Invoke(MainWindow.Instance.FlowChartFontSizeComboBox);
            FlowChartFontSizeParameterName.Invoke("FlowChartFontSize");
            // The flow pin and step pin galleries share one Captions array as their source.
            MainWindow.Instance.FlowChartShowFlowPinCaptionsComboBoxItems.ItemsSource = Captions;
            // This is the same key RenderFlowChartFlowPinItems reads when drawing pins, so the
            // gallery shows the caption mode the chart uses.
            MainWindow.Instance.FlowChartShowFlowPinCaptionsComboBox.SelectedItem = AppDesignerConfig.Instance.GetValueAsString("FlowChartFlowPinCaptions");
            FlowChartFlowPinCaptionsControl.Invoke(MainWindow.Instance.FlowChartShowFlowPinCaptionsComboBox);
            FlowChartFlowPinCaptionsParameterName.Invoke("FlowChartFlowPinCaptions");
            // Check boxes are set from boolean settings, and the same key string goes out through
            // the ParameterName event.
            MainWindow.Instance.FlowChartGridLinesCheckBox.IsChecked = AppDesignerConfig.Instance.GetValueAsBoolean("FlowChartGridLines");
            FlowChartGridLinesControl.Invoke(MainWindow.Instance.FlowChartGridLinesCheckBox);
            FlowChartGridLinesParameterName.Invoke("FlowChartGridLines");
            MainWindow.Instance.FlowChartShowStepPinCaptionsComboBoxItems.ItemsSource = Captions;
            String FlowChartStepPinCaptions = AppDesignerConfig.Instance.GetValueAsString("FlowChartStepPinCaptions");
            // Key also read by RenderFlowChartStepItems when it builds step items.
            MainWindow.Instance.FlowChartShowStepPinCaptionsComboBox.SelectedItem = FlowChartStepPinCaptions;
            FlowChartStepPinCaptionsControl.Invoke(MainWindow.Instance.FlowChartShowStepPinCaptionsComboBox);
            FlowChartStepPinCaptionsParameterName.Invoke("FlowChartStepPinCaptions");
            MainWindow.Instance.FlowChartWireCaptionsCheckBox.IsChecked = AppDesignerConfig.Instance.GetValueAsBoolean("FlowChartWireCaptions");
            FlowChartWireCaptionsControl.Invoke(MainWindow.Instance.FlowChartWireCaptionsCheckBox);
            FlowChartWireCaptionsParameterName.Invoke("FlowChartWireCaptions");
            #endregion

            #region Flowmap
            // Same pattern as the flow chart section, applied to the flow map tree view.
            FontFamily = AppDesignerConfig.Instance.GetValueAsFontFamily("FlowMapFontFamily");
            MainWindow.Instance.FlowMapFontFamilyComboBoxItems.ItemsSource = Fonts.SystemFontFamilies;
            MainWindow.Instance.FlowMapFontFamilyComboBox.SelectedItem = FontFamily;
            MainWindow.Instance.FlowMapTreeView.FontFamily = FontFamily;
            FlowMapFontFamilyControl.Invoke(MainWindow.Instance.FlowMapFontFamilyComboBox);
            FlowMapFontFamilyParameterName.Invoke("FlowMapFontFamily");
            MainWindow.Instance.FlowMapFontSizeComboBoxItems.ItemsSource = FontSizes;
            FontSize = AppDesignerConfig.Instance.GetValueAsDouble("FlowMapFontSize");
            MainWindow.Instance.FlowMapFontSizeComboBox.SelectedItem = FontSize;
            MainWindow.Instance.FlowMapTreeView.FontSize = FontSize;
            FlowMapFontSizeControl.Invoke(MainWindow.Instance.FlowMapFontSizeComboBox);
            FlowMapFontSizeParameterName.Invoke("FlowMapFontSize");
            // FlowMapPins and FlowMapSingleSteps are the flags RenderFlowMapItems reads when it
            // rebuilds the tree.
            MainWindow.Instance.FlowMapShowPinsCheckBox.IsChecked = AppDesignerConfig.Instance.GetValueAsBoolean("FlowMapPins");
            FlowMapPinsControl.Invoke(MainWindow.Instance.FlowMapShowPinsCheckBox);
            FlowMapPinsParameterName.Invoke("FlowMapPins");
            MainWindow.Instance.FlowMapShowSingleStepsCheckBox.IsChecked = AppDesignerConfig.Instance.GetValueAsBoolean("FlowMapSingleSteps");
            FlowMapSingleStepsControl.Invoke(MainWindow.Instance.FlowMapShowSingleStepsCheckBox);
            FlowMapSingleStepsParameterName.Invoke("FlowMapSingleSteps");
            #endregion

            #region Stepmap
            // Same pattern for the step map tree. Its single-steps check box is set later, in the
            // Others region, after the file buttons.
            FontFamily = AppDesignerConfig.Instance.GetValueAsFontFamily("StepMapFontFamily");
            MainWindow.Instance.StepMapFontFamilyComboBoxItems.ItemsSource = Fonts.SystemFontFamilies;
            MainWindow.Instance.StepMapFontFamilyComboBox.SelectedItem = FontFamily;
            MainWindow.Instance.StepMapTreeView.FontFamily = FontFamily;
            StepMapFontFamilyControl.Invoke(MainWindow.Instance.StepMapFontFamilyComboBox);
            StepMapFontFamilyParameterName.Invoke("StepMapFontFamily");
            MainWindow.Instance.StepMapFontSizeComboBoxItems.ItemsSource = FontSizes;
            FontSize = AppDesignerConfig.Instance.GetValueAsDouble("StepMapFontSize");
            MainWindow.Instance.StepMapFontSizeComboBox.SelectedItem = FontSize;
            MainWindow.Instance.StepMapTreeView.FontSize = FontSize;
            StepMapFontSizeControl.Invoke(MainWindow.Instance.StepMapFontSizeComboBox);
            StepMapFontSizeParameterName.Invoke("StepMapFontSize");
            // These check boxes set flags that RenderStepMapItems reads in In to choose which
            // items are shown and whether pins appear.
            MainWindow.Instance.StepMapShowPinsCheckBox.IsChecked = AppDesignerConfig.Instance.GetValueAsBoolean("StepMapPins");
            StepMapPinsControl.Invoke(MainWindow.Instance.StepMapShowPinsCheckBox);
            StepMapPinsParameterName.Invoke("StepMapPins");
            MainWindow.Instance.StepMapShowFlowStepsCheckBox.IsChecked = AppDesignerConfig.Instance.GetValueAsBoolean("StepMapFlowSteps");
            StepMapFlowStepsControl.Invoke(MainWindow.Instance.StepMapShowFlowStepsCheckBox);
            StepMapFlowStepsParameterName.Invoke("StepMapFlowSteps");
            MainWindow.Instance.StepMapShowRootFlowsCheckBox.IsChecked = AppDesignerConfig.Instance.GetValueAsBoolean("StepMapRootFlows");
            StepMapRootFlowsControl.Invoke(MainWindow.Instance.StepMapShowRootFlowsCheckBox);
            StepMapRootFlowsParameterName.Invoke("StepMapRootFlows");
            #endregion

            #region FileIO
            // File and edit buttons carry no stored setting, so only their control events are
            // raised.
            NewFileControl.Invoke(MainWindow.Instance.NewFileButton);
            OpenFileControl.Invoke(MainWindow.Instance.OpenFileButton);
            SaveFileAsControl.Invoke(MainWindow.Instance.SaveFileAsButton);
            SaveFileMenuControl.Invoke(MainWindow.Instance.SaveFileMenuButton);
            SaveFileButtonControl.Invoke(MainWindow.Instance.SaveFileQuickButton);
            UndoButtonControl.Invoke(MainWindow.Instance.TextUndoButton);
            RedoButtonControl.Invoke(MainWindow.Instance.TextRedoButton);
            #endregion

            #region Others
            // Last step map setting. It is raised after the file buttons, so its handlers run
            // after theirs.
            MainWindow.Instance.StepMapShowSingleStepsCheckBox.IsChecked = AppDesignerConfig.Instance.GetValueAsBoolean("StepMapSingleSteps");
            StepMapSingleStepsControl.Invoke(MainWindow.Instance.StepMapShowSingleStepsCheckBox);
            StepMapSingleStepsParameterName.Invoke("StepMapSingleSteps");
            // Command buttons and the folder and namespace fields are again announced by control
            // only.
            GenerateCSharpControl.Invoke(MainWindow.Instance.GenerateSourcecodeButton);
            AddNewFlowRemarkControl.Invoke(MainWindow.Instance.AddNewFlowRemarkButton);
            AddNewRootFlowControl.Invoke(MainWindow.Instance.AddNewRootFlowButton);
            AddNewFlowStepControl.Invoke(MainWindow.Instance.AddNewFlowStepButton);
            AddNewCodeStepControl.Invoke(MainWindow.Instance.AddNewCodeStepButton);
            AddNewWireControl.Invoke(MainWindow.Instance.AddNewWireButton);
            RemoveButtonControl.Invoke(MainWindow.Instance.RemoveButton);
            // Folder and namespace fields are handed to subscribers without any value being loaded
            // here.
            BinFolderTextBoxControl.Invoke(MainWindow.Instance.BinFolderTextBox);
            BinFolderBrowseControl.Invoke(MainWindow.Instance.BinFolderBrowseButton);
            BinIncludeSubFolderCheckBoxControl.Invoke(MainWindow.Instance.BinIncludeSubFolderCheckBox);
            CodeFolderTextBoxControl.Invoke(MainWindow.Instance.CodeFolderTextBox);
            CodeFolderBrowseControl.Invoke(MainWindow.Instance.CodeFolderBrowseButton);
            NamespaceTextBoxControl.Invoke(MainWindow.Instance.NamespaceTextBox);
            #endregion
        }

        #region Flowchart
        /// <summary>
        /// Flow chart events. Each Control event carries a gallery or check box, and the matching
        /// ParameterName event carries the config key string it was loaded from.
        /// </summary>
        public event Action<RibbonGallery> FlowChartFontFamilyControl;
        public event Action<String> FlowChartFontFamilyParameterName;
        public event Action<RibbonGallery> FlowChartFontSizeControl;
        public event Action<String> FlowChartFontSizeParameterName;
        public event Action<RibbonGallery> FlowChartFlowPinCaptionsControl;
        public event Action<String> FlowChartFlowPinCaptionsParameterName;
        public event Action<RibbonCheckBox> FlowChartGridLinesControl;
        public event Action<String> FlowChartGridLinesParameterName;
        public event Action<RibbonGallery> FlowChartStepPinCaptionsControl;
        public event Action<String> FlowChartStepPinCaptionsParameterName;
        public event Action<RibbonCheckBox> FlowChartWireCaptionsControl;
        public event Action<String> FlowChartWireCaptionsParameterName;
        #endregion

        #region Flowmap
        /// <summary>
        /// Flow map events, paired the same way.
        /// </summary>
        public event Action<RibbonGallery> FlowMapFontFamilyControl;
        public event Action<String> FlowMapFontFamilyParameterName;
        public event Action<RibbonGallery> FlowMapFontSizeControl;
        public event Action<String> FlowMapFontSizeParameterName;
        public event Action<RibbonCheckBox> FlowMapPinsControl;
        public event Action<String> FlowMapPinsParameterName;
        public event Action<RibbonCheckBox> FlowMapSingleStepsControl;
        public event Action<String> FlowMapSingleStepsParameterName;
        #endregion

        #region Stepmap
        /// <summary>
        /// Step map events, paired the same way. The single-steps pair is raised last of this
        /// group.
        /// </summary>
        public event Action<RibbonGallery> StepMapFontFamilyControl;
        public event Action<String> StepMapFontFamilyParameterName;
        public event Action<RibbonGallery> StepMapFontSizeControl;
        public event Action<String> StepMapFontSizeParameterName;
        public event Action<RibbonCheckBox> StepMapPinsControl;
        public event Action<String> StepMapPinsParameterName;
        public event Action<RibbonCheckBox> StepMapFlowStepsControl;
        public event Action<String> StepMapFlowStepsParameterName;
        public event Action<RibbonCheckBox> StepMapRootFlowsControl;
        public event Action<String> StepMapRootFlowsParameterName;
        public event Action<RibbonCheckBox> StepMapSingleStepsControl;
        public event Action<String> StepMapSingleStepsParameterName;
        #endregion

        #region Others
        /// <summary>
        /// Control-only events for the command buttons and for the bin folder, code folder and
        /// namespace fields.
        /// </summary>
        public event Action<RibbonButton> GenerateCSharpControl;
        public event Action<RibbonButton> AddNewFlowRemarkControl;
        public event Action<RibbonButton> AddNewRootFlowControl;
        public event Action<RibbonButton> AddNewFlowStepControl;
        public event Action<RibbonButton> AddNewCodeStepControl;
        public event Action<RibbonButton> AddNewWireControl;
        public event Action<RibbonButton> RemoveButtonControl;
        public event Action<TextBox> BinFolderTextBoxControl;
        public event Action<Button> BinFolderBrowseControl;
        public event Action<CheckBox> BinIncludeSubFolderCheckBoxControl;
        public event Action<TextBox> CodeFolderTextBoxControl;
        public event Action<Button> CodeFolderBrowseControl;
        public event Action<TextBox> NamespaceTextBoxControl;
        #endregion

        #region FileIO
        /// <summary>
        /// Control-only events for the file menu items and for the save, undo and redo quick
        /// buttons.
        /// </summary>
        public event Action<RibbonApplicationMenuItem> NewFileControl;
        public event Action<RibbonApplicationMenuItem> OpenFileControl;
        public event Action<RibbonApplicationMenuItem> SaveFileAsControl;
        public event Action<RibbonApplicationMenuItem> SaveFileMenuControl;
        /// <summary>
        /// The quick-access save button is raised separately from the save menu item, so each can
        /// get its own handler.
        /// </summary>
        public event Action<RibbonButton> SaveFileButtonControl;
        public event Action<RibbonButton> UndoButtonControl;
        public event Action<RibbonButton> RedoButtonControl;
        #endregion
    }
}
