/*
 * Declares the output events of a wrapper class from three sources. Each native event of the
 * wrapped code class gets one event. Each function gets a '<MethodName>OutputPin' event that
 * carries its return value. Each action-typed parameter of a continuation method gets an
 * '<ArgName>OutputPin' event. AppCodeClassArgInfoHelper.GetEventActionArgString builds each
 * event's Action type from an event info assembled on the spot. The region is written only if the
 * three sources have entries, and then the container moves on through DefaultOutputPin.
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
	public class MakeWrapperClassOutputPins
	{
		//
		// Input
		//

		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{
			AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
			IList<string> outFileContent = appBuilderDefinition.FileContent;

			// Make output pins
			int count = wrapperClassContainer.CodeClassInfo.EventInfos.Collection.Count;
			// The count only decides whether the region is written. A continuation method adds one
			// even if none of its parameters is an action expression, and in that case the region
			// may hold no event.
			count += wrapperClassContainer.CodeClassInfo.MethodInfos.GetContinuationMethods(string.Empty).Count;
			count += wrapperClassContainer.CodeClassInfo.MethodInfos.GetFunctions(string.Empty).Count;
			if (count > 0)
			{
				outFileContent.Add("			#region Output pins");
				// Events
				foreach (AppCodeClassEventInfo eventsInfo in wrapperClassContainer.CodeClassInfo.EventInfos.Collection.Values)
				{
					appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make output event '{1}'.", wrapperClassContainer.WrapperClassName, eventsInfo.EventName));

					// public event Action<string> MyString1DoEvent;
					outFileContent.Add("			public event " + AppCodeClassArgInfoHelper.GetEventActionArgString(eventsInfo.EventArgInfos) + " " + eventsInfo.EventName + ";");
				}
				// Functions
				foreach (AppCodeClassMethodInfo methodInfo in wrapperClassContainer.CodeClassInfo.MethodInfos.GetFunctions(string.Empty))
				{
					// A temporary event info is built from the function, with the return arg info
					// as its only argument, so the helper can turn the return type into the
					// event's Action type.
					AppCodeClassEventInfo eventInfo = new AppCodeClassEventInfo(methodInfo.PinKeyName, methodInfo.MethodName);
					eventInfo.EventArgInfos.Collection.Add(methodInfo.ReturnArgInfo);

					appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make output event '{1}OutputPin'.", wrapperClassContainer.WrapperClassName, eventInfo.EventName));

					// public event Action<string> MyString1OutputPin;
					outFileContent.Add("			public event " + AppCodeClassArgInfoHelper.GetEventActionArgString(eventInfo.EventArgInfos) + " " + eventInfo.EventName + "OutputPin;");
				}
				// Continuation methods
				foreach (AppCodeClassMethodInfo methodInfo in wrapperClassContainer.CodeClassInfo.MethodInfos.GetContinuationMethods(string.Empty))
				{
					foreach (AppCodeClassArgInfo argInfo in methodInfo.ParameterArgInfos.Collection)
					{
						if (argInfo.IsActionExpression)
						{
							// Only parameters flagged IsActionExpression become events, named
							// after the parameter. When ConvertToEventArgInfo returns null, the
							// event is declared with no argument.
							AppCodeClassEventInfo eventInfo = new AppCodeClassEventInfo(argInfo.ArgName, argInfo.ArgName);
							AppCodeClassArgInfo eventArgInfo = AppCodeClassArgInfoHelper.ConvertToEventArgInfo(argInfo);
							if (eventArgInfo != null)
								eventInfo.EventArgInfos.Collection.Add(eventArgInfo);

							appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make output event '{1}OutputPin'.", wrapperClassContainer.WrapperClassName, eventInfo.EventName));

							// public event Action<string> MyString1OutputPin;
							outFileContent.Add("			public event " + AppCodeClassArgInfoHelper.GetEventActionArgString(eventInfo.EventArgInfos) + " " + eventInfo.EventName + "OutputPin;");
						}
					}
				}
				// Unlike the other regions, no blank line follows this #endregion.
				outFileContent.Add("			#endregion");
			}

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
