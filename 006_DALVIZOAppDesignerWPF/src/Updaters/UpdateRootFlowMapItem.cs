/*
 * Copies only the type name from the edited flow onto the existing one, then raises Out with the
 * existing flow.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
    public class UpdateRootFlowMapItem
    {
        public event Action<AppFlowMapItem> Out;

        public void In(AppFlowMapItem existingItem, AppFlowMapItem editedItem)
        {
            existingItem.TypeName = editedItem.TypeName;

            this.Out(existingItem);
        }
    }
}
