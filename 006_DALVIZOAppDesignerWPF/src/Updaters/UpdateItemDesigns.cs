/*
 * Spreads a layout change of one item to its counterparts in the other flow maps of the same step
 * map, then raises Out with the item. Item dispatches on runtime type to one of four static
 * copiers, and any other type throws before Out. Flow maps find counterparts by parent type name
 * and key, remarks and wires by list index, and pins by pin key. Pin items take one of two paths,
 * depending on whether their flow is the one open in Cache<FlowChart>.Value.FlowMapItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.WPF.FlowChartItems;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
	public class UpdateItemDesigns
	{
		public event Action<IItem> Out;

		public void Item(IItem instance)
		{
			if (instance is AppFlowMapItem)
				FlowMapItem((AppFlowMapItem)instance);
			else if (instance is AppFlowRemarkItem)
				FlowRemarkItem((AppFlowRemarkItem)instance);
			else if (instance is AppPinItem)
				FlowPinItem((AppPinItem)instance);
			else if (instance is AppWireMapItem)
				FlowWireMapItem((AppWireMapItem)instance);
			else
				throw new NotSupportedException();

			Out(instance);
		}

		/// <summary>
		/// The instance itself can be in the list, and then its values are simply copied onto
		/// themselves.
		/// </summary>
		static void FlowMapItem(AppFlowMapItem instance)
		{
			foreach (var tFlowMapItem in instance.ParentStepMapItem.FlowMapItems)
			{
				if (tFlowMapItem.ParentFlowMapItem.TypeName == instance.ParentFlowMapItem.TypeName
					&& tFlowMapItem.KeyName == instance.KeyName)
				{
					tFlowMapItem.Position.Left = instance.Position.Left;
					tFlowMapItem.Position.Top = instance.Position.Top;

					tFlowMapItem.Size.Height = instance.Size.Height;
					tFlowMapItem.Size.Width = instance.Size.Width;
				}
			}
		}

		static void FlowPinItem(AppPinItem pinItem)
		{
			if (pinItem.Parent is AppFlowMapItem)
			{
				var tFlowMapItem = (AppFlowMapItem)pinItem.Parent;

				// The pin's own flow is the open chart, so its flow-canvas position and caption
				// position go to every other flow map of the step. The pin is looked up without a
				// ContainsKey check, so each sibling must have it.
				if (Cache<FlowChart>.Value.FlowMapItem == tFlowMapItem)
				{
					foreach (AppFlowMapItem tAppFlowMapItem in tFlowMapItem.ParentStepMapItem.FlowMapItems.Where(w => w != tFlowMapItem).ToList())
					{
						AppPinItem tItem;

						switch (pinItem.Direction)
						{
							case Directions.In:
								tItem = tAppFlowMapItem.InputPins[pinItem.KeyName];
								break;
							case Directions.Out:
								tItem = tAppFlowMapItem.OutputPins[pinItem.KeyName];
								break;
							default:
								throw new ArgumentOutOfRangeException("pinItem", "This direction is not possible!");
						}

						tItem.FlowPinPosition.Left = pinItem.FlowPinPosition.Left;
						tItem.FlowPinPosition.Top = pinItem.FlowPinPosition.Top;

						tItem.FlowPinCaptionPosition.Left = pinItem.FlowPinCaptionPosition.Left;
						tItem.FlowPinCaptionPosition.Top = pinItem.FlowPinCaptionPosition.Top;
					}
				}
				else
				{
					// Otherwise the pin sits on a step inside another flow. Each other flow map of
					// the grandparent step map is searched for a child with the same key, and its
					// step-side pin position and caption are updated.
					foreach (var key in tFlowMapItem.ParentFlowMapItem.ParentStepMapItem.FlowMapItems.Where(w => w != tFlowMapItem.ParentFlowMapItem).ToList())
					{
						if (key.Children.ContainsKey(tFlowMapItem.KeyName))
						{
							var tAppFlowMapItem = key.Children[tFlowMapItem.KeyName];

							AppPinItem tItem = null;

							switch (pinItem.Direction)
							{
								case Directions.In:
									if (tAppFlowMapItem.InputPins.ContainsKey(pinItem.KeyName))
										tItem = tAppFlowMapItem.InputPins[pinItem.KeyName];
									break;
								case Directions.Out:
									if (tAppFlowMapItem.OutputPins.ContainsKey(pinItem.KeyName))
										tItem = tAppFlowMapItem.OutputPins[pinItem.KeyName];
									break;
								default:
									throw new ArgumentOutOfRangeException("pinItem", "This direction is not possible!");
							}

							// A sibling that lacks the child or the pin is skipped without error.
							if (tItem != null)
							{
								tItem.StepPinPosition.Edge = pinItem.StepPinPosition.Edge;
								tItem.StepPinPosition.Offset = pinItem.StepPinPosition.Offset;

								tItem.StepPinCaptionPosition.Left = pinItem.StepPinCaptionPosition.Left;
								tItem.StepPinCaptionPosition.Top = pinItem.StepPinCaptionPosition.Top;
							}
						}
					}
				}
			}
			else
				throw new ArgumentOutOfRangeException("pinItem", "UpdateFlowMapItems.FlowPinItem");
		}

		/// <summary>
		/// Works like UpdateFlowRemarkItems, except that the source flow itself is excluded.
		/// </summary>
		static void FlowRemarkItem(AppFlowRemarkItem instance)
		{
			AppFlowMapItem tParentFlowMapItem = instance.ParentFlowMapItem;
			int index = tParentFlowMapItem.FlowRemarks.IndexOf(instance);
			AppStepMapItem parentStepMapItem = tParentFlowMapItem.ParentStepMapItem;

			foreach (var flowMapItem in parentStepMapItem.FlowMapItems.Where(w => w != tParentFlowMapItem).ToList())
			{
				var flowRemarkItem = flowMapItem.FlowRemarks[index];
				flowRemarkItem.Caption = instance.Caption;
				flowRemarkItem.Position.Left = instance.Position.Left;
				flowRemarkItem.Position.Top = instance.Position.Top;
				flowRemarkItem.Size.Height = instance.Size.Height;
				flowRemarkItem.Size.Width = instance.Size.Width;
			}
		}

		static void FlowWireMapItem(AppWireMapItem wireMapItem)
		{
			AppFlowMapItem tParentFlowMapItem = wireMapItem.Parent;
			// Wires are matched by their index in WireItems, so the sibling flows must keep the
			// same wire order.
			int index = tParentFlowMapItem.WireItems.IndexOf(wireMapItem);
			AppStepMapItem parentStepMapItem = tParentFlowMapItem.ParentStepMapItem;

			foreach (var flowMapItem in parentStepMapItem.FlowMapItems.Where(w => w != tParentFlowMapItem).ToList())
			{
				var wireItem = flowMapItem.WireItems[index];
				wireItem.Caption = wireMapItem.Caption;
				wireItem.CaptionPosition.Left = wireMapItem.CaptionPosition.Left;
				wireItem.CaptionPosition.Top = wireMapItem.CaptionPosition.Top;
				// A fresh list with new position objects is built, so counterpart wires share
				// neither the list nor the points with the source wire.
				wireItem.Points = new List<AppAbsolutePosition>();
				foreach (var refPoint in wireMapItem.Points)
				{
					wireItem.Points.Add(
						new AppAbsolutePosition
						{
							Left = refPoint.Left,
							Top = refPoint.Top
						});
				}
			}
		}
	}
}
