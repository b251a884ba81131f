using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;

namespace DALVIZO.AppDesigner.WPF.TypeConverters
{
    /// <summary>
    /// Passes a step map item on through Out. An item of another type, or null, is ignored.
    /// </summary>
    public class ConvertToStepMapItem
    {
        public event Action<AppStepMapItem> Out;

        public void Item(IItem instance)
        {
            AppStepMapItem stepMapItem = instance as AppStepMapItem;

            if (stepMapItem != null)
                Out(stepMapItem);
        }

        public void MapItemBaseInputPin(AppMapItemBase instance)
        {
            Item(instance as IItem);
        }
    }
}
