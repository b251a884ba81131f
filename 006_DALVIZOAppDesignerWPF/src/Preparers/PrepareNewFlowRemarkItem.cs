/*
 * Builds a default remark item attached to the cached flow map item, which may be null, and hands
 * it to Out without storing it.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Windows.Automation.Peers;
using DALVIZO.AppDesigner.Contracts.BaseClasses;

namespace DALVIZO.AppDesigner.WPF.Preparers
{
    public class PrepareNewFlowRemarkItem
    {
        public void In()
        {
            // Fixed defaults: the remark sits 10 from the left and top, and is 80 wide and 40
            // high.
            Out.Invoke(new AppFlowRemarkItem()
            {
                Caption = "Remark of the flow",
                ParentFlowMapItem = Cache<AppFlowMapItem>.Value, 
                Position = new AppAbsolutePosition() { Left = 10, Top = 10 }, 
                Size = new AppSize() { Height = 40, Width = 80 }
            });
        }

        #region Events

        public event Action<AppFlowRemarkItem> Out;
        #endregion Events
    }
}
