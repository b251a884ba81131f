/*
 * Passes a step map item on to Out only when it is of the requested kind: a code step that is
 * neither a flow step nor a root flow, a non-root flow step, or a root flow. Unlike the flow map
 * filter, a null item throws ArgumentNullException.
 */
namespace DALVIZO.AppDesigner.WPF.Filters
{
	using System;
	using DALVIZO.AppDesigner.Contracts.DataTypes;

	public class FilterStepMapItem
	{
		public void PassIsCodeStepItemThrough(AppStepMapItem item)
		{
			if (item != null)
			{
				if (!item.IsFlowStep && !item.IsRootFlow) this.Out(item);
			}
			else throw new ArgumentNullException("item");
		}

		public void PassIsFlowStepItemThrough(AppStepMapItem item)
		{
			if (item != null)
			{
				if (item.IsFlowStep && !item.IsRootFlow) this.Out(item);
			}
			else throw new ArgumentNullException("item");
		}

		public void PassIsRootFlowItemThrough(AppStepMapItem item)
		{
			if (item != null)
			{
				if (item.IsRootFlow) this.Out(item);
			}
			else throw new ArgumentNullException("item");
		}

		public event Action<AppStepMapItem> Out;
	}
}
