/*
 * Starts a wrapper class by writing its 'public class' line and opening brace.
 * MakeWrapperClassFooter later writes the matching closing brace.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.Helpers;
using System;
using System.Collections.Generic;
using DALVIZO.AppBuilder.Generator.WrapperClassParts;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppWrapperClassesFlow
{
	public class MakeWrapperClassHeader
	{
		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{
			AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
			appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make header ...", wrapperClassContainer.WrapperClassName));

			IList<string> outFileContent = appBuilderDefinition.FileContent;

			// The class line is indented two tabs, nested inside the flow class, while the members
			// written by the other wrapper steps use three.
			outFileContent.Add("		public class " + wrapperClassContainer.WrapperClassName);
			outFileContent.Add("		{");

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
