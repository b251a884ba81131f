/*
 * Wires the chain that adds a new flow remark item when the ribbon button sent by SendUIControls
 * is clicked. The click prepares a new item and opens it in the editor, then the item is
 * validated, added and stored through SetItemCache, and the chain ends by raising TriggerOut.
 * BuildInstances must run before BuildFlows, because every field starts null and BuildFlows
 * subscribes to each of them. SendUIControls and ItemCache come from appBuilder.SingleInstances,
 * so handlers attached here sit beside those of the remove flows.
 */
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.WPF.Adders;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.WPF.Editors;
using DALVIZO.AppDesigner.WPF.Preparers;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.Setters;
using DALVIZO.AppDesigner.WPF.Validators;

namespace DALVIZO.AppDesigner
{
    public class AddNewFlowRemarkItemFlow
    {
        private SendUIControls _SendUIControls = null;
        private HandleButtonClickEvent _HandleButtonClickEvent = null;
        private PrepareNewFlowRemarkItem _PrepareNewFlowRemarkItem = null;
        private EditFlowRemarkItem _EditFlowRemarkItem = null;
        private ValidateFlowRemarkItem _ValidateFlowRemarkItem = null;
        private AddFlowRemarkItem _AddFlowRemarkItem = null;
        private SetItemCache _SetItemCache = null;
        private WPF.Caches.ItemCache _ItemCache = null;
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;

        public event System.Action TriggerOut;

        public AddNewFlowRemarkItemFlow()
        {
        }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
            _HandleButtonClickEvent = new HandleButtonClickEvent();
            _PrepareNewFlowRemarkItem = new PrepareNewFlowRemarkItem();
            _EditFlowRemarkItem = new EditFlowRemarkItem();
            _ValidateFlowRemarkItem = new ValidateFlowRemarkItem();
            _AddFlowRemarkItem = new AddFlowRemarkItem();
            _SetItemCache = new SetItemCache();
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
        }

        public void BuildFlows()
        {
            _SendUIControls.AddNewFlowRemarkControl += (System.Windows.Controls.Ribbon.RibbonButton value) => _HandleButtonClickEvent.In(value);
            _HandleButtonClickEvent.Out += () => _PrepareNewFlowRemarkItem.In();
            _PrepareNewFlowRemarkItem.Out += (value) => _EditFlowRemarkItem.In(value);
            _EditFlowRemarkItem.Out += (value) => _ValidateFlowRemarkItem.In(value);
            // An item that fails validation goes back into the editor rather than being dropped,
            // so editing and validation repeat until IsValidOut fires.
            _ValidateFlowRemarkItem.InvalidOut += (value) => _EditFlowRemarkItem.In(value);
            _ValidateFlowRemarkItem.IsValidOut += (value) => _AddFlowRemarkItem.In(value);
            _AddFlowRemarkItem.Out += (value) => _SetItemCache.ItemIn(value);
            _SetItemCache.Out += (value) => _ConvertAnythingToTrigger1.DefaultInputPin(value);
            // TriggerOut is invoked without a null check, so a handler must already be attached,
            // as ChangeFlowRemarkItemFlow does, before any add reaches this point.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            // The cache reaches SetItemCache through its own pin, ItemCacheIn, apart from the item
            // that arrives on ItemIn.
            _ItemCache.InstanceOut += (value) => _SetItemCache.ItemCacheIn(value);
        }

        /// <summary>
        /// Configure and Initialize are empty, but ChangeFlowRemarkItemFlow still calls them as
        /// part of the sequence it runs on each child.
        /// </summary>
        public void Configure(object value)
        {
        }

        public void Initialize(object value)
        {
        }
    }
}
