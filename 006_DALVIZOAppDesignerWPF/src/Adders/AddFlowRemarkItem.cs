using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System.Drawing;

namespace DALVIZO.AppDesigner.WPF.Adders
{
    /// <summary>
    /// Adding a remark to one flow also adds a copy to every sibling flow of the same step.
    /// </summary>
    public class AddFlowRemarkItem
    {
        /// <summary>
        /// Adds the specified item to an target
        /// </summary>
        /// <param name="item">The item.</param>
        public void In(AppFlowRemarkItem item)
        {
            // The original item goes only to its own flow. The siblings receive new instances with
            // copied position and size values.
            item.ParentFlowMapItem.FlowRemarks.Add(item);

            // add a copy to the other flows of the step too
            foreach (AppFlowMapItem children in item.ParentFlowMapItem.ParentStepMapItem.FlowMapItems)
            {
                if (children != item.ParentFlowMapItem)
                {
                    children.FlowRemarks.Add(
                        new AppFlowRemarkItem
                        {
                            Caption = item.Caption,
                            ParentFlowMapItem = children,
                            Position = new AppAbsolutePosition { Left = item.Position.Left, Top = item.Position.Top },
                            Size = new AppSize {Height = item.Size.Height, Width = item.Size.Width}
                        });
                }
            }
            // Out is raised only for the original item, after all of its copies have been added.
            Out(item);
        }

        /// <summary>
        /// Outs the specified item.
        /// </summary>
        public event System.Action<AppFlowRemarkItem> Out;
    }
}
