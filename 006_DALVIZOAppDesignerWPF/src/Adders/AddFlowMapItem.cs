using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Preparers;

namespace DALVIZO.AppDesigner.WPF.Adders
{
    /// <summary>
    /// This class adds flow items. New flow steps and code steps are copied to every sibling flow
    /// of the parent step, and root flows go into the cached list.
    /// </summary>
    public class AddFlowMapItem
    {
        /// <summary>
        /// Flows the map item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void FlowMapItem(AppFlowMapItem item)
        {
            // Root flows are checked first, so an item flagged as both root and flow step is
            // treated as a root flow.
            if (item.IsRootFlow) NewRootFlowItem(item);
            else if (item.IsFlowStep) NewFlowStepItem(item);
            else NewCodeStepItem(item);
        }

        /// <summary>
        /// News the code step item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void NewCodeStepItem(AppFlowMapItem item)
        {
            var parent = item.ParentFlowMapItem;
            // The original item is added under its own parent. Each sibling flow gets a new item
            // built from the same type and custom name.
            foreach (AppFlowMapItem item0 in item.ParentFlowMapItem.ParentStepMapItem.FlowMapItems)
            {
                if (item0 == parent)
                {
                    // Children is keyed by KeyName, so a key that already exists in this flow will
                    // make the add fail.
                    item0.Children.Add(item.KeyName, item);
                    continue;
                }
                var codeStepItem = new AppFlowMapItem(item0, item.TypeName, item.CustomName)
                {
                    IsGlobalDefined = item.IsGlobalDefined,
                    IsPreparedInstance = item.IsPreparedInstance,
                    IsSingleInstance = item.IsSingleInstance,
                    Pattern = item.Pattern,
                    PatternParameters = item.PatternParameters
                };
                // Position and size are copied into new objects, so moving a copy does not move
                // the original.
                codeStepItem.Position = new AppAbsolutePosition { Left = item.Position.Left, Top = item.Position.Top };
                codeStepItem.Size = new AppSize { Height = item.Size.Height, Width = item.Size.Width };

                item0.Children.Add(codeStepItem.KeyName, codeStepItem);
            }
            // Out is raised once, for the original item, and not for its copies.
            Out(item);
        }

        /// <summary>
        /// News the flow step item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void NewFlowStepItem(AppFlowMapItem item)
        {
            var parent = item.ParentFlowMapItem;
            foreach (AppFlowMapItem item0 in item.ParentFlowMapItem.ParentStepMapItem.FlowMapItems)
            {
                if (item0 == parent)
                {
                    item0.Children.Add(item.KeyName, item);
                    continue;
                }
                // Each sibling flow gets a deep copy with the flow's steps, pins, wires and remarks,
                // so every place of the flow holds the same content as the text.
                var flowStepItem = PrepareNewFlowMapItem.GetDeepClone(item0, item);

                item0.Children.Add(flowStepItem.KeyName, flowStepItem);
            }
            Out(item);
        }

        /// <summary>
        /// News the root flow item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void NewRootFlowItem(AppFlowMapItem item)
        {
            // Root flows are not copied to any siblings. They are only appended to the shared
            // cached list.
            Cache<List<AppFlowMapItem>>.Value.Add(item);
            Out(item);
        }

        /// <summary>
        /// Outs the specified item.
        /// </summary>
        public event System.Action<AppFlowMapItem> Out;
    }
}
