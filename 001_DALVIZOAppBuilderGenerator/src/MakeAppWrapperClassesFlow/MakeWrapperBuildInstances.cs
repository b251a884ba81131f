/*
 * Emits the BuildInstances(AppBuilder) method of a wrapper class, which decides how the wrapped
 * code class field gets its value. Static types get no assignment, and single instances are copied
 * from appBuilder.SingleInstances. Prepared instances are left for the caller to fill, and
 * anything else is created with its parameterless constructor. Afterwards the container is passed
 * on through DefaultOutputPin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.WrapperClassParts;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppWrapperClassesFlow
{
	public class MakeWrapperBuildInstances
	{
		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{ // Build Instances(AppBuilder appBuilder)
			var appBuilderDefinition = AppBuilderDefinition.Instance;
			IList<string> outFileContent = appBuilderDefinition.FileContent;

			outFileContent.Add("			#region Build Instances(AppBuilder)");
			outFileContent.Add("			public void BuildInstances(AppBuilder appBuilder)");
			outFileContent.Add("			{");
			// Static is checked first, so a static code class gets only the comment line, whatever
			// its single or prepared flags say.
			if (wrapperClassContainer.CodeClassInfo.IsStatic)
				outFileContent.Add("				// No instance creation because wrapped type is static.");
			else
			{
				// Single instance wins over prepared instance when both flags are set. The
				// generated line reads from a SingleInstances property named exactly like the
				// wrapped instance field.
				if (wrapperClassContainer.FlowMapItem.IsSingleInstance)
				{
					appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make build instance of code class field '{1}' by taking instance from single instances.",
						wrapperClassContainer.WrapperClassName, wrapperClassContainer.WrappedInstanceName));

					outFileContent.Add("				// No instance creation because it's a single instance.");
					outFileContent.Add("				" + wrapperClassContainer.WrappedInstanceName + " = appBuilder.SingleInstances." + wrapperClassContainer.WrappedInstanceName + ";");
				}
				else if (wrapperClassContainer.FlowMapItem.IsPreparedInstance)
				{ // Nothing to do. The caller has filled the instance with a prepaired one.
					outFileContent.Add("				// No instance creation because it's a prepared instance.");
				}
				else
				{
					appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make build instance of code class field '{1}'.",
						wrapperClassContainer.WrapperClassName, wrapperClassContainer.WrappedInstanceName));

					// The generated 'new ClassName()' compiles only if the code class has an
					// accessible parameterless constructor.
					outFileContent.Add("				" + wrapperClassContainer.WrappedInstanceName + " = new " + wrapperClassContainer.CodeClassInfo.ClassName + "();");
				}
			}

			outFileContent.Add("			}");
			outFileContent.Add("			#endregion");
			outFileContent.Add(string.Empty);

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
