/*
 * Turns a ribbon button click into a new wire map item. The shared UI control sender's
 * AddNewWireControl event feeds a click handler, and the handler's output asks a flow map item
 * cache for its value. That value becomes the parent of a wire item prepared here and raised
 * through WireMapItem. BuildInstances must run before BuildFlows, because BuildFlows subscribes
 * through fields that stay null until then.
 */
namespace DALVIZO.AppDesigner
{
    using DALVIZO.AppDesigner.Contracts.BaseClasses;
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Contracts.Interfaces;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.Adders;
    using DALVIZO.AppDesigner.WPF.Caches;
    using DALVIZO.AppDesigner.WPF.Cloners;
    using DALVIZO.AppDesigner.WPF.Editors;
    using DALVIZO.AppDesigner.WPF.EventHandler;
    using DALVIZO.AppDesigner.WPF.FlowChartItems;
    using DALVIZO.AppDesigner.WPF.Preparers;
    using DALVIZO.AppDesigner.WPF.Senders;
    using DALVIZO.AppDesigner.WPF.Splitters;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;
    using System.Windows.Controls.Ribbon;

    public class AddNewWireItemByRibbonButtonFlow
    {
        #region Variable Instantiation
        private SendUIControls _SendUIControls = null;
        private HandleButtonClickEvent _HandleButtonClickEvent = null;
        private AppFlowMapItemCache _AppFlowMapItemCache = null;
        private PrepareNewWireMapItem _PrepareNewWireMapItem = null;
        #endregion Variable Instantiation

        public void BuildInstances(AppBuilder appBuilder)
        {
            // SendUIControls is the builder's shared instance, while the handler, cache and
            // preparer below are created new and are referenced only by this flow.
            _SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;

            _HandleButtonClickEvent = new HandleButtonClickEvent();
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            _PrepareNewWireMapItem = new PrepareNewWireMapItem();
        }

        public void BuildFlows()
        {
            // Event flow connections
            _SendUIControls.AddNewWireControl += _HandleButtonClickEvent.In;
            _HandleButtonClickEvent.Out += _AppFlowMapItemCache.SendValueInputPin;
            _AppFlowMapItemCache.ValueOutputPin += _PrepareNewWireMapItem.ParentFlowMapItem;
            // The lambda reads WireMapItem on each call and invokes it without a null check, so a
            // handler must be attached before the preparer emits; AddNewWireItemFlow attaches one
            // before it calls this method.
            _PrepareNewWireMapItem.Out += (a0) => WireMapItem(a0);
        }

        public void Configure(object value)
        {
        }

        public void Initialize(object value)
        {
        }

        public event Action<AppWireMapItem> WireMapItem;
    }
}
