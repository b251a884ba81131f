/*
 * Keeps one process-wide instance that turns clicks on flow-path buttons into DefaultOutputPin,
 * carrying the AppFlowMapItem stored in the clicked button's Tag. ClickEvent is a plain handler
 * that callers attach to each button themselves.
 */
using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleFlowPathButtonClickEvent
    {
        public static HandleFlowPathButtonClickEvent Instance { get; private set; } = null;

        public HandleFlowPathButtonClickEvent()
        {
            // Building a second instance throws, so Instance keeps referring to the first one
            // built.
            if (Instance != null)
                throw new ArgumentNullException(string.Format("HandleFlowPathButtonClickEvent: Instance can't be created twice!"));

            Instance = this;
        }

        public event Action<AppFlowMapItem> DefaultOutputPin;


        public void ClickEvent(object sender, RoutedEventArgs e)
        {
            // The sender must be a Button whose Tag holds an AppFlowMapItem; otherwise a cast
            // throws.
            System.Windows.Controls.Button button = (System.Windows.Controls.Button)sender;
            AppFlowMapItem item = (AppFlowMapItem)button.Tag;
            DefaultOutputPin.Invoke(item);

        }
    }
}
