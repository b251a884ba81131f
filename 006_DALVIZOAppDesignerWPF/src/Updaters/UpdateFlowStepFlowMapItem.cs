/*
 * Applies an edited type name to every flow map under the existing item's step and copies the
 * custom name to matching counterparts. Each one is re-keyed in its parent's Children dictionary,
 * and the wires that used its old key are moved to the new key before Out is raised.
 */
using System;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
	public class UpdateFlowStepFlowMapItem
	{
		public event Action<AppFlowMapItem> Out;
		public void In(AppFlowMapItem existingItem, AppFlowMapItem editedItem)
		{
			string tOldWireStepKeyName;
			AppStepMapItem tStepMapItem = existingItem.ParentStepMapItem;
			// The key is captured before the loop because existingItem may be one of the looped
			// items and its KeyName can change once TypeName is set.
			string tOldFlowMapItemKey = existingItem.KeyName;

			foreach (var tFlowMapItem in tStepMapItem.FlowMapItems)
			{
				tOldWireStepKeyName = tFlowMapItem.KeyName;
				// Removed under the old key first, because setting TypeName can change KeyName, as
				// the comparison below checks.
				tFlowMapItem.ParentFlowMapItem.Children.Remove(tFlowMapItem.KeyName);

				// CustomName goes only to counterparts whose parent has the same type name and
				// whose key equals the original key.
				if (tFlowMapItem.ParentFlowMapItem.TypeName == existingItem.ParentFlowMapItem.TypeName
					&& tFlowMapItem.KeyName == tOldFlowMapItemKey)
				{
					tFlowMapItem.CustomName = editedItem.CustomName;
				}

				tFlowMapItem.TypeName = editedItem.TypeName;
				// If another child already holds the new key, this item is not re-added and stays
				// out of Children.
				if (!tFlowMapItem.ParentFlowMapItem.Children.ContainsKey(tFlowMapItem.KeyName))
					tFlowMapItem.ParentFlowMapItem.Children.Add(tFlowMapItem.KeyName, tFlowMapItem);

				var tNewWireStepKeyName = tFlowMapItem.KeyName;
				// Wires are re-pointed only when the key really changed; both the source and the
				// target ends are rewritten.
				if (tOldWireStepKeyName != tNewWireStepKeyName)
				{
					foreach (var tOldWire in tFlowMapItem.ParentFlowMapItem.WireItems
						.Where(w => w.Source.StepKeyName == tOldWireStepKeyName).ToList())
					{
						tOldWire.Source.StepKeyName = tNewWireStepKeyName;
					}

					foreach (var tOldWire in tFlowMapItem.ParentFlowMapItem.WireItems
						.Where(w => w.Target.StepKeyName == tOldWireStepKeyName).ToList())
					{
						tOldWire.Target.StepKeyName = tNewWireStepKeyName;
					}
				}
			}

			Out(existingItem);
		}
	}
}
