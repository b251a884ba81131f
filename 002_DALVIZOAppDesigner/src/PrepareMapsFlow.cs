/*
 * Builds the flow-map items and then refreshes the step-map cache. A trigger goes through a queued
 * task asynchronizer to FindRootFlowTypeNames, then to root and child map item preparation, whose
 * list is handed to an AppFlowMapItemsCache. The cache's output is reduced to a bare trigger that
 * starts UpdateStepMapItemsCache, and that child flow's TriggerOut becomes this flow's TriggerOut.
 * The child flow is made in the constructor and receives BuildInstances, BuildFlows, Configure and
 * Initialize from the matching methods here.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner
{
	public class PrepareMapsFlow
	{
		#region Definitions
		private DALVIZO.AppDesigner.WPF.Finders.FindRootFlowTypeNames _FindRootFlowTypeNames = default(DALVIZO.AppDesigner.WPF.Finders.FindRootFlowTypeNames);
		private DALVIZO.AppDesigner.WPF.Preparers.PrepareRootFlowMapItems _PrepareRootFlowMapItems = default(DALVIZO.AppDesigner.WPF.Preparers.PrepareRootFlowMapItems);
		private DALVIZO.AppDesigner.WPF.Preparers.PrepareChildrenFlowMapItems _PrepareChildrenFlowMapItems = default(DALVIZO.AppDesigner.WPF.Preparers.PrepareChildrenFlowMapItems);
		/// <summary>
		/// Created new in BuildInstances, not taken from appBuilder.SingleInstances, so this cache
		/// instance belongs to this flow.
		/// </summary>
		private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemsCache _AppFlowMapItemsCache = default(DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemsCache);
		public UpdateStepMapItemsCache UpdateStepMapItemsCacheInstance { get; private set; }
		public DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer _AsynchronizeQueueSingleTask = default(DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer);
		/// <summary>
		/// Drops the List&lt;AppFlowMapItem&gt; payload so only a signal reaches
		/// UpdateStepMapItemsCache.TriggerIn, which takes no argument.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>> _ConvertAnythingToTrigger1 = default(DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>>);
		#endregion
		
		public PrepareMapsFlow()
		{
			this.UpdateStepMapItemsCacheInstance = new UpdateStepMapItemsCache();
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			this._FindRootFlowTypeNames = new DALVIZO.AppDesigner.WPF.Finders.FindRootFlowTypeNames();
			this._PrepareRootFlowMapItems = new DALVIZO.AppDesigner.WPF.Preparers.PrepareRootFlowMapItems();
			this._PrepareChildrenFlowMapItems = new DALVIZO.AppDesigner.WPF.Preparers.PrepareChildrenFlowMapItems();
			this._AppFlowMapItemsCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemsCache();
			// QueueSingleTask lock option: a second call during a running task is held and run
			// afterwards instead of overlapping.
			this._AsynchronizeQueueSingleTask = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.QueueSingleTask);
			this._ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>>();
			this.UpdateStepMapItemsCacheInstance.BuildInstances(appBuilder);
		}
		
		public void BuildFlows()
		{
			this._AsynchronizeQueueSingleTask.DefaultOutputPin += this._FindRootFlowTypeNames.In;
			this._FindRootFlowTypeNames.Out += this._PrepareRootFlowMapItems.DefaultInputPin;
			this._PrepareRootFlowMapItems.DefaultOutputPin += this._PrepareChildrenFlowMapItems.DefaultInputPin;
			// The prepared items go into the cache through ValueInputPin, and the cache's
			// ValueOutputPin, not the preparer, drives the next step.
			this._PrepareChildrenFlowMapItems.DefaultOutputPin += this._AppFlowMapItemsCache.ValueInputPin;
			this._AppFlowMapItemsCache.ValueOutputPin += this._ConvertAnythingToTrigger1.DefaultInputPin;
			this._ConvertAnythingToTrigger1.DefaultOutputPin += this.UpdateStepMapItemsCacheInstance.TriggerIn;
			// The lambda looks up TriggerOut when the child finishes, so a handler must be
			// attached by then or Invoke throws.
			this.UpdateStepMapItemsCacheInstance.TriggerOut += () => this.TriggerOut.Invoke();
			// The child's inner links are built after its outer pins are attached here; both need
			// only the instances from BuildInstances.
			this.UpdateStepMapItemsCacheInstance.BuildFlows();
		}
		
		public void Configure(object value)
		{
			this.UpdateStepMapItemsCacheInstance.Configure(value);
		}
		
		public void Initialize(object value)
		{
			this.UpdateStepMapItemsCacheInstance.Initialize(value);
		}
		
		public void TriggerIn()
		{
			this._AsynchronizeQueueSingleTask.DefaultInputPin();
		}
		
		public event Action TriggerOut;
	}
}
