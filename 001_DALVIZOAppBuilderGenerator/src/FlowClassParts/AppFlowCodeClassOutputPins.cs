/*
 * Builds the set of output pins for a flow class container, keyed by pin name. It creates one pin
 * object for each output pin of the cached step map item that matches the container's flow. The
 * pins are created unresolved, and their event names and argument infos are worked out on first
 * access.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System.Collections.Generic;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.FlowClassParts
{
    public class AppFlowCodeClassOutputPins
    {
        // --------- Members
        private readonly AppFlowClassContainer _Parent;

        // --------- Read-Write Properties
        public Dictionary<string, AppFlowCodeClassOutputPin> Collection { get; private set; }


        // ========================================================
        // --------------- Constructors -----------------------
        // ========================================================
        public AppFlowCodeClassOutputPins(AppFlowClassContainer parent)
        {
            this._Parent = parent;

            // Both the type name and the global-definition flag must match. First throws if no
            // cached step matches.
            AppStepMapItem step = Cache<List<AppStepMapItem>>
                .Value
                .Where(w => w.TypeName == _Parent.FlowMapItem.TypeName && w.IsGlobalDefined == _Parent.FlowMapItem.IsGlobalDefined)
                .First();

            this.Collection = new Dictionary<string, AppFlowCodeClassOutputPin>();
            AppFlowCodeClassOutputPin outputPinItem;

            foreach (AppPinItem pinItem in step.OutputPins.Values)
            {
                outputPinItem = new AppFlowCodeClassOutputPin(parent, pinItem.KeyName);
                // Keys are the pins' own key names, and Add throws if two pins share a key.
                this.Collection.Add(outputPinItem.PinKeyName, outputPinItem);
            }
        }
    }
}
