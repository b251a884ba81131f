/*
 * Routes the WireMapItem events of three starter flows into one shared edit-values flow and
 * carries the result on to storage. The edit flow emits a pair, which a splitter divides. Its
 * first item goes only to a terminator, and its second is added, passed to the item cache setter
 * and finally turned into the argument-free TriggerOut. Calls go constructor, BuildInstances, then
 * BuildFlows. Configure and Initialize each hand the same value to all four child flows in a fixed
 * order.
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
    using DALVIZO.AppDesigner.WPF.FlowChartItems;
    using DALVIZO.AppDesigner.WPF.Joiners;
    using DALVIZO.AppDesigner.WPF.Preparers;
    using DALVIZO.AppDesigner.WPF.Setters;
    using DALVIZO.AppDesigner.WPF.Splitters;
    using DALVIZO.AppDesigner.WPF.Validators;
    using System;
    using System.Runtime.CompilerServices;

    public class AddNewWireItemFlow
    {
        #region External Members Instantiation
        private ItemCache _ItemCache = null;
        #endregion External Members Instantiation

        #region Variable Instantiation
        private SplitTwoWireMapItems _SplitTwoWireMapItems = null;
        private AddWireMapItem _AddWireMapItem = null;
        private SetItemCache _SetItemCache = null;
        #endregion Variable Instantiation

        #region Generator Instantiation
        public ConvertToTrigger<IItem> _ConvertAnythingToTrigger1 = null;
        public Terminator<AppWireMapItem> _TerminateAnything = null;
        #endregion Generator Instantiation

        /// <summary>
        /// The child flows are created here, so their properties are already set when
        /// BuildInstances and BuildFlows forward to them.
        /// </summary>
        public AddNewWireItemFlow()
        {
            EditWireMapItemValuesFlowInstance = new EditWireMapItemValuesFlow();
            AddNewWireItemByRibbonButtonFlowInstance = new AddNewWireItemByRibbonButtonFlow();
            AddNewWireMapItemBySourceFlowInstance = new AddNewWireMapItemBySourceFlow();
            AddNewWireMapItemByTargetFlowInstance = new AddNewWireMapItemByTargetFlow();
        }

        public EditWireMapItemValuesFlow EditWireMapItemValuesFlowInstance { get; private set; }

        public AddNewWireItemByRibbonButtonFlow AddNewWireItemByRibbonButtonFlowInstance { get; private set; }

        public AddNewWireMapItemBySourceFlow AddNewWireMapItemBySourceFlowInstance { get; private set; }

        public AddNewWireMapItemByTargetFlow AddNewWireMapItemByTargetFlowInstance { get; private set; }

        public void BuildInstances(AppBuilder appBuilder)
        {
            _SplitTwoWireMapItems = new SplitTwoWireMapItems();
            _AddWireMapItem = new AddWireMapItem();
            _SetItemCache = new SetItemCache();
            // The item cache is the builder's shared instance, not a new one; in BuildFlows its
            // InstanceOut event is wired to SetItemCache's ItemCacheIn pin.
            _ItemCache = appBuilder.SingleInstances.ItemCacheInstance;
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<IItem>();
            _TerminateAnything = new Terminator<AppWireMapItem>();

            EditWireMapItemValuesFlowInstance.BuildInstances(appBuilder);
            AddNewWireItemByRibbonButtonFlowInstance.BuildInstances(appBuilder);
            AddNewWireMapItemBySourceFlowInstance.BuildInstances(appBuilder);
            AddNewWireMapItemByTargetFlowInstance.BuildInstances(appBuilder);
        }

        public void BuildFlows()
        {
            // The pair from the edit flow enters the splitter. Only the second item continues to
            // AddWireMapItem, while the first is wired to the terminator and nowhere else.
            EditWireMapItemValuesFlowInstance.DefaultOutputPin += _SplitTwoWireMapItems.InputPin;
            _SplitTwoWireMapItems.OutputPin1 += _TerminateAnything.DefaultInputPin;
            _SplitTwoWireMapItems.OutputPin2 += _AddWireMapItem.In;
            _AddWireMapItem.Out += _SetItemCache.ItemIn;
            _SetItemCache.Out += _ConvertAnythingToTrigger1.DefaultInputPin;
            // The converter's output takes no parameter, so TriggerOut tells listeners the chain
            // reached its end without passing the item. It is invoked without a null check, so a
            // handler must be attached before an item gets this far.
            _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
            // All three starters feed the same edit flow instance, so a new wire from any of them
            // passes through the same clone, edit and validation components.
            AddNewWireItemByRibbonButtonFlowInstance.WireMapItem += EditWireMapItemValuesFlowInstance.DefaultInputPin;
            AddNewWireMapItemBySourceFlowInstance.WireMapItem += EditWireMapItemValuesFlowInstance.DefaultInputPin;
            AddNewWireMapItemByTargetFlowInstance.WireMapItem += EditWireMapItemValuesFlowInstance.DefaultInputPin;
            _ItemCache.InstanceOut += _SetItemCache.ItemCacheIn;

            // The children wire themselves only after the subscriptions above. As a result, each
            // child's WireMapItem and the edit flow's DefaultOutputPin already have a handler by
            // then.
            EditWireMapItemValuesFlowInstance.BuildFlows();
            AddNewWireItemByRibbonButtonFlowInstance.BuildFlows();
            AddNewWireMapItemBySourceFlowInstance.BuildFlows();
            AddNewWireMapItemByTargetFlowInstance.BuildFlows();
        }

        public void Configure(object value)
        {
            EditWireMapItemValuesFlowInstance.Configure(value);
            AddNewWireItemByRibbonButtonFlowInstance.Configure(value);
            AddNewWireMapItemBySourceFlowInstance.Configure(value);
            AddNewWireMapItemByTargetFlowInstance.Configure(value);
        }

        public void Initialize(object value)
        {
            EditWireMapItemValuesFlowInstance.Initialize(value);
            AddNewWireItemByRibbonButtonFlowInstance.Initialize(value);
            AddNewWireMapItemBySourceFlowInstance.Initialize(value);
            AddNewWireMapItemByTargetFlowInstance.Initialize(value);
        }

        public event Action TriggerOut;
    }
}
