/*
 * Rebuilds the step map tree view and filters it by the text in the step map filter box. In fills
 * the tree with one node per step map item whose kind is enabled in the settings, selects the node
 * matching the cached flow map item and installs Contains as the item filter. Configure wires the
 * filter box's Enter key and the clear button to re-apply that filter. Each path resets _StepCount
 * to zero before assigning the filter, because Contains increments it for every item it lets
 * through and the tab header then shows that count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Core.Interfaces;



namespace DALVIZO.AppDesigner.WPF.Renderers
{
    using Contracts.DataTypes;
    using WPF.TreeViewItems;

    public class RenderStepMapItems : IConfigure
    {
        #region init

        /// <summary>
        /// Static, so the filter box handlers are attached once per process, to whichever instance
        /// is configured first.
        /// </summary>
        private static Boolean _FilterBoxHandled = false;
        private Int32 _StepCount = 0;

        #endregion

        #region methods

        public void Configure(Object arg)
        {
            #region main function

            if (!_FilterBoxHandled)
            {
                MainWindow.Instance.StepMapFilterTextBox.KeyDown += StepMapFilterTextBox_KeyDown;
                MainWindow.Instance.ClearFilterTextBoxButton.Click += ClearFilterTextBoxButton_Click;
                _FilterBoxHandled = true;
            }

            #endregion
        }

        /// <summary>
        /// Filter predicate. A blank filter passes every item. Otherwise the text is upper-cased
        /// invariantly and split on single spaces, and the item passes only if its type name
        /// contains every token, so "flow step" passes MyFlowStep but not FlowRemark. Every item
        /// must be a StepMapStepTreeViewItem or the cast throws.
        /// </summary>
        private Boolean Contains(Object treeViewItem)
        {
            if (String.IsNullOrWhiteSpace(MainWindow.Instance.StepMapFilterTextBox.Text))
            {
                _StepCount++;
                return true;
            }
            else
            {
                String tvi = ((StepMapStepTreeViewItem) treeViewItem).StepMapItem.TypeName.ToUpper(CultureInfo.InvariantCulture);
                String[] filterTokens = MainWindow.Instance.StepMapFilterTextBox.Text.ToUpper(CultureInfo.InvariantCulture).Split(' ');
                Boolean result = true;

                foreach (String token in filterTokens)
                {
                    if (!tvi.Contains(token))
                    {
                        result = false;
                        break;
                    }
                }

                if (result) _StepCount++;
                return result;
            }
        }

        private void ClearFilterTextBoxButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.Instance.StepMapFilterTextBox.Text = String.Empty;

            _StepCount = 0;

            MainWindow.Instance.StepMapTreeView.Items.Filter = Contains;
            MainWindow.Instance.StepMapTabItem.Header = String.Format("STEP MAP ({0})", _StepCount);
        }

        private void StepMapFilterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                _StepCount = 0;

                // The header reads _StepCount right after this assignment, so it relies on the
                // filter running over the items as it is assigned.
                MainWindow.Instance.StepMapTreeView.Items.Filter = Contains;
                MainWindow.Instance.StepMapTabItem.Header = String.Format("STEP MAP ({0})", _StepCount);
            }
        }

        public void In(IList<AppStepMapItem> stepMapItems)
        {
            #region main function

            DateTime dt1 = DateTime.Now;

            TreeView treeView = MainWindow.Instance.StepMapTreeView;
            treeView.BeginInit();
            treeView.Items.Clear();

            StepMapStepTreeViewItem stepMapStepTreeViewItem;
            StepMapStepTreeViewItem selectedStepMapStepTreeViewItem = null;
            Boolean stepMapPins = AppDesignerConfig.Instance.GetValueAsBoolean("StepMapPins");
            Boolean stepMapFlowSteps = AppDesignerConfig.Instance.GetValueAsBoolean("StepMapFlowSteps");
            Boolean stepMapRootFlows = AppDesignerConfig.Instance.GetValueAsBoolean("StepMapRootFlows");
            Boolean stepMapSingleSteps = AppDesignerConfig.Instance.GetValueAsBoolean("StepMapSingleSteps");
            Boolean isSingleStep;

            //order by type name
            List<AppStepMapItem> appStepMapItems = stepMapItems.OrderBy(o => o.TypeName).ToList();

            foreach (AppStepMapItem appStepMapItem in appStepMapItems)
            {
                isSingleStep = false;

                // A root flow is shown when root flows are enabled. Otherwise a flow step is shown
                // when flow steps are enabled, and any other item is shown when single steps are
                // enabled. A root flow with root flows disabled can still appear through the
                // flow-step branch if it is also a flow step.
                if (appStepMapItem.IsRootFlow && stepMapRootFlows)
                    isSingleStep = true;
                else if (appStepMapItem.IsFlowStep && stepMapFlowSteps)
                    isSingleStep = true;
                else
                    isSingleStep |= !appStepMapItem.IsFlowStep && stepMapSingleSteps;

                if (isSingleStep)
                {
                    // Nothing here adds the node to treeView.Items; the tree is passed to the
                    // constructor instead. The match pairs type name with IsGlobalDefined, and
                    // since the variable is overwritten, the last match in sorted order wins.
                    stepMapStepTreeViewItem = new StepMapStepTreeViewItem(treeView, appStepMapItem, stepMapPins);
                    if (Cache<AppFlowMapItem>.Value != null &&
                        appStepMapItem.TypeName == Cache<AppFlowMapItem>.Value.TypeName &&
                        appStepMapItem.IsGlobalDefined == Cache<AppFlowMapItem>.Value.IsGlobalDefined)
                    {
                        selectedStepMapStepTreeViewItem = stepMapStepTreeViewItem;
                    }
                }
            }

            if (selectedStepMapStepTreeViewItem != null)
            {
                selectedStepMapStepTreeViewItem.IsExpanded = true;
                selectedStepMapStepTreeViewItem.IsSelected = true;
                selectedStepMapStepTreeViewItem.BringIntoView();
            }

            treeView.EndInit();

            _StepCount = 0;

            treeView.Items.Filter = Contains;
            MainWindow.Instance.StepMapTabItem.Header = String.Format("STEP MAP ({0})", _StepCount);

            Debug.WriteLine("RenderStepMapItems Duration = {0:g}", DateTime.Now - dt1);

            this.Out(stepMapItems);

            #endregion
        }

        #endregion

        #region events

        public event Action<IList<AppStepMapItem>> Out;

        #endregion
    }
}
