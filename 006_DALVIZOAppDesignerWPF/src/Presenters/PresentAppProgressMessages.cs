/*
 * Shows code generation progress messages in a list view, filtered by three level check boxes.
 * Configure must run first: it creates the collection bound as the list source, and makes each
 * check box click reapply the filter. In either resets the list (null input) or appends a batch,
 * then scrolls to the last visible item.
 */
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using DALVIZO.AppDesigner.Core.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentAppProgressMessages : IConfigure
    {
        #region Methods

        public void In(List<AppProgressMessage> messages)
        {
            // A null list is the reset signal. It empties the messages, ticks all three boxes,
            // removes the filter so every message shows, and brings the tab to the front.
            if (messages == null)
            {
                _Messages.Clear();

                MainWindow.Instance.CodeGenerationShowErrorsCheckBox.IsChecked = true;
                MainWindow.Instance.CodeGenerationShowInfosCheckBox.IsChecked = true;
                MainWindow.Instance.CodeGenerationShowWaringsCheckBox.IsChecked = true;

                MainWindow.Instance.CodeGenerationListView.Items.Filter = null;
                MainWindow.Instance.CodeGenerationTabItem.IsSelected = true;
            }
            else
            {
                MainWindow.Instance.CodeGenerationListView.BeginInit();
                foreach (AppProgressMessage tMessage in messages)
                    _Messages.Add(tMessage);

                // Reassigning the filter makes the view test every item against the current check
                // boxes, including items added earlier.
                MainWindow.Instance.CodeGenerationListView.Items.Filter = Contains;
                MainWindow.Instance.CodeGenerationListView.EndInit();
            }

            RefreshCodeGenerationListView();
        }

        public void Configure(object arg)
        {
            _Messages = new ObservableCollection<AppProgressMessage>();

            MainWindow.Instance.CodeGenerationListView.ItemsSource = _Messages;
            MainWindow.Instance.CodeGenerationShowErrorsCheckBox.Click += (sender, e) =>
            {
                MainWindow.Instance.CodeGenerationListView.Items.Filter = Contains;
            };
            MainWindow.Instance.CodeGenerationShowInfosCheckBox.Click += (sender, e) =>
            {
                MainWindow.Instance.CodeGenerationListView.Items.Filter = Contains;
            };
            MainWindow.Instance.CodeGenerationShowWaringsCheckBox.Click += (sender, e) =>
            {
                MainWindow.Instance.CodeGenerationListView.Items.Filter = Contains;
            };
        }

        private static void RefreshCodeGenerationListView()
        {
            MainWindow.Instance.CodeGenerationListView.Dispatcher.Invoke(DispatcherPriority.Render, new Action(
                () =>
                {
                    // Items is the filtered view, so the scroll target is the last message that
                    // passes the filter; if none passes, nothing scrolls.
                    if (MainWindow.Instance.CodeGenerationListView.Items.Count > 0)
                    {
                        var tLastItem = MainWindow.Instance.CodeGenerationListView.Items[MainWindow.Instance.CodeGenerationListView.Items.Count - 1];
                        MainWindow.Instance.CodeGenerationListView.ScrollIntoView(tLastItem);
                    }
                }
                ));
            // Each call to In blocks its calling thread for 100 ms after the scroll.
            Thread.Sleep(100);
        }

        private bool Contains(object listViewItem)
        {
            // The cast requires AppProgressMessage items. Debug messages follow the Infos box, and
            // Warning and Error follow their own boxes; any other level is hidden. Example: a
            // Warning returns true at the second test when the warnings box is ticked.
            AppProgressMessage tAppProgressMessage = (AppProgressMessage)listViewItem;

            if (tAppProgressMessage.MessageLevel == AppMessages.Debug && (bool)MainWindow.Instance.CodeGenerationShowInfosCheckBox.IsChecked) return true;
            if (tAppProgressMessage.MessageLevel == AppMessages.Warning && (bool)MainWindow.Instance.CodeGenerationShowWaringsCheckBox.IsChecked) return true;
            if (tAppProgressMessage.MessageLevel == AppMessages.Error && (bool)MainWindow.Instance.CodeGenerationShowErrorsCheckBox.IsChecked) return true;

            return false;
        }
        #endregion Methods

        private ObservableCollection<AppProgressMessage> _Messages;
    }
}
