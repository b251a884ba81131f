/*
 * Passes a flow map item on to Out only when it is of the requested kind: a code step (not a flow
 * step), a non-root flow step, or a root flow. Null items are dropped without an error.
 */
namespace DALVIZO.AppDesigner.WPF.Filters
{
	using System;
	using DALVIZO.AppDesigner.Contracts.DataTypes;

	public class FilterFlowMapItem
	{
		public void PassIsCodeStepItemThrough(AppFlowMapItem item)
		{
			if (item != null)
			{
				if (!item.IsFlowStep) this.Out(item);
			}
		}

		public void PassIsFlowStepItemThrough(AppFlowMapItem item)
		{
			if (item != null)
			{
				if (item.IsFlowStep && !item.IsRootFlow) this.Out(item);
			}
		}

		public void PassIsRootFlowItemThrough(AppFlowMapItem item)
		{
			if (item != null)
			{
				if (item.IsRootFlow) this.Out(item);
			}
		}

		public event Action<AppFlowMapItem> Out;
	}
}
