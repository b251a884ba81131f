/*
 * Copies the edited remark's caption, position and size onto the remark at the same index in every
 * flow map of the parent step. This includes the existing item's own flow, and Out is then raised
 * with the existing item.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
	public class UpdateFlowRemarkItems
	{
		public event Action<AppFlowRemarkItem> Out;
		public void In(AppFlowRemarkItem existingItem, AppFlowRemarkItem editedItem)
		{
			AppFlowMapItem tParentFlowMapItem = existingItem.ParentFlowMapItem;
			// The list position is what links the copies, so every sibling flow must hold its
			// remarks in the same order and at least index + 1 of them.
			int index = tParentFlowMapItem.FlowRemarks.IndexOf(existingItem);
			AppStepMapItem parentStepMapItem = tParentFlowMapItem.ParentStepMapItem;

			foreach (var flowMapItem in parentStepMapItem.FlowMapItems)
			{
				var flowRemarkItem = flowMapItem.FlowRemarks[index];
				flowRemarkItem.Caption = editedItem.Caption;
				flowRemarkItem.Position.Left = editedItem.Position.Left;
				flowRemarkItem.Position.Top = editedItem.Position.Top;
				flowRemarkItem.Size.Height = editedItem.Size.Height;
				flowRemarkItem.Size.Width = editedItem.Size.Width;
			}

			Out(existingItem);
		}
	}
}
