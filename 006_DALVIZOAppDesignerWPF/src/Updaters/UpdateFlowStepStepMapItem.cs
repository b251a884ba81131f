/*
 * Sets one type name on every flow map that belongs to a step map, re-keying each in its parent's
 * Children dictionary. Any wire in that parent whose source or target step key equals the old key
 * gets the new one, and Out is then raised with the step map item.
 */
using System;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
	public class UpdateFlowStepStepMapItem
	{
		public event Action<AppStepMapItem> Out;
		public void In(AppStepMapItem item, AppStepMapItem values)
		{
			foreach (AppFlowMapItem tFlowMapItem in item.FlowMapItems)
			{
				string tOldWireStepKeyName = tFlowMapItem.KeyName;
				// Removal uses the key from before TypeName changes, since KeyName may follow the
				// type name.
				tFlowMapItem.ParentFlowMapItem.Children.Remove(tFlowMapItem.KeyName);

				tFlowMapItem.TypeName = values.TypeName;
				// When the new key is already taken, the item is left out of Children rather than
				// replacing the other entry.
				if (!tFlowMapItem.ParentFlowMapItem.Children.ContainsKey(tFlowMapItem.KeyName))
					tFlowMapItem.ParentFlowMapItem.Children.Add(tFlowMapItem.KeyName, tFlowMapItem);

				var tNewWireStepKeyName = tFlowMapItem.KeyName;
				// An unchanged key means the wires stay as they are.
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

			Out(item);
		}
	}
}
