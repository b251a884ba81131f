/*
 * Refreshes toolbar buttons for the item held in the shared ItemCache. TriggerIn goes to
 * SendCachedItem, which gets its item from that cache through InstanceOut. The item goes to the
 * remove-button presenter and then becomes a bare trigger that makes a local AppFlowMapItemCache
 * send its value to ConvertToAddNewButtonIsEnabled. That converter's bool starts the add-new
 * button cascade, and the last button's bool becomes TriggerOut. SendUIControls and ItemCache come
 * from appBuilder.SingleInstances and are shared with other flows, while every presenter and
 * converter here is a new instance.
 */
using System;
using System.Windows.Controls.Ribbon;
using DALVIZO.AppDesigner.Contracts;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System.Windows;
using System.Windows.Controls;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;

namespace DALVIZO.AppDesigner
{
	/// <summary>
	/// Updates the toolbar for the cached item: the remove button first, then the four add-new
	/// buttons, each enabled by the output of the previous one.
	/// </summary>
	public class RenderToolBarButtons
	{
		#region Definitions
		/// <summary>
		/// Four instances of one presenter type; they differ only in the control each gets from
		/// SendUIControls and in its place in the enable cascade.
		/// </summary>
		private DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton _PresentAddFlowRemarkButton = default(DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton);
		private DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton _PresentAddFlowStepButton = default(DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton);
		private DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton _PresentAddCodeStepButton = default(DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton);
		private DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton _PresentAddWireButton = default(DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton);
		private DALVIZO.AppDesigner.WPF.Senders.SendCachedItem _SendCachedItem = default(DALVIZO.AppDesigner.WPF.Senders.SendCachedItem);
		private DALVIZO.AppDesigner.WPF.Presenters.PresentRemoveButton _PresentRemoveButton = default(DALVIZO.AppDesigner.WPF.Presenters.PresentRemoveButton);
		private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache _AppFlowMapItemCache = default(DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache);
		private DALVIZO.AppDesigner.WPF.Senders.SendUIControls _SendUIControls = default(DALVIZO.AppDesigner.WPF.Senders.SendUIControls);
		private DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToAddNewButtonIsEnabled _ConvertToAddNewButtonIsEnabled = default(DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToAddNewButtonIsEnabled);
		private DALVIZO.AppDesigner.WPF.Caches.ItemCache _ItemCache = default(DALVIZO.AppDesigner.WPF.Caches.ItemCache);
		/// <summary>
		/// Turns the wire button's bool into the signal that ends the flow.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<bool> _ConvertAnythingToTrigger2 = default(DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<bool>);
		/// <summary>
		/// Drops the IItem that PresentRemoveButton passes on, so the add-new stage reads its item
		/// from _AppFlowMapItemCache instead.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem> _ConvertAnythingToTrigger1 = default(DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem>);
		#endregion
		
		public RenderToolBarButtons()
		{
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			this._PresentAddFlowRemarkButton = new DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton();
			this._PresentAddFlowStepButton = new DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton();
			this._PresentAddCodeStepButton = new DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton();
			this._PresentAddWireButton = new DALVIZO.AppDesigner.WPF.Presenters.PresentAddNewButton();
			this._SendCachedItem = new DALVIZO.AppDesigner.WPF.Senders.SendCachedItem();
			this._PresentRemoveButton = new DALVIZO.AppDesigner.WPF.Presenters.PresentRemoveButton();
			this._AppFlowMapItemCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache();
			// Shared through appBuilder.SingleInstances; GenerateSourcecodeFlow subscribes to the
			// same SendUIControls instance for its generate button.
			this._SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
			this._ConvertToAddNewButtonIsEnabled = new DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToAddNewButtonIsEnabled();
			this._ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
			this._ConvertAnythingToTrigger2 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<bool>();
			this._ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem>();
		}
		
		public void BuildFlows()
		{
			this._SendCachedItem.Out += this._PresentRemoveButton.In;
			this._PresentRemoveButton.Out += this._ConvertAnythingToTrigger1.DefaultInputPin;
			// Subscription order inside BuildFlows does not matter as long as all links exist
			// before a trigger arrives, so this closing link can be attached ahead of the chain it
			// ends.
			this._ConvertAnythingToTrigger2.DefaultOutputPin += () => this.TriggerOut.Invoke();
			this._ConvertAnythingToTrigger1.DefaultOutputPin += this._AppFlowMapItemCache.SendValueInputPin;
			this._AppFlowMapItemCache.ValueOutputPin += this._ConvertToAddNewButtonIsEnabled.FlowMapItem;
			// Each add-new presenter gets its control from its own SendUIControls event,
			// separately from the IsEnabled cascade that sets its state.
			this._SendUIControls.AddNewFlowRemarkControl += this._PresentAddFlowRemarkButton.Control;
			// The enabled state cascades: remark button output drives the flow step button, which
			// drives the code step button, which drives the wire button.
			this._ConvertToAddNewButtonIsEnabled.Out += this._PresentAddFlowRemarkButton.IsEnabled;
			this._SendUIControls.AddNewFlowStepControl += this._PresentAddFlowStepButton.Control;
			this._PresentAddFlowRemarkButton.Out += this._PresentAddFlowStepButton.IsEnabled;
			this._SendUIControls.AddNewCodeStepControl += this._PresentAddCodeStepButton.Control;
			this._PresentAddFlowStepButton.Out += this._PresentAddCodeStepButton.IsEnabled;
			this._SendUIControls.AddNewWireControl += this._PresentAddWireButton.Control;
			this._PresentAddCodeStepButton.Out += this._PresentAddWireButton.IsEnabled;
			// The last button's bool is turned into the outgoing trigger, so TriggerOut fires only
			// after all four buttons are updated.
			this._PresentAddWireButton.Out += this._ConvertAnythingToTrigger2.DefaultInputPin;
			// This is the only link in this flow by which the shared cache's item reaches
			// SendCachedItem.
			this._ItemCache.InstanceOut += this._SendCachedItem.ItemCacheIn;
		}
		
		public void Configure(object value)
		{
		}
		
		public void Initialize(object value)
		{
		}
		
		/// <summary>
		/// TriggerIn reaches only SendCachedItem; the remove button and all four add-new buttons
		/// update downstream of it.
		/// </summary>
		public void TriggerIn()
		{
			this._SendCachedItem.TriggerIn();
		}
		
		public event Action TriggerOut;
	}
}
