/*
 * Routes an item to PassThroughOut when it is not null; otherwise it raises FilteredOut with the
 * null.
 */
namespace DALVIZO.AppDesigner.WPF.Filters
{
	using System;
	using DALVIZO.AppDesigner.Contracts.Enumerators;
	using DALVIZO.AppDesigner.Contracts.Interfaces;

	public class FilterItem
	{
		public void PassIsNotNullThrough(IItem item)
		{
			if (item != null) this.PassThroughOut(item);
			else this.FilteredOut(item);
		}

		public event Action<IItem> PassThroughOut;

		public event Action<IItem> FilteredOut;
	}
}
