/*
 * Builds a wire map node for one AppFlowMapItem, captioned with its KeyName. Its children are the
 * parent step's pins: output pins in SourcePins mode and input pins in TargetPins mode. Pin nodes
 * are created on first expansion and sorted by KeyName. Each pin's double click is forwarded
 * through PinItemDoubleClicked, together with the pin node and the mouse arguments.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{

#region *** Business-Logic ***

    internal class WireMapStepTreeViewItem : StepTreeViewItemBase
    {

    #region *** Variables and Properties ***

        public AppFlowMapItem FlowMapItem { get;private set; }

    #endregion


    #region *** Construction and Destruction ***

        private object _DummyNode = null;
        private PinModes _PinMode;
        public WireMapStepTreeViewItem(AppFlowMapItem flowMapItem, PinModes pinMode) : base(flowMapItem)
        {
            // Übernehmen
            FlowMapItem = flowMapItem;
            _PinMode = pinMode;

            // Titel
            CaptionTextBlock.Text = flowMapItem.KeyName;

            //Child-Nodes
            if (_PinMode == PinModes.SourcePins && flowMapItem.ParentStepMapItem.OutputPins.Count != 0) Items.Add(_DummyNode);
            else if (_PinMode == PinModes.TargetPins && flowMapItem.ParentStepMapItem.InputPins.Count != 0) Items.Add(_DummyNode);
            // The null placeholder is added only when the chosen pin collection is not empty, so a
            // step without such pins, or any other pin mode, shows no expander. Because Expanded
            // also bubbles up from child nodes, the check below replaces the placeholder only
            // once.
            Expanded += (sender, e) =>
            {
                if ((Items.Count == 1) && (Items[0] == _DummyNode))
                {
                    BeginInit();
                    Items.Clear();
                    WireMapPinTreeViewItem item;
                    if (_PinMode == PinModes.SourcePins)
                    {
                        foreach (var pin in FlowMapItem.ParentStepMapItem.OutputPins.Values.OrderBy(o => o.KeyName).ToList())
                        {
                            item = new WireMapPinTreeViewItem(pin);
                            // The handler is attached to the pin node itself, so the sender is
                            // always that WireMapPinTreeViewItem and the cast holds.
                            item.PreviewMouseDoubleClick += (treeViewItem, mouseEventArgs) => PinItemDoubleClicked.Invoke((WireMapPinTreeViewItem)treeViewItem, (MouseButtonEventArgs)mouseEventArgs);
                            Items.Add(item);
                        }
                    }
                    else if (_PinMode == PinModes.TargetPins)
                    {
                        foreach (var pin in FlowMapItem.ParentStepMapItem.InputPins.Values.OrderBy(o => o.KeyName).ToList())
                        {
                            item = new WireMapPinTreeViewItem(pin);
                            item.PreviewMouseDoubleClick += (treeViewItem, mouseEventArgs) => PinItemDoubleClicked.Invoke((WireMapPinTreeViewItem)treeViewItem, (MouseButtonEventArgs)mouseEventArgs);
                            Items.Add(item);
                        }
                    }
                    EndInit();
                }
            };

        }

    #endregion

    #region *** Events ***

        public event Action<WireMapPinTreeViewItem, MouseButtonEventArgs> PinItemDoubleClicked;

    #endregion
    }

#endregion

}
