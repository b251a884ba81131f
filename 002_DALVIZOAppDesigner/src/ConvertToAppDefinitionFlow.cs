/*
 * Rebuilds the app definition from the flow map items on demand. TriggerIn clears the definition,
 * and the clearing step's output makes the items cache emit its items. These are converted into a
 * definition, and the result is reduced to a trigger that runs the optimizer, whose completion
 * raises TriggerOut. Configure and Initialize do nothing here.
 */
namespace DALVIZO.AppDesigner {
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Core.Patterns;
    using DALVIZO.AppDesigner.WPF.Clearers;
    using DALVIZO.AppDesigner.WPF.Optimizers;
    using DALVIZO.AppDesigner.WPF.TypeConverters;
    using System.Collections.Generic;


    public class ConvertToAppDefinitionFlow {
        #region constructors and destructors
        public ConvertToAppDefinitionFlow()
        {}
        #endregion

        #region public methods
        public void BuildInstances(AppBuilder appBuilder) {
            _ClearAppDefinition = new ClearAppDefinition();
            _AppFlowMapItemsCache = new AppFlowMapItemsCache();
            _ConvertToAppDefinition = new ConvertToAppDefinition();
            _OptimizeAppDefinition = new OptimizeAppDefinition();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IEnumerable<AppFlowMapItem>>();
        }

        public void BuildFlows() {
            // The clear step's output only tells the cache to send; the items themselves come from
            // the cache.
            _ClearAppDefinition.Out += _AppFlowMapItemsCache.SendValueInputPin;

            _AppFlowMapItemsCache.ValueOutputPin += _ConvertToAppDefinition.FlowMapItems;
            _ConvertToAppDefinition.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            _OptimizeAppDefinition.Out += () => this.TriggerOut();
            // The optimizer receives no data from the conversion, only a signal that it has ended.
            _ConvertAnythingToTrigger1.DefaultOutputPin += _OptimizeAppDefinition.In;
        }

        public void Configure(object value) {}

        public void Initialize(object value) {}

        /// <summary>
        /// BuildInstances and BuildFlows must have run first; otherwise _ClearAppDefinition is
        /// still null and this call throws.
        /// </summary>
        public void TriggerIn() {
            _ClearAppDefinition.WithoutSettings();
        }

        public event System.Action TriggerOut;
        #endregion

        #region properties
        private ClearAppDefinition _ClearAppDefinition = null;
        private AppFlowMapItemsCache _AppFlowMapItemsCache = null;
        private ConvertToAppDefinition _ConvertToAppDefinition = null;
        private OptimizeAppDefinition _OptimizeAppDefinition = null;
        public ConvertToTrigger<IEnumerable<AppFlowMapItem>> _ConvertAnythingToTrigger1 = null;
        #endregion
    }
}
