/*
 * Writes the field declarations for the code class instances that a flow class holds, appending
 * generated C# lines to the shared FileContent list of the AppBuilderDefinition singleton. It is
 * one link in a chain of steps: DefaultInputPin takes the flow class container, writes a region
 * only when there are code class fields, and then hands the unchanged container on through
 * DefaultOutputPin.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
	public class MakeCodeClassFields
	{
		public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
		{ // Every Flowstep-FlowMapItem must have their own code class instance.
			// Because they can only exists once within one AppFlow because they are not multible instantiable.
			if (flowClassContainer.CodeClassFields.Collection.Count > 0)
			{
				AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
				IList<string> outFileContent = appBuilderDefinition.FileContent;

				outFileContent.Add("		#region Code class fields found in your assemblies");
				foreach (KeyValuePair<AppFlowMapItem, AppCodeClassInfo> instanceItem in flowClassContainer.CodeClassFields.Collection)
				{
					// Prepared instances that are not also single instances become public
					// auto-properties, so code outside the flow class can assign them. Every other
					// entry, single instances included, becomes a private field initialized to
					// null.
					if (instanceItem.Key.IsPreparedInstance && !instanceItem.Key.IsSingleInstance)
					{
						appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make code class field '{1}' with getter / setter because it's a prepared or single instance.",
							flowClassContainer.FlowClassName, instanceItem.Key.ToInstanceNameString()));

						outFileContent.Add("		/// <summary>" + instanceItem.Key.ToInstanceNameString() + " is a prepared instance!");
						outFileContent.Add("		/// </summary>");
						outFileContent.Add("		public " + instanceItem.Value.ClassName + " " + instanceItem.Key.ToInstanceNameString() + " { get; set; }");
					}
					else
					{
						appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make code class field '{1}'.",
							flowClassContainer.FlowClassName, instanceItem.Key.ToInstanceNameString()));

						outFileContent.Add("		private " + instanceItem.Value.ClassName + " " + instanceItem.Key.ToInstanceNameString() + " = null;");
					}
				}
				outFileContent.Add("		#endregion");
				outFileContent.Add(string.Empty);
			}

			DefaultOutputPin(flowClassContainer);
		}
		/// <summary>
		/// Raised with the unchanged container after the lines are written. It is invoked without a
		/// null check, so a handler must be subscribed before input arrives.
		/// </summary>
		public event Action<AppFlowClassContainer> DefaultOutputPin;
	}
}
