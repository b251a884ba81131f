/*
 * Pin node for the wire map tree. It adds nothing to its base and hands the pin item straight to
 * PinItemTreeViewItemBase.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{

#region *** Business-Logic ***
    public class WireMapPinTreeViewItem : PinItemTreeViewItemBase
    {

    #region *** Construction and Destruction ***

        public WireMapPinTreeViewItem(AppPinItem pinItem) : base(pinItem)
        {

        }

    #endregion

    }

#endregion

}
