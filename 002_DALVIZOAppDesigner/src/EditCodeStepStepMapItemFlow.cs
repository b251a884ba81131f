/*
 * Runs the edit of a code step in a step map and ends by raising TriggerOut. The static
 * EditClicked event of StepMapStepTreeViewItem passes through FilterStepMapItem into
 * EditStepMapItemValuesFlow, and the edited result goes through a queued TaskAsynchronizer to
 * UpdateCodeStepStepMapItem. The updated step map item is converted to a flow map item and handed
 * to SetItemCache along with the shared ItemCache. It is then converted again, mapped to its
 * parent flow map item and stored in AppFlowMapItemCache, whose output becomes the trigger.
 * BuildInstances must run before BuildFlows, and BuildFlows only once per instance, since the tree
 * view event is static.
 */
using System;
using DALVIZO.AppDesigner;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Cloners;
using DALVIZO.AppDesigner.WPF.Converters;
using DALVIZO.AppDesigner.WPF.Filters;
using DALVIZO.AppDesigner.WPF.FlowChartItems;
using DALVIZO.AppDesigner.WPF.TreeViewItems;
using DALVIZO.AppDesigner.WPF.Validators;

namespace DALVIZO.AppDesigner
{
	public class EditCodeStepStepMapItemFlow
	{
		public EditStepMapItemValuesFlow EditStepMapItemValuesFlowInstance { get; private set; }
		public DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapStepTreeViewItem StepMapStepTreeViewItemInstance { get; set; }
		/// <summary>
		/// Two ConvertToFlowMapItem instances are needed because the chain enters them on different
		/// pins. The first takes the updater's step map item on StepMapItem, and the second takes
		/// SetItemCache's output on Item.
		/// </summary>
		private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem _ConvertToFlowMapItem1 = null;
		private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem _ConvertToFlowMapItem2 = null;
		private DALVIZO.AppDesigner.WPF.Filters.FilterStepMapItem _FilterStepMapItem = null;
		private DALVIZO.AppDesigner.WPF.Updaters.UpdateCodeStepStepMapItem _UpdateCodeStepStepMapItem = null;
		private DALVIZO.AppDesigner.WPF.Setters.SetItemCache _SetItemCache = null;
		private DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToParentFlowMapItem _ConvertToParentFlowMapItem = null;
		/// <summary>
		/// It is created per flow rather than taken from SingleInstances, so only this flow's
		/// converter writes the parent flow map item it holds.
		/// </summary>
		private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache _AppFlowMapItemCache = null;
		private DALVIZO.AppDesigner.WPF.Caches.ItemCache _ItemCache = null;
		public DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem, DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem> _AsynchronizeQueueSingleTask = null;
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _ConvertAnythingToTrigger1 = null; 

		public EditCodeStepStepMapItemFlow()
		{
			EditStepMapItemValuesFlowInstance = new EditStepMapItemValuesFlow();
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			_ConvertToFlowMapItem1 = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem();
			_ConvertToFlowMapItem2 = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem();
			_FilterStepMapItem = new DALVIZO.AppDesigner.WPF.Filters.FilterStepMapItem();
			_UpdateCodeStepStepMapItem = new DALVIZO.AppDesigner.WPF.Updaters.UpdateCodeStepStepMapItem();
			_SetItemCache = new DALVIZO.AppDesigner.WPF.Setters.SetItemCache();
			_ConvertToParentFlowMapItem = new DALVIZO.AppDesigner.WPF.ConvertTypes.ConvertToParentFlowMapItem();
			_AppFlowMapItemCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache();
			// This is the same ItemCacheInstance that EditCodeStepFlowMapItemFlow reads. One
			// InstanceOut therefore reaches the SetItemCache of both flows.
			_ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
			_AsynchronizeQueueSingleTask = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem, DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem>(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.QueueSingleTask);
			_ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>();
			EditStepMapItemValuesFlowInstance.BuildInstances(appBuilder);
		}
		
		public void BuildFlows() 
		{
			_FilterStepMapItem.Out += EditStepMapItemValuesFlowInstance.DefaultInputPin;
			EditStepMapItemValuesFlowInstance.DefaultOutputPin += _AsynchronizeQueueSingleTask.DefaultInputPin;
			_AsynchronizeQueueSingleTask.DefaultOutputPin += _UpdateCodeStepStepMapItem.In;
			// After the updater, an edit passes the first converter, SetItemCache, the second
			// converter, the parent converter, AppFlowMapItemCache and the trigger, in that order.
			// The subscriptions below are written out of that order, which does not change the
			// path an item takes.
			_UpdateCodeStepStepMapItem.Out += _ConvertToFlowMapItem1.StepMapItem;
			_ConvertToFlowMapItem2.Out += _ConvertToParentFlowMapItem.FlowMapItemInputPin;
			_ConvertToFlowMapItem1.Out += _SetItemCache.ItemIn;
			_SetItemCache.Out += _ConvertToFlowMapItem2.Item;
			_ConvertToParentFlowMapItem.DefaultOutputPin += _AppFlowMapItemCache.ValueInputPin;
			_AppFlowMapItemCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;
			// TriggerOut has no null check, so a subscriber must be attached before the first edit
			// completes this chain.
			_ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
			DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapStepTreeViewItem.EditClicked += _FilterStepMapItem.PassIsCodeStepItemThrough;
			_ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
			// The inner flow is wired last. Its DefaultOutputPin already has this flow's
			// asynchronizer attached above, before any item can arrive.
			EditStepMapItemValuesFlowInstance.BuildFlows();
		}
		
		public void Configure(object value)
		{
			EditStepMapItemValuesFlowInstance.Configure(value);
		}
		
		public void Initialize(object value)
		{
			EditStepMapItemValuesFlowInstance.Initialize(value);
		}

		public event Action TriggerOut;
	}
}
