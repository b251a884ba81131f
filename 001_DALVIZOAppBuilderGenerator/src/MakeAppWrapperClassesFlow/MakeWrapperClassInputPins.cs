/*
 * Writes the input pin methods of a wrapper class, one public void method per method of the
 * wrapped code class. Plain methods forward the call unchanged. Functions forward the call and
 * raise the '<MethodName>OutputPin' event with the return value. Continuation methods are called
 * with argument strings built by AppCodeClassArgInfoHelper. Each branch addresses the code class
 * by its class name when it is static, and by the wrapped instance field otherwise. The region is
 * written only when the code class has methods, but the container moves on through
 * DefaultOutputPin in every case.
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
	public class MakeWrapperClassInputPins
	{
		public void DefaultInputPin(AppWrapperClassContainer wrapperClassContainer)
		{
			AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
			IList<string> outFileContent = appBuilderDefinition.FileContent;

			if (wrapperClassContainer.CodeClassInfo.MethodInfos.Collection.Count > 0)
			{
				outFileContent.Add("			#region Input pins");
				foreach (AppCodeClassMethodInfo methodInfo in wrapperClassContainer.CodeClassInfo.MethodInfos.Collection.Values)
				{
					appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Wrapper class '{0}': Make input method '{1}'.",
							wrapperClassContainer.WrapperClassName,
							methodInfo.MethodName));

					// The branches are tried in order, so a method flagged both as function and as
					// continuation method is written as a function. A plain method keeps its own
					// name and parameters, e.g. 'public void Do(string s) { instance.Do(s); }'.
					if (methodInfo.IsFunction == false && methodInfo.IsContinuationMethod == false)
					{ // Normal method
						outFileContent.Add("			public void " + methodInfo.MethodName + "(" + methodInfo.ParameterArgInfos.ToArgParameterExpression() + ")");
						outFileContent.Add("			{");
						outFileContent.Add("				" + (wrapperClassContainer.CodeClassInfo.IsStatic == true ? wrapperClassContainer.CodeClassInfo.ClassName : wrapperClassContainer.WrappedInstanceName) + "." + methodInfo.MethodName + "(" + methodInfo.ParameterArgInfos.ToArgNames() + ");");
						outFileContent.Add("			}");
					}
					else if (methodInfo.IsFunction == true && wrapperClassContainer.CodeClassInfo.IsStatic == true)
					{ // Function, code class type is static
						// The wrapper method name comes from GetInputMethodName. The event it
						// raises keeps MethodName plus 'OutputPin', which matches the event
						// declared by MakeWrapperClassOutputPins.
						outFileContent.Add("			public void " + AppWrapperClassContainer.GetInputMethodName(methodInfo) + "(" + methodInfo.ParameterArgInfos.ToArgParameterExpression() + ")");
						outFileContent.Add("			{");
						outFileContent.Add("				" + methodInfo.MethodName + "OutputPin(" + wrapperClassContainer.CodeClassInfo.ClassName + "." + methodInfo.MethodName + "(" + methodInfo.ParameterArgInfos.ToArgNames() + "));");
						outFileContent.Add("			}");
					}
					else if (methodInfo.IsFunction == true && wrapperClassContainer.CodeClassInfo.IsStatic == false)
					{ // Function, code class type is instance
						outFileContent.Add("			public void " + AppWrapperClassContainer.GetInputMethodName(methodInfo) + "(" + methodInfo.ParameterArgInfos.ToArgParameterExpression() + ")");
						outFileContent.Add("			{");
						// The return value is passed straight in as the only argument of the
						// output event, whose declared type is built from ReturnArgInfo.
						outFileContent.Add("				" + methodInfo.MethodName + "OutputPin(" + wrapperClassContainer.WrappedInstanceName + "." + methodInfo.MethodName + "(" + methodInfo.ParameterArgInfos.ToArgNames() + "));");
						outFileContent.Add("			}");
					}
					else if (methodInfo.IsContinuationMethod == true && wrapperClassContainer.CodeClassInfo.IsStatic == true)
					{ // Continuation method, code class type is static
						// The wrapper's parameter list is built from the converted arg infos. The
						// arguments of the wrapped call come from GetMethodCallerArgString on the
						// original ones, so the two lists can differ in shape.
						var convertedParameterArgInfos = AppCodeClassArgInfoHelper.ConvertToMethodArgInfos(methodInfo.ParameterArgInfos);
						outFileContent.Add("			public void " + AppWrapperClassContainer.GetInputMethodName(methodInfo) + "(" + convertedParameterArgInfos.ToArgParameterExpression() + ")");
						outFileContent.Add("			{");
						string line = "				" + wrapperClassContainer.CodeClassInfo.ClassName + "." + methodInfo.MethodName + "(";
						line += AppCodeClassArgInfoHelper.GetMethodCallerArgString(methodInfo.ParameterArgInfos) + ");";
						outFileContent.Add(line);
						outFileContent.Add("			}");
					}
					else if (methodInfo.IsContinuationMethod == true && wrapperClassContainer.CodeClassInfo.IsStatic == false)
					{ // Continuation method, code class type is instance
						var convertedParameterArgInfos = AppCodeClassArgInfoHelper.ConvertToMethodArgInfos(methodInfo.ParameterArgInfos);
						// For instance code classes the wrapper method is named after the wrapped
						// method itself, and the call goes through the wrapped instance field.
						outFileContent.Add("			public void " + methodInfo.MethodName + "(" + convertedParameterArgInfos.ToArgParameterExpression() + ")");
						outFileContent.Add("			{");
						string line = "				" + wrapperClassContainer.WrappedInstanceName + "." + methodInfo.MethodName + "(";
						line += AppCodeClassArgInfoHelper.GetMethodCallerArgString(methodInfo.ParameterArgInfos) + ");";
						outFileContent.Add(line);
						outFileContent.Add("			}");
					}
				}

				// The region is closed inside the count check, so a code class without methods
				// leaves no empty region.
				outFileContent.Add("			#endregion");
				outFileContent.Add(string.Empty);
			}

			DefaultOutputPin(wrapperClassContainer);
		}
		public event Action<AppWrapperClassContainer> DefaultOutputPin;
	}
}
