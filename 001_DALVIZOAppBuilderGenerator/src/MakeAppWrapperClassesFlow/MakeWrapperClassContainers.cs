/*
 * Opens and closes the region that holds all wrapper classes of one flow class. In between it
 * raises SingleWrapperClassContainerOutputPin once per wrapper, so the per-wrapper steps
 * subscribed to it write each class inside that region. The flow container then moves on through
 * DefaultOutputPin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.WrapperClassParts;

namespace DALVIZO.AppBuilder.Generator.MakeAppWrapperClassesFlow
{
	public class MakeWrapperClassContainers
	{
		//
		// Input
		//

		public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
		{
			if (flowClassContainer.WrapperClassContainers.Collection.Count > 0)
			{ // Make wrapper classes
				var appBuilderDefinition = AppBuilderDefinition.Instance;
				IList<string> outFileContent = appBuilderDefinition.FileContent;

				// The names are collected first so the region header can list every wrapper, e.g.
				// '#region Wrapper Classes: A, B'.
				List<string> wrapperClassNames = new List<string>();
				foreach (AppWrapperClassContainer wrapperClassContainer in flowClassContainer.WrapperClassContainers.Collection)
				{
					wrapperClassNames.Add(wrapperClassContainer.WrapperClassName);
				}
				outFileContent.Add("		#region Wrapper Classes: " + string.Join(", ", wrapperClassNames));

				foreach (AppWrapperClassContainer wrapperClassContainer in flowClassContainer.WrapperClassContainers.Collection)
				{
					// The handler has to finish writing the whole wrapper class before it returns,
					// because #endregion is appended right after this loop.
					SingleWrapperClassContainerOutputPin(wrapperClassContainer);
				}

				outFileContent.Add("		#endregion");
				outFileContent.Add(string.Empty);
			}

			DefaultOutputPin(flowClassContainer);
		}
		public event Action<AppFlowClassContainer> DefaultOutputPin;
		public event Action<AppWrapperClassContainer> SingleWrapperClassContainerOutputPin;
	}
}
