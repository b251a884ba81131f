/*
 * Copies the type name onto the step's first flow, which throws if the step has none, then raises
 * Out with the step.
 */
using System;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
    public class UpdateRootStepMapItem
    {
        public event Action<AppStepMapItem> Out;

        public void In(AppStepMapItem item, AppStepMapItem value)
        {
            item.FlowMapItems.First().TypeName = value.TypeName;

            this.Out(item);
        }
    }
}
