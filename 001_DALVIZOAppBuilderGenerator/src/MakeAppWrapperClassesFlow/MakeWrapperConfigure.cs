/*
 * Adds a Configure(object value) method to a wrapper class, but only when
 * WrappedClassIsToConfigure is set. The method forwards the value to the wrapped instance. The
 * container is passed on through DefaultOutputPin either way.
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
	public class MakeWrapperConfigure
	{
		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{
			AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
			IList<string> outFileContent = appBuilderDefinition.FileContent;

			// Make configure if wrapped class is to configure
			if (wrapperClassContainer.WrappedClassIsToConfigure)
			{
				appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make configure of code class field '{1}'.",
					wrapperClassContainer.WrapperClassName, wrapperClassContainer.WrappedInstanceName));
				AppBuilderDefinition.Instance.AddMessage(AppMessages.Debug, "Class '{0}': Wrapper class '{1}' implements Configure method.", wrapperClassContainer.WrapperClassName, wrapperClassContainer.WrappedInstanceName);

				outFileContent.Add("			#region Configure(object value)");
				outFileContent.Add("			public void Configure(object value)");
				outFileContent.Add("			{");
				// The call always goes through this.<WrappedInstanceName> with no static branch.
				// So the wrapped class needs a Configure method that accepts the value, and the
				// instance must be assigned, by BuildInstances or by the caller, before Configure
				// runs.
				outFileContent.Add("				this." + wrapperClassContainer.WrappedInstanceName + ".Configure(value);");
				outFileContent.Add("			}");
				outFileContent.Add("			#endregion");
				outFileContent.Add(string.Empty);
			}

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
