/*
 * Creates a new AppPinItem from only the source's parent, direction and key name, and raises
 * DefaultOutputPin with it.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Cloners
{
    public class ClonePinItem
    {
        public void DefaultInputPin(AppPinItem item)
        {
            this.DefaultOutputPin(new AppPinItem(item.Parent, item.Direction, item.KeyName));
        }

        public event Action<AppPinItem> DefaultOutputPin;
    }
}
