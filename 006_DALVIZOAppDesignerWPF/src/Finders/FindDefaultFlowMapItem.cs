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
		/// Emits the first flow by TypeName; with no or empty flow list nothing is emitted.
		/// </summary>
		public void DefaultInputPin()
		{
			if (Cache<List<AppFlowMapItem>>.Value != null && Cache<List<AppFlowMapItem>>.Value.Count != 0)
			{
				List<AppFlowMapItem> tSortedAppFlowMapItems = Cache<List<AppFlowMapItem>>.Value.OrderBy(i => i.TypeName).ToList();
				this.DefaultOutputPin(tSortedAppFlowMapItems[0]);
			}
		}

		public event Action<AppFlowMapItem> DefaultOutputPin;
	}
}
