/*
 * Emits the BuildFlows method of a wrapper class. That method subscribes to each native event of
 * the wrapped code class and forwards it to the wrapper's own event of the same name. The lines go
 * to the shared FileContent list, and then the container is passed on through DefaultOutputPin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppBuilder.Generator.WrapperClassParts;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppWrapperClassesFlow
{
	public class MakeWrapperBuildFlows
	{
		//
		// Input
		//

		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{ // Wire up flow
			var appBuilderDefinition = AppBuilderDefinition.Instance;
			IList<string> outFileContent = appBuilderDefinition.FileContent;

			outFileContent.Add("			#region BuildFlows");
			outFileContent.Add("			public void BuildFlows()");
			outFileContent.Add("			{");
			// With no events the generated method body holds only a comment, so every wrapper
			// still gets a BuildFlows method.
			if (wrapperClassContainer.CodeClassInfo.EventInfos.Collection.Count == 0)
				outFileContent.Add("				// No native events to wire. Only functions or continuation methods are used.");
			foreach (AppCodeClassEventInfo eventsInfo in wrapperClassContainer.CodeClassInfo.EventInfos.Collection.Values)
			{
				appBuilderDefinition.AddMessage(AppMessages.Debug, "Wrapper class '{0}: Make wire connection from '{1}' -> '{2}'''",
					wrapperClassContainer.WrapperClassName,
					eventsInfo.EventName,
					eventsInfo.EventName);

				// The same bracket string serves as the lambda parameter list and as the call
				// argument list, so the generated line takes the shape of the example below.
				string bracketString = AppCodeClassArgInfoHelper.GetBracketString(eventsInfo.EventArgInfos);

				// this.myInstance1.MyString1DoEvent += (arg0) => MyString1Do(arg0);
				string line;
				// Static code classes have their events subscribed through the class name. All
				// others go through this.<WrappedInstanceName>, the field that the generated
				// BuildInstances method assigns.
				if (wrapperClassContainer.CodeClassInfo.IsStatic)
				{
					line = "				" + wrapperClassContainer.CodeClassInfo.ClassName + "." + eventsInfo.EventName + " +=" + bracketString;
					line += "=> " + eventsInfo.EventName + bracketString + ";"; // Same implementation for output method
				}
				else
				{
					line = "				this." + wrapperClassContainer.WrappedInstanceName + "." + eventsInfo.EventName + " +=" + bracketString;
					line += "=> " + eventsInfo.EventName + bracketString + ";"; // Same implementation for output method
				}
				outFileContent.Add(line);
			}
			outFileContent.Add("			}");
			outFileContent.Add("			#endregion");
			outFileContent.Add(string.Empty);

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
