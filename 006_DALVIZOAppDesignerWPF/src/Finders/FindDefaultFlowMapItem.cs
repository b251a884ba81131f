namespace DALVIZO.AppDesigner.WPF.Finders
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DALVIZO.AppDesigner.Contracts.BaseClasses;
	using DALVIZO.AppDesigner.Contracts.DataTypes;

	public class FindDefaultFlowMapItem
	{
		/// <summary>
		/// Emits the first flow by TypeName, or null for an empty flow list, so the chart shows no
		/// flow; with no flow list nothing is emitted.
		/// </summary>
		public void DefaultInputPin()
		{
			if (Cache<List<AppFlowMapItem>>.Value != null)
			{
				List<AppFlowMapItem> tSortedAppFlowMapItems = Cache<List<AppFlowMapItem>>.Value.OrderBy(i => i.TypeName).ToList();
				this.DefaultOutputPin(tSortedAppFlowMapItems.FirstOrDefault());
			}
		}

		public event Action<AppFlowMapItem> DefaultOutputPin;
	}
}
