/*
 * Copies an AppFlowRemarkItem and raises Out with the copy.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Cloners
{
    public class CloneFlowRemarkItem
    {
        public void In(AppFlowRemarkItem item)
        {
            // Position and Size get new objects with the copied values, so changing the copy's
            // coordinates leaves the source's objects untouched. Caption and ParentFlowMapItem are
            // assigned directly.
            AppFlowRemarkItem cloneFlowRemarkItem = new AppFlowRemarkItem()
            {
                Caption = item.Caption,
                ParentFlowMapItem = item.ParentFlowMapItem,

                Position = new AppAbsolutePosition()
                {
                    Left = item.Position.Left,
                    Top = item.Position.Top
                },

                Size = new AppSize()
                {
                    Height = item.Size.Height,
                    Width = item.Size.Width
                }
            };

            Out(cloneFlowRemarkItem);
        }

        public event Action<AppFlowRemarkItem> Out;
    }
}
