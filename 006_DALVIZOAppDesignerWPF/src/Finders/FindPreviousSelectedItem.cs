/*
 * Maps the previously selected item onto its counterpart in the flow now held in
 * Cache<AppFlowMapItem>, so a selection can survive the flow being charted again. ItemCacheIn must
 * run before TriggerIn, because TriggerIn reads the stored cache. Remarks are matched by position,
 * child flows by key name, pins by owner, direction and key name, and wires by the key names of
 * both ends. Any other item, or a failed match, emits null.
 */
namespace DALVIZO.AppDesigner.WPF.Finders
{
	using System;
	using System.Linq;
	using DALVIZO.AppDesigner.Contracts.BaseClasses;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using DALVIZO.AppDesigner.Contracts.Enumerators;
	using DALVIZO.AppDesigner.Contracts.Interfaces;
	using DALVIZO.AppDesigner.WPF.Caches;
	using DALVIZO.AppDesigner.WPF.FlowChartItems;

	public class FindPreviousSelectedItem
	{
		private ItemCache _ItemCache;

		public void ItemCacheIn(ItemCache itemCache)
		{
			this._ItemCache = itemCache;
		}

		public void TriggerIn()
		{
			IItem tItem = null;
			if (Cache<AppFlowMapItem>.Value != null && this._ItemCache.Value != null)
			{
				AppFlowMapItem tFlowMapItem = Cache<AppFlowMapItem>.Value;
				IItem tPreviousItem = this._ItemCache.Value;
				if (tPreviousItem is AppFlowRemarkItem)
				{
					AppFlowRemarkItem tPreviousFlowRemarkItem = (AppFlowRemarkItem)tPreviousItem;
					// A remark is matched by its index in its old parent's remark list: index 2
					// picks the current flow's third remark, or nothing if the flow has only two.
					var tIndex = tPreviousFlowRemarkItem.ParentFlowMapItem.FlowRemarks.IndexOf(tPreviousFlowRemarkItem);
					if (tIndex < tFlowMapItem.FlowRemarks.Count) tItem = tFlowMapItem.FlowRemarks[tIndex];
				}
				else if (tPreviousItem is AppFlowMapItem)
				{
					AppFlowMapItem tPreviousFlowMapItem = (AppFlowMapItem)tPreviousItem;
					if (tFlowMapItem.Children.ContainsKey(tPreviousFlowMapItem.KeyName)) tItem = tFlowMapItem.Children[tPreviousFlowMapItem.KeyName];
				}
				else if (tPreviousItem is AppPinItem)
				{
					AppPinItem tPreviousPinItem = (AppPinItem)tPreviousItem;
					// A pin whose parent has the current flow's key is one of the flow's own pins.
					// Otherwise it belongs to a child step, which is found by key before its pins
					// are searched.
					if (tPreviousPinItem.Parent.KeyName == tFlowMapItem.KeyName)
					{
						if (tPreviousPinItem.Direction == Directions.In && tFlowMapItem.InputPins.ContainsKey(tPreviousPinItem.KeyName)) tItem = tFlowMapItem.InputPins[tPreviousPinItem.KeyName];
						else if (tPreviousPinItem.Direction == Directions.Out && tFlowMapItem.OutputPins.ContainsKey(tPreviousPinItem.KeyName)) tItem = tFlowMapItem.OutputPins[tPreviousPinItem.KeyName];
					}
					else if (tFlowMapItem.Children.ContainsKey(tPreviousPinItem.Parent.KeyName))
					{
						var tParent = tFlowMapItem.Children[tPreviousPinItem.Parent.KeyName];
						if (tPreviousPinItem.Direction == Directions.In && tParent.InputPins.ContainsKey(tPreviousPinItem.KeyName)) tItem = tParent.InputPins[tPreviousPinItem.KeyName];
						else if (tPreviousPinItem.Direction == Directions.Out && tParent.OutputPins.ContainsKey(tPreviousPinItem.KeyName)) tItem = tParent.OutputPins[tPreviousPinItem.KeyName];
					}
				}
				else if (tPreviousItem is AppWireMapItem)
				{
					AppWireMapItem tWireMapItem = (AppWireMapItem)tPreviousItem;
					tItem = tFlowMapItem.WireItems.FirstOrDefault(w => w.Source.KeyName == tWireMapItem.Source.KeyName & w.Target.KeyName == tWireMapItem.Target.KeyName);
				}
			}
			this.Out(tItem);
		}

		public event Action<IItem> Out;
	}
}
