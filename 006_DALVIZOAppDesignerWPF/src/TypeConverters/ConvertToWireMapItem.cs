using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;

namespace DALVIZO.AppDesigner.WPF.TypeConverters
{
    /// <summary>
    /// Passes a wire item on through Out. An item of another type, or null, is ignored.
    /// </summary>
    public class ConvertToWireMapItem
    {
        public event Action<AppWireMapItem> Out;

        public void Item(IItem instance)
        {
            AppWireMapItem wireMapItem = instance as AppWireMapItem;

            if (wireMapItem != null)
                Out(wireMapItem);
        }
    }
}
