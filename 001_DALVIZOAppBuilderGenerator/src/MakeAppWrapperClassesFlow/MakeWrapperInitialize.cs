/*
 * Adds an Initialize(object value) method to a wrapper class when WrappedClassIsToInitialize is
 * set, forwarding the value to the wrapped instance's own Initialize. It then passes the container
 * on through DefaultOutputPin.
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
	public class MakeWrapperInitialize
	{
		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{
			AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
			IList<string> outFileContent = appBuilderDefinition.FileContent;

			// Make initialize if wrapped class is to initialize
			if (wrapperClassContainer.WrappedClassIsToInitialize)
			{
				appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make initialize of code class field '{1}'.",
					wrapperClassContainer.WrapperClassName, wrapperClassContainer.WrappedInstanceName));

				outFileContent.Add("			#region Initialize(object value)");
				outFileContent.Add("			public void Initialize(object value)");
				outFileContent.Add("			{");
				// Like the generated Configure, this calls through the instance field. The wrapped
				// instance must already be set when Initialize runs, either by BuildInstances or
				// by the caller for a prepared instance.
				outFileContent.Add("				this." + wrapperClassContainer.WrappedInstanceName + ".Initialize(value);");
				outFileContent.Add("			}");
				outFileContent.Add("			#endregion");
				outFileContent.Add(string.Empty);
			}

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
