using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.WrapperClassParts
{
    /// <summary>
    /// AppBuilder is able to generate wrappers for each continuation method ...
    /// </summary>
    public class AppWrapperClassContainer
    {
        #region WrappedStep
        /// <summary>
        /// The our flow class name ...
        /// </summary>
        public string FlowClassName { get; set; }
        #endregion

        #region WrappedClassInfo
        /// <summary>
        /// The wrapped class info ...
        /// Reference to AppBuilderDefinition.CodeClassInfos (Holds code infos of all loaded local required assemblies) ...
        /// </summary>
        public AppCodeClassInfo CodeClassInfo { get; set; }
        #endregion

        #region FlowMapItem
        /// <summary>
        /// The flow map item ...
        /// </summary>
        public AppFlowMapItem FlowMapItem { get; set; }
        #endregion

        #region WrapperClassName
        /// <summary>
        /// Get: The name of the wrapper class ...
        /// </summary>
        public string WrapperClassName
        {
            // Uses only the last dot-separated segment, e.g. "A.B.Step" gives "StepWrapper"; a
            // name without dots is used as is.
            get
            {
                if ( CodeClassInfo.StepTypeName.Contains(".") )
                {
                    var parts = CodeClassInfo.StepTypeName.Split('.');

                    return parts[parts.Length - 1] + "Wrapper";
                }
                else
                {
                    return CodeClassInfo.StepTypeName + "Wrapper";
                }
            }
        }
        #endregion

        #region WrappedInstance
        /// <summary>
        /// Get: The name of the instance of the wrapped class ...
        /// </summary>
        public string WrappedInstanceName
        {
            // Prepared and single instances are AppBuilder properties named KeyName + "Instance";
            // all others are fields named "_" + KeyName.
            get
            {
                if (FlowMapItem.IsPreparedInstance)
                {
                    return FlowMapItem.KeyName + "Instance";
                }
                else if (FlowMapItem.IsSingleInstance)
                {
                    return FlowMapItem.KeyName + "Instance";
                }
                else
                {
                    return "_" + FlowMapItem.KeyName;
                }
            }
        }
        #endregion

        #region WrappedClassIsToConfigure
        /// <summary>
        /// Get: Returns true, if the wrapped class instance must be configured by AppBuilder ...
        /// </summary>
        public bool WrappedClassIsToConfigure
        {
            // Single instances are configured by AppSingleInstances.Configure, so the wrapper must
            // not configure them again.
            get 
            {
                //
                // Check for single instance type (Single instances would be already be configured!)
                //
                if (this.CodeClassInfo.IsToConfigure && !FlowMapItem.IsSingleInstance ) return true;
                return false;
            }
        }
        #endregion

        #region WrappedClassIsToInitialize
        /// <summary>
        /// Get: Returns true, if the wrapped class instance must be initialized by AppBuilder ...
        /// </summary>
        public bool WrappedClassIsToInitialize
        {
            // Same rule for Initialize, to avoid a second call on single instances.
            get
            {
                //
                // Check for single instance type (Single instances would be already be initialized!)
                //
                if (this.CodeClassInfo.IsToInitialize && !FlowMapItem.IsSingleInstance ) return true;
                return false;
            }
        }
        #endregion

        #region GetInputMethodName
        /// <summary>
        /// Gets real mehod name for special method info class ...
        /// </summary>
        /// <param name="methodInfo">The method info class for extractiong method name ...</param>
        /// <returns>The real method name for invoking ...</returns>
        internal static string GetInputMethodName(AppCodeClassMethodInfo methodInfo)
        {
            // Function methods are invoked through a generated InputPin method, e.g. "Calc"
            // becomes "CalcInputPin".
            if (methodInfo.IsFunction)
            {
                return methodInfo.MethodName + "InputPin";
            }
            else
            {
                return methodInfo.MethodName;
            }
        }
        #endregion

        #region GetInputPinParameterArgInfos
        /// <summary>
        /// Gets region method parameter arg info for creation of region input pin methods ...
        /// </summary>
        /// <param name="methodInfo">The method info class for extracting parameters ...</param>
        /// <returns>The region pin args ...</returns>
        internal static AppCodeClassArgInfos GetInputPinParameterArgInfos(AppCodeClassMethodInfo methodInfo)
        {
            // Continuation methods have their arguments converted to method arg infos; other
            // methods keep theirs unchanged.
            if (methodInfo.IsContinuationMethod)
            {
                return AppCodeClassArgInfoHelper.ConvertToMethodArgInfos(methodInfo.ParameterArgInfos);
            }

            return methodInfo.ParameterArgInfos;
        }
        #endregion

        #region GetOutputPinEventInfo
        /// <summary>
        /// Gets output pin event infos for given method ...
        /// </summary>
        /// <param name="pinKeyName"></param>
        /// <returns></returns>
        public AppCodeClassEventInfo GetOutputPinEventInfo(string pinKeyName)
        {
            //
            // Search in given class code info structure ...
            //
            var appCodeClassEventInfo = CodeClassInfo.EventInfos.GetOutputPinEventInfo(pinKeyName);
            // Resolution order: declared event, then a single function, then a continuation-method
            // action argument; the first match wins.
            if (appCodeClassEventInfo != null)
            {
                return appCodeClassEventInfo;
            }

            //
            // Modern functioning of using functions ...
            //
            var appCodeClassMethodInfos = CodeClassInfo.MethodInfos.GetFunctions(pinKeyName);
            // A function's return value becomes the argument of a synthetic event named MethodName
            // + "OutputPin".
            if (appCodeClassMethodInfos.Count == 1)
            {
                var appCodeClassEventInfo1 = new AppCodeClassEventInfo(
                    pinKeyName,
                    appCodeClassMethodInfos[0].MethodName + "OutputPin"
                    );

                appCodeClassEventInfo1.EventArgInfos.Collection.Add(appCodeClassMethodInfos[0].ReturnArgInfo);

                return appCodeClassEventInfo1;
            }

            // Two functions for the same pin are ambiguous, so generation fails rather than
            // choosing one.
            if (appCodeClassMethodInfos.Count > 1)
            {
                throw new ArgumentOutOfRangeException("pinKeyName", string.Format("Multiple possible output pins found in class '{0}'!", CodeClassInfo.ClassName));
            }

            //
            // Possibly these are methods with out keyword ...
            //
            if (string.IsNullOrEmpty(pinKeyName))
            {
                //
                // Possibly the unnamed output pin ...
                //
                var appCodeClassMethodInfos1 = CodeClassInfo.MethodInfos.GetContinuationMethods(string.Empty)
                    .Where(w => w.IsDefaultOutputPin)
                    .ToList()
                    ;

                if (appCodeClassMethodInfos1.Count == 0)
                {
                    throw new ArgumentOutOfRangeException("pinKeyName", string.Format("Default output pin not found in class '{0}'!", CodeClassInfo.ClassName));
                }

                if (appCodeClassMethodInfos1.Count == 1)
                {
                    // First throws if that method has no action-expression parameter.
                    var appCodeClassArgInfo = appCodeClassMethodInfos1[0].ParameterArgInfos.Collection
                        .First(w => w.IsActionExpression)
                        ;

                    var appCodeClassEventInfo1 = new AppCodeClassEventInfo(
                        pinKeyName,
                        appCodeClassArgInfo.ArgName + "OutputPin"
                        );

                    // A null conversion result leaves the event without arguments, which
                    // corresponds to a parameterless action.
                    var appCodeClassArgInfoR = AppCodeClassArgInfoHelper.ConvertToEventArgInfo(appCodeClassArgInfo);
                    if (appCodeClassArgInfoR != null)
                    {
                        appCodeClassEventInfo1.EventArgInfos.Collection.Add(appCodeClassArgInfoR);
                    }

                    return appCodeClassEventInfo1;
                }

                throw new ArgumentOutOfRangeException("pinKeyName", string.Format("Multiple possible output pins found in class '{0}'!", CodeClassInfo.ClassName));
            }
            else
            {
                //
                // Search in all other methods for outher action expression ...
                //
                var appCodeClassMethodInfos1 = CodeClassInfo.MethodInfos.GetContinuationMethods(string.Empty);
                if (appCodeClassMethodInfos1.Count == 0)
                {
                    throw new ArgumentOutOfRangeException("pinKeyName", string.Format("No continuation methods for named output pin '{0}' in class '{1}'!", pinKeyName, CodeClassInfo.ClassName));
                }

                foreach (var appCodeClassMethodInfo in appCodeClassMethodInfos1)
                {
                    foreach (var appCodeClassArgInfo in appCodeClassMethodInfo.ParameterArgInfos.Collection)
                    {
                        if (appCodeClassArgInfo.IsActionExpression && appCodeClassArgInfo.ArgName == pinKeyName )
                        {
                            var appCodeClassEventInfo1 = new AppCodeClassEventInfo(
                                pinKeyName,
                                appCodeClassArgInfo.ArgName + "OutputPin"
                                );

                            var appCodeClassArgInfoR = AppCodeClassArgInfoHelper.ConvertToEventArgInfo(appCodeClassArgInfo);
                            if (appCodeClassArgInfoR != null)
                            {
                                appCodeClassEventInfo1.EventArgInfos.Collection.Add(appCodeClassArgInfoR);
                            }

                            return appCodeClassEventInfo1;
                        }
                    }
                }
            }

            // Reached when continuation methods exist but none has an action argument with this
            // name.
            throw new ArgumentOutOfRangeException("pinKeyName", string.Format("No continuation methods for named output pin '{0}' in class '{1}'!", pinKeyName, CodeClassInfo.ClassName));
        }
        #endregion

        #region AppWrapperClassContainer(...)
        /// <summary>
        /// AppWrapperClassContainer
        /// </summary>
        /// <param name="flowClassName">The name of our flow class ...</param>
        /// <param name="codeClassInfo">The code class infos ...</param>
        public AppWrapperClassContainer(string flowClassName, AppCodeClassInfo codeClassInfo)
        {
            this.FlowClassName = flowClassName;
            this.CodeClassInfo = codeClassInfo;

            // First finds the flow's own map item, then the step's item within it; the
            // instance-name and configure properties rely on FlowMapItem being set here.
            var appFlowMapItem = AppFlowMapItemsCache.GetFlowMapItem(null, this.FlowClassName);

            this.FlowMapItem = AppFlowMapItemsCache.GetFlowMapItem(appFlowMapItem, this.CodeClassInfo.StepTypeName);
        }
        #endregion
    }
}
