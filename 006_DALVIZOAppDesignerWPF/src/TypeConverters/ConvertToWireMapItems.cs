using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.TypeConverters
{
    /// <summary>
    /// Collects the wires that leave the same pin as the given wire, in their current order within
    /// the flow, so that they can be reordered together.
    /// </summary>
    public class ConvertToWireMapItems
    {
        public event Action<IList<AppWireMapItem>> Out;

        public void WireMapItem(AppWireMapItem instance)
        {
            var wireMapItems = instance.Parent.WireItems.Where(w =>
                w.Source.StepKeyName == instance.Source.StepKeyName &&
                w.Source.PinKeyName == instance.Source.PinKeyName).ToList();

            Out(wireMapItems);
        }
    }
}
