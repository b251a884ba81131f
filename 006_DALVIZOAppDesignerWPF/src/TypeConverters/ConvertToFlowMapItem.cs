using System;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;

namespace DALVIZO.AppDesigner.WPF.TypeConverters
{
    /// <summary>
    /// Finds the flow item that an item stands for or belongs to, and passes it on through Out.
    /// An input that leads to no flow item sends nothing.
    /// </summary>
    public class ConvertToFlowMapItem
    {
        public event Action<AppFlowMapItem> Out;

        /// <summary>
        /// Only a flow item passes; an item of another type, or null, is ignored.
        /// </summary>
        public void Item(IItem instance)
        {
            AppFlowMapItem flowMapItem = instance as AppFlowMapItem;

            if (flowMapItem != null)
                Out(flowMapItem);
        }

        public void MapItemBase(AppMapItemBase instance)
        {
            Item(instance as IItem);
        }

        /// <summary>
        /// A pin leads to the flow item that owns it; a pin of a step map item leads, like the
        /// step map item, to the first flow item it groups.
        /// </summary>
        public void PinItem(AppPinItem instance)
        {
            if (instance == null)
                return;

            if (instance.Parent is AppStepMapItem stepMapItem)
                StepMapItem(stepMapItem);
            else
                Item(instance.Parent as IItem);
        }

        /// <summary>
        /// A step map item leads to the first flow item it groups.
        /// </summary>
        public void StepMapItem(AppStepMapItem instance)
        {
            if (instance != null)
                Item(instance.FlowMapItems.FirstOrDefault());
        }

        /// <summary>
        /// A wire leads to the flow it is drawn in.
        /// </summary>
        public void WireMapItem(AppWireMapItem instance)
        {
            if (instance != null)
                Item(instance.Parent);
        }
    }
}
