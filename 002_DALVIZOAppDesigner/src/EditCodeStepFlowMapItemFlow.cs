/*
 * Turns an edit request for a code step in a flow map into an update, then into a parameterless
 * TriggerOut event. Three static UI events feed one FilterFlowMapItem: a double-click on a
 * FlowChartStepItem and Edit clicks on two tree view item types. The filter's output enters
 * EditFlowMapItemValuesFlow, and the edited result passes a queued TaskAsynchronizer to
 * UpdateCodeStepFlowMapItem. The updater's output goes to SetItemCache together with the shared
 * ItemCache. Callers must construct, then call BuildInstances, then BuildFlows, because the wiring
 * dereferences parts that BuildInstances creates.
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
	public class EditCodeStepFlowMapItemFlow
	{
		public EditFlowMapItemValuesFlow EditFlowMapItemValuesFlowInstance { get; private set; }
		public DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapPathTreeViewItem StepMapPathTreeViewItemInstance { get; set; }
		public DALVIZO.AppDesigner.WPF.TreeViewItems.FlowMapStepTreeViewItem FlowMapStepTreeViewItemInstance { get; set; }
		private DALVIZO.AppDesigner.WPF.FlowChartItems.FlowChartStepItem _FlowChartStepItem = null;
		private DALVIZO.AppDesigner.WPF.Filters.FilterFlowMapItem _FilterFlowMapItem = null;
		private DALVIZO.AppDesigner.WPF.Updaters.UpdateCodeStepFlowMapItem _UpdateCodeStepFlowMapItem = null;
		private DALVIZO.AppDesigner.WPF.Caches.ItemCache _ItemCache = null;
		private DALVIZO.AppDesigner.WPF.Setters.SetItemCache _SetItemCache = null;
		public DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem, DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _AsynchronizeQueueSingleTask = null;
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem> _ConvertAnythingToTrigger1 = null; 

		public EditCodeStepFlowMapItemFlow()
		{
			// The inner flow exists from construction, so EditFlowMapItemValuesFlowInstance can be
			// reached before BuildInstances runs. Its own parts are only created when
			// BuildInstances forwards to it.
			EditFlowMapItemValuesFlowInstance = new EditFlowMapItemValuesFlow();
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			// _FlowChartStepItem and _ItemCache come from appBuilder.SingleInstances, so they are
			// shared with other flows that read the same property, such as
			// EditCodeStepStepMapItemFlow. The remaining parts are new objects that belong to this
			// flow alone.
			_FlowChartStepItem = appBuilder.SingleInstances.FlowChartStepItemInstance;
			_FilterFlowMapItem = new DALVIZO.AppDesigner.WPF.Filters.FilterFlowMapItem();
			_UpdateCodeStepFlowMapItem = new DALVIZO.AppDesigner.WPF.Updaters.UpdateCodeStepFlowMapItem();
			_ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
			_SetItemCache = new DALVIZO.AppDesigner.WPF.Setters.SetItemCache();
			_AsynchronizeQueueSingleTask = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem, DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.QueueSingleTask);
			_ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.Interfaces.IItem>();
			EditFlowMapItemValuesFlowInstance.BuildInstances(appBuilder);
		}
		
		public void BuildFlows() 
		{
			// These events are subscribed through their type names, so they are static. Every
			// instance that runs BuildFlows adds its own handler, and running BuildFlows twice on
			// one instance delivers each click twice.
			DALVIZO.AppDesigner.WPF.FlowChartItems.FlowChartStepItem.DoubleClicked += _FilterFlowMapItem.PassIsCodeStepItemThrough;
			_FilterFlowMapItem.Out += EditFlowMapItemValuesFlowInstance.DefaultInputPin;
			
			EditFlowMapItemValuesFlowInstance.DefaultOutputPin += _AsynchronizeQueueSingleTask.DefaultInputPin;
			_AsynchronizeQueueSingleTask.DefaultOutputPin += _UpdateCodeStepFlowMapItem.In;
			// TriggerOut is invoked without a null check, so a subscriber must be attached before
			// an update reaches this point.
			_ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
			DALVIZO.AppDesigner.WPF.TreeViewItems.StepMapPathTreeViewItem.EditClicked += _FilterFlowMapItem.PassIsCodeStepItemThrough;
			_UpdateCodeStepFlowMapItem.Out += _SetItemCache.ItemIn;
			DALVIZO.AppDesigner.WPF.TreeViewItems.FlowMapStepTreeViewItem.EditClicked += _FilterFlowMapItem.PassIsCodeStepItemThrough;
			// SetItemCache takes two inputs: the updated item on ItemIn, and whatever the shared
			// ItemCache emits on InstanceOut.
			_ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;
			_SetItemCache.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
			EditFlowMapItemValuesFlowInstance.BuildFlows();
		}
		
		public void Configure(object value)
		{
			EditFlowMapItemValuesFlowInstance.Configure(value);
		}
		
		public void Initialize(object value)
		{
			EditFlowMapItemValuesFlowInstance.Initialize(value);
		}

		public event Action TriggerOut;
	}
}
