namespace DALVIZO.AppDesigner.WPF.Finders
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DALVIZO.AppDesigner.Contracts.BaseClasses;
	using DALVIZO.AppDesigner.Contracts.DataTypes;

	/// <summary>
	/// After the flow list is reloaded, finds the flow map that follows the same key path as the
	/// earlier selection, as deep as it still exists.
	/// </summary>
	public class FindPreviousSelectedFlowMapItem
	{
		public void In()
		{
			AppFlowMapItem tPreviousFlowMapItem = Cache<AppFlowMapItem>.Value;
			AppFlowMapItem tNewSelectedFlowMapItem = null;
			if (tPreviousFlowMapItem != null)
			{
				List<AppFlowMapItem> tPreviousAppFlowMapItems = new List<AppFlowMapItem>();
				AppFlowMapItem tItem = tPreviousFlowMapItem;
				// Record all
				while (tItem != null)
				{
					// Inserting at the front orders the path from root down to the earlier
					// selection.
					tPreviousAppFlowMapItems.Insert(0, tItem);
					tItem = tItem.ParentFlowMapItem;
				}
				// Temp AppFlowMapItem
				AppFlowMapItem tTempFlowMapItem = new AppFlowMapItem(null);
				// Add the flows as children
				foreach (AppFlowMapItem flowMapItem in Cache<List<AppFlowMapItem>>.Value)
				{
					// Holder whose children are the top-level flows, so the path walk can start at
					// a uniform level; duplicate KeyNames would make Add throw.
					tTempFlowMapItem.Children.Add(flowMapItem.KeyName, flowMapItem);
				}
				// Loop trough all KeyNames
				for (Int32 i = 0; i < tPreviousAppFlowMapItems.Count; i++)
				{
					// If there's a child the have the corresponding key, use that otherwise break
					if (tTempFlowMapItem.Children.ContainsKey(tPreviousAppFlowMapItems[i].KeyName))
					{
						tNewSelectedFlowMapItem = tTempFlowMapItem.Children[tPreviousAppFlowMapItems[i].KeyName];
						tTempFlowMapItem = tTempFlowMapItem.Children[tPreviousAppFlowMapItems[i].KeyName];
					}
					else
					{
						// Stops at the first missing key, keeping the deepest match found so far.
						break;
					}
				}
			}
			// With no match, or when nothing was charted before, falls back to the first flow by
			// TypeName, or null if the list is empty.
			if (tNewSelectedFlowMapItem == null) tNewSelectedFlowMapItem = Cache<List<AppFlowMapItem>>.Value.OrderBy(i => i.TypeName).ToList().FirstOrDefault();
			// With nothing charted before and no flow now there is no chart to change.
			if (tPreviousFlowMapItem != null || tNewSelectedFlowMapItem != null) this.Out(tNewSelectedFlowMapItem);
		}

		public event Action<AppFlowMapItem> Out;
	}
}
