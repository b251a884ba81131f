/*
 * Represents one output pin of a generated flow class and works out, on first use, the event name
 * and event argument infos that the pin exposes. It finds the wires in the flow definition that
 * end at this pin on the flow's own boundary. It then takes the arguments from the step that feeds
 * the pin: a plain code class, a wrapped code class, a pattern step, or a nested flow, whose own
 * output pin is resolved the same way.
 */
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
    public class AppFlowCodeClassOutputPin
    {
        // --------- Members
        private readonly AppFlowClassContainer _Parent;
        /// <summary>
        /// Both cached values stay null until either read-only property is first read, which runs
        /// ResolveProperties to fill them.
        /// </summary>
        private string _EventName = null;
        private AppCodeClassArgInfos _EventArgInfos = null;


        // --------- Properties
        public string PinKeyName { get; private set; }


        // --------- Read-Only Properties
        public string EventName { get { if (_EventName == null) ResolveProperties(); return _EventName; } }
        public AppCodeClassArgInfos EventArgInfos { get { if (_EventArgInfos == null) ResolveProperties(); return _EventArgInfos; } }


        // ========================================================
        // --------------- Constructors -----------------------
        // ========================================================
        public AppFlowCodeClassOutputPin(AppFlowClassContainer parent, string appOutputPinName)
        {
            this._Parent = parent;
            this.PinKeyName = appOutputPinName;
        }
        private void ResolveProperties()
        {
            // Null or empty keys map to a fixed name: "" gives EventName "DefaultOutputPin", while
            // "Done" stays "Done".
            if (string.IsNullOrEmpty(this.PinKeyName))
                _EventName = "DefaultOutputPin";
            else
                _EventName = this.PinKeyName;

            // Целевой шаг: конкретный шаг
            AppFlowDefinition desFlow = AppDefinition.Instance.FlowDefinitions[_Parent.FlowMapItem.TypeName];
            // An empty target step key means the wire ends at the flow's own pin rather than at an
            // inner step. This lazy query is enumerated again by each ToList call below.
            var desWiresToTargetPin = desFlow.WireDefinitions.Where(w => string.IsNullOrEmpty(w.Target.StepKeyName) == true && w.Target.PinKeyName == PinKeyName);
            foreach (AppWireDefinition desWireDefToTargetPin in desWiresToTargetPin)
            {
                AppFlowMapItem sourceStepOrFlow = _Parent.FlowMapItem.Children[desWireDefToTargetPin.Source.StepKeyName];

                // The first matching wire whose source is an ordinary step decides the arguments,
                // and later wires are ignored.
                if (sourceStepOrFlow.IsFlowStep == false)
                {
                    if (sourceStepOrFlow.Pattern == Patterns.NoPattern)
                        this.ResolveEventArgInfosFromSingleStep(sourceStepOrFlow, desWireDefToTargetPin);
                    else
                        this.ResolveEventArgInfosFromPatternStep(sourceStepOrFlow, desWireDefToTargetPin);

                    // Returning here keeps a step-sourced pin from falling through to the
                    // nested-flow lookup below.
                    return;
                }
            }


            // Если мы остались здесь - значит целевой шаг = целевой поток

            // Но у потока может быть только 1 вывод, поэтому мы просто берем, кого нашли - этого и будем из потока выдергивать
            AppFlowMapItem sourceFlowStepOrFlow = _Parent.FlowMapItem.Children[desWiresToTargetPin.ToList()[0].Source.StepKeyName];
            // When every matching wire comes from a nested flow, only the first wire is used.
            this.ResolveEventArgInfosFromFlowStep((AppFlowMapItem)sourceFlowStepOrFlow, desWiresToTargetPin.ToList()[0]);
            return;
        }

        private void ResolveEventArgInfosFromFlowStep(AppFlowMapItem sourceFlowMapItem, AppWireDefinition wireDefinition)
        {
            // The nested flow's output pin resolves its own EventArgInfos lazily, so the lookup
            // recurses through nested flows until it reaches a step.
            AppFlowClassContainer sourceClassContainer = AppBuilderDefinition.Instance.FlowClassContainers.Collection[sourceFlowMapItem.TypeName];
            AppFlowCodeClassOutputPin sourcePinItem = sourceClassContainer.FlowClassOutputPins.Collection[wireDefinition.Source.PinKeyName];
            _EventArgInfos = sourcePinItem.EventArgInfos;
        }

        private void ResolveEventArgInfosFromSingleStep(AppFlowMapItem sourceFlowMapItem, AppWireDefinition wireDefinition)
        {
            AppCodeClassInfo tCodeClassInfo = AppBuilderDefinition.Instance.CodeClassInfos.Collection[sourceFlowMapItem.TypeName];

            // For wrapped classes, the arguments come from the parent's wrapper container built
            // for this same class info. First throws if there is no such container.
            if (tCodeClassInfo.IsWrapped)
            {
                var wrapper = _Parent.WrapperClassContainers.Collection.First(w => w.CodeClassInfo == tCodeClassInfo);
                this._EventArgInfos = wrapper.GetOutputPinEventInfo(wireDefinition.Source.PinKeyName).EventArgInfos;
            }
            else
            {
                AppCodeClassEventInfo eventInfo = tCodeClassInfo.EventInfos.GetOutputPinEventInfo(wireDefinition.Source.PinKeyName);
                _EventArgInfos = eventInfo.EventArgInfos;
            }

        }

        private void ResolveEventArgInfosFromPatternStep(AppFlowMapItem sourceFlowMapItem, AppWireDefinition wireDefinition)
        {
            // Pattern steps are resolved by the parent's pattern class fields from the source item
            // and the wire.
            this._EventArgInfos = _Parent.PatternClassFields.GetPatternClassOutputPinArgInfos(sourceFlowMapItem, wireDefinition);
        }
    }
}
