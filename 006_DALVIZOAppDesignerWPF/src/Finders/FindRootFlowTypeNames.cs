/*
 * Finds the flow type names that no flow uses as a step. It starts from every flow definition's
 * type name and strikes out each step type name, plus each wire-end step key that the flow does
 * not declare as a step. It then emits what is left. With flow A holding a step of type B, and
 * flow B holding no steps, the list [A, B] becomes [A].
 */
namespace DALVIZO.AppDesigner.WPF.Finders
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DALVIZO.AppDesigner.Contracts.DataTypes;

	public class FindRootFlowTypeNames
	{
		public void In()
		{
			List<String> rootFlowTypeNames = AppDefinition.Instance.FlowDefinitions.Values.Select(s => s.TypeName).ToList();
			foreach (AppFlowDefinition tAppFlowDefinition in AppDefinition.Instance.FlowDefinitions.Values)
			{
				// Remove all the step names
				foreach (AppStepDefinition tAppStepDefinition in tAppFlowDefinition.StepDefinitions.Values)
				{
					rootFlowTypeNames.Remove(tAppStepDefinition.TypeName);
				}
				// Other wires can be removed
				foreach (AppWireDefinition tAppWireDefinition in tAppFlowDefinition.WireDefinitions)
				{
					if (!String.IsNullOrEmpty(tAppWireDefinition.Source.StepKeyName))
					{
						if (!tAppFlowDefinition.StepDefinitions.ContainsKey(tAppWireDefinition.Source.StepKeyName))
						{
							rootFlowTypeNames.Remove(tAppWireDefinition.Source.StepKeyName);
						}
					}
					if (!String.IsNullOrEmpty(tAppWireDefinition.Target.StepKeyName))
					{
						if (!tAppFlowDefinition.StepDefinitions.ContainsKey(tAppWireDefinition.Target.StepKeyName))
						{
							rootFlowTypeNames.Remove(tAppWireDefinition.Target.StepKeyName);
						}
					}
				}
			}
			this.Out(rootFlowTypeNames);
		}

		public event Action<List<String>> Out;
	}
}
