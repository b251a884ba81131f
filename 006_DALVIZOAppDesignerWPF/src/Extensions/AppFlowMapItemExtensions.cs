/*
 * Collects the flow map items that stand for the same flow as a given one. A root flow stands
 * alone. Any other flow is matched among its parent step's flow items by its parent's type name
 * and its own key name.
 */
namespace DALVIZO.AppDesigner.WPF.Extensions
{
	using System.Collections.Generic;
	using System.Linq;
	using DALVIZO.AppDesigner.Contracts.BaseClasses;
	using DALVIZO.AppDesigner.Contracts.DataTypes;

	internal static class AppFlowMapItemExtensions
	{
		public static List<AppFlowMapItem> ToSimilarFlowMapItems(this AppFlowMapItem value)
		{
			List<AppFlowMapItem> tSimilarFlowMapItems;
			if (value.IsRootFlow)
			{
				tSimilarFlowMapItems = new List<AppFlowMapItem>();
				tSimilarFlowMapItems.Add(value);
			}
			else
			{
				tSimilarFlowMapItems = value.ParentStepMapItem.FlowMapItems.Where(w => w.ParentFlowMapItem.TypeName == value.ParentFlowMapItem.TypeName && w.KeyName == value.KeyName).ToList();
			}
			return tSimilarFlowMapItems;
		}
	}
}
