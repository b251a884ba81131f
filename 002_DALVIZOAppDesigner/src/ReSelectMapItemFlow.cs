/*
 * Restores the selection marks on step map and flow map items. TriggerIn asks the sender for the
 * item held by the shared item cache, and a not-null filter splits what comes back. An item that
 * passes goes straight to the step map setter. Otherwise a trigger makes a local flow map item
 * cache send its value to the same setter. Either way the flow map setter runs next, and
 * TriggerOut follows.
 */
namespace DALVIZO.AppDesigner {
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Contracts.Interfaces;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.Caches;
    using DALVIZO.AppDesigner.WPF.Filters;
    using DALVIZO.AppDesigner.WPF.Senders;
    using DALVIZO.AppDesigner.WPF.Setters;


    public class ReSelectMapItemFlow {
        #region constructors and destructors
        public ReSelectMapItemFlow()
        {}
        #endregion

        #region public methods
        public void BuildInstances(AppBuilder appBuilder) {
            _SendCachedItem = new SendCachedItem();
            _FilterItem = new FilterItem();
            _AppFlowMapItemCache = new AppFlowMapItemCache();
            _SetStepMapItemIsSelected = new SetStepMapItemIsSelected();
            _SetFlowMapItemIsSelected = new SetFlowMapItemIsSelected();
            // Shared with other flows through the builder; the sender learns of its contents
            // through InstanceOut, which is wired at the end of BuildFlows.
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
            _ConvertAnythingToTrigger2 = new ConvertToTrigger<IItem>();
        }

        public void BuildFlows() {
            // Reached only from the filter's filtered-out output, so this local cache supplies the
            // item only when the cached one does not pass.
            _ConvertAnythingToTrigger1.DefaultOutputPin += _AppFlowMapItemCache.SendValueInputPin;

            _SendCachedItem.Out += _FilterItem.PassIsNotNullThrough;
            _FilterItem.FilteredOut += _ConvertAnythingToTrigger1.DefaultInputPin;
            _FilterItem.PassThroughOut += _SetStepMapItemIsSelected.In;
            _AppFlowMapItemCache.ValueOutputPin += _SetStepMapItemIsSelected.In;
            _SetStepMapItemIsSelected.Out += _SetFlowMapItemIsSelected.In;
            _ConvertAnythingToTrigger2.DefaultOutputPin += () => this.TriggerOut();
            _SetFlowMapItemIsSelected.Out += _ConvertAnythingToTrigger2.DefaultInputPin;

            // With a shared cache, a second BuildFlows call would feed the sender twice for each
            // event.
            _ItemCache.InstanceOut += _SendCachedItem.ItemCacheIn;
        }

        public void Configure(object value) {}

        public void Initialize(object value) {}

        /// <summary>
        /// Needs BuildFlows first, since the sender's result reaches the setters only through the
        /// events wired there.
        /// </summary>
        public void TriggerIn() {
            _SendCachedItem.TriggerIn();
        }

        public event System.Action TriggerOut;
        #endregion

        #region properties
        private SendCachedItem _SendCachedItem = null;
        private FilterItem _FilterItem = null;
        private AppFlowMapItemCache _AppFlowMapItemCache = null;
        private SetStepMapItemIsSelected _SetStepMapItemIsSelected = null;
        private SetFlowMapItemIsSelected _SetFlowMapItemIsSelected = null;
        private ItemCache _ItemCache = null;
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger2 = null;
        #endregion
    }
}
