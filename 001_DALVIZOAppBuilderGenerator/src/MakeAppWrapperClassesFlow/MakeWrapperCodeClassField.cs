/*
 * Declares the field that holds the wrapped code class instance inside a wrapper class. Static
 * code classes get no field, since the generated calls on them go through the class name.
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
	public class MakeWrapperCodeClassField 
	{
		//
		// Input
		//

		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{
			AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
			IList<string> outFileContent = appBuilderDefinition.FileContent;

			if (wrapperClassContainer.CodeClassInfo.IsStatic == false)
			{
				// Prepared instances become a public auto-property that can be assigned from
				// outside, and the generated BuildInstances leaves them untouched. All others,
				// single instances included, become private fields set to null until
				// BuildInstances assigns them.
				if (wrapperClassContainer.FlowMapItem.IsPreparedInstance)
				{
					appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make code class field '{1}' with getter / setter because it's a prepared or single instance.",
						wrapperClassContainer.WrapperClassName, wrapperClassContainer.WrappedInstanceName));

					outFileContent.Add("			public " + wrapperClassContainer.CodeClassInfo.ClassName + " " + wrapperClassContainer.WrappedInstanceName + " { get; set; } // Prepared instance!");
				}
				else
				{
					appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make code class field '{1}'.",
						wrapperClassContainer.WrapperClassName, wrapperClassContainer.WrappedInstanceName));

					outFileContent.Add("			private " + wrapperClassContainer.CodeClassInfo.ClassName + " " + wrapperClassContainer.WrappedInstanceName + " = null;");
				}
				// The blank line is written only for non-static classes, so static wrappers get no
				// gap here.
				outFileContent.Add(string.Empty);
			}

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
