/*
 * Refreshes the map views in three stages after a Synchronizer. The flow-map item cache feeds the
 * navigation bar, the step-map items cache feeds the step renderer, and the flow-map items cache
 * feeds the flow renderer; TriggerOut is then raised. Between stages a ConvertToTrigger drops the
 * previous stage's output, so each renderer takes its data from its own cache's ValueOutputPin,
 * not from the step before it. Only RenderStepMapItems receives the configuration value, and the
 * constructor and Initialize do nothing.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.Renderers;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner
{
	public class PresentMapsFlow
	{
		#region Definitions
		/// <summary>
		/// All three caches in this flow are created new in BuildInstances rather than taken from
		/// appBuilder.SingleInstances.
		/// </summary>
		private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache _AppFlowMapItemCache = default(DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache);
		private DALVIZO.AppDesigner.WPF.Presenters.PresentNavigationBar _PresentNavigationBar = default(DALVIZO.AppDesigner.WPF.Presenters.PresentNavigationBar);
		private DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItemsCache _AppStepMapItemsCache = default(DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItemsCache);
		private DALVIZO.AppDesigner.WPF.Renderers.RenderStepMapItems _RenderStepMapItems = default(DALVIZO.AppDesigner.WPF.Renderers.RenderStepMapItems);
		private DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemsCache _AppFlowMapItemsCache = default(DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemsCache);
		private DALVIZO.AppDesigner.WPF.Renderers.RenderFlowMapItems _RenderFlowMapItems = default(DALVIZO.AppDesigner.WPF.Renderers.RenderFlowMapItems);
		public DALVIZO.AppDesigner.Core.Patterns.Synchronizer _SynchronizeTrigger = default(DALVIZO.AppDesigner.Core.Patterns.Synchronizer);
		/// <summary>
		/// One converter per stage output type: AppFlowMapItem, IList&lt;AppStepMapItem&gt; and
		/// List&lt;AppFlowMapItem&gt;. Each generic argument has to match the Out type of the step
		/// that feeds it for the subscription to compile.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _ConvertAnythingToTrigger1 = default(DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>);
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<IList<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem>> _ConvertAnythingToTrigger2 = default(DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<IList<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem>>);
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>> _ConvertAnythingToTrigger3 = default(DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>>);
		#endregion
		
		public PresentMapsFlow()
		{
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			this._AppFlowMapItemCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemCache();
			this._PresentNavigationBar = new DALVIZO.AppDesigner.WPF.Presenters.PresentNavigationBar();
			this._AppStepMapItemsCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItemsCache();
			this._RenderStepMapItems = new DALVIZO.AppDesigner.WPF.Renderers.RenderStepMapItems();
			this._AppFlowMapItemsCache = new DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItemsCache();
			this._RenderFlowMapItems = new DALVIZO.AppDesigner.WPF.Renderers.RenderFlowMapItems();
			this._SynchronizeTrigger = new DALVIZO.AppDesigner.Core.Patterns.Synchronizer();
			this._ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>();
			this._ConvertAnythingToTrigger2 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<IList<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem>>();
			this._ConvertAnythingToTrigger3 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>>();
		}
		
		public void BuildFlows()
		{
			// The trigger asks the cache to send its value through SendValueInputPin.
			// PrepareMapsFlow, by contrast, puts items into its AppFlowMapItemsCache through
			// ValueInputPin.
			this._SynchronizeTrigger.DefaultOutputPin += this._AppFlowMapItemCache.SendValueInputPin;
			this._AppFlowMapItemCache.ValueOutputPin += this._PresentNavigationBar.In;
			this._PresentNavigationBar.Out += this._ConvertAnythingToTrigger1.DefaultInputPin;
			// The navigation bar's AppFlowMapItem is discarded here, and the step-map stage starts
			// from what its own cache sends.
			this._ConvertAnythingToTrigger1.DefaultOutputPin += this._AppStepMapItemsCache.SendValueInputPin;
			this._AppStepMapItemsCache.ValueOutputPin += this._RenderStepMapItems.In;
			this._RenderStepMapItems.Out += this._ConvertAnythingToTrigger2.DefaultInputPin;
			// Same pattern for the third stage: the rendered step list is dropped, and the
			// flow-map items cache supplies the flow renderer.
			this._ConvertAnythingToTrigger2.DefaultOutputPin += this._AppFlowMapItemsCache.SendValueInputPin;
			this._AppFlowMapItemsCache.ValueOutputPin += this._RenderFlowMapItems.In;
			this._RenderFlowMapItems.Out += this._ConvertAnythingToTrigger3.DefaultInputPin;
			// The final list is discarded and only a signal leaves the flow, so TriggerOut must
			// have a handler when the flow renderer finishes.
			this._ConvertAnythingToTrigger3.DefaultOutputPin += () => this.TriggerOut.Invoke();
		}
		
		public void Configure(object value)
		{
			// Only the step renderer takes the configuration value; the navigation bar, the flow
			// renderer and the caches are not configured here.
			this._RenderStepMapItems.Configure(value);
		}
		
		public void Initialize(object value)
		{
		}
		
		public void TriggerIn()
		{
			this._SynchronizeTrigger.DefaultInputPin();
		}
		
		public event Action TriggerOut;
	}
}
