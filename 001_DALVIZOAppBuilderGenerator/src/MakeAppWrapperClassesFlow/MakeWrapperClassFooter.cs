/*
 * Closes a wrapper class by writing its closing brace, and separates it from the next wrapper with
 * a blank line.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.WrapperClassParts;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppWrapperClassesFlow
{
	public class MakeWrapperClassFooter
	{
		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{
			AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
			IList<string> outFileContent = appBuilderDefinition.FileContent;

			appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make footer ...", wrapperClassContainer.WrapperClassName));

			// End block of class
			outFileContent.Add("		}");

			// The owning flow class container is looked up by name. The blank line is skipped only
			// for the last wrapper in its collection, so the #endregion written by
			// MakeWrapperClassContainers follows that wrapper directly.
			var flowClassContainer = appBuilderDefinition.FlowClassContainers.Collection[wrapperClassContainer.FlowClassName];
			if (flowClassContainer.WrapperClassContainers.Collection.Last() != wrapperClassContainer)
				outFileContent.Add(string.Empty);

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
