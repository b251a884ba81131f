/*
 * Declares one public field per pattern step of a flow class, each set to null, inside a 'Pattern
 * class fields' region, then passes the container on through DefaultOutputPin. The field type
 * depends on the pattern. Switch steps use the nested class type that MakePatternClasses writes
 * under the same ToPatternTypeString name. ConvertToTrigger, Synchronizer, TaskAsynchronizer,
 * Terminator and ThreadAsynchronizer use the pattern's base type, made generic over the pattern's
 * input arguments when it has any.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
  public class MakePatternClassFields
  {
    #region Busines Methods

    public event Action<AppFlowClassContainer> DefaultOutputPin;

    public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
    {
      // No region is written for a flow class without pattern steps, but the container is still
      // passed on.
      if (flowClassContainer.PatternClassFields.Collection.Count != 0)
      {
        var appBuilderDefinition = AppBuilderDefinition.Instance;
        var fileContent = appBuilderDefinition.FileContent;

        fileContent.Add("\t\t#region Pattern class fields");
        foreach (var flowMapItem in flowClassContainer.PatternClassFields.Collection)
        {
          appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make pattern class field '{1}'.",
                                                           flowClassContainer.FlowClassName,
                                                           flowMapItem.ToPatternInstanceNameString()));
          // Switch uses its own generated nested class type; every other known pattern uses the
          // generic base type.
          switch (flowMapItem.Pattern)
          {
            case Patterns.ConvertToTrigger:
              DoMakePatternClassFieldsForGenericPattern(fileContent,flowClassContainer,flowMapItem);
              break;
            case Patterns.Switch:
              DoMakePatternClassFieldsForImplementedPattern(fileContent,flowMapItem);
              break;
            case Patterns.Synchronizer:
              DoMakePatternClassFieldsForGenericPattern(fileContent,flowClassContainer,flowMapItem);
              break;
            case Patterns.TaskAsynchronizer:
              DoMakePatternClassFieldsForGenericPattern(fileContent,flowClassContainer,flowMapItem);
              break;
            case Patterns.Terminator:
              DoMakePatternClassFieldsForGenericPattern(fileContent,flowClassContainer,flowMapItem);
              break;
            case Patterns.ThreadAsynchronizer:
              DoMakePatternClassFieldsForGenericPattern(fileContent,flowClassContainer,flowMapItem);
              break;
            default:
              // Any other pattern value, including NoPattern, throws ArgumentOutOfRangeException
              // out of DefaultInputPin after the region header and any earlier fields have already
              // been written.
              throw new ArgumentOutOfRangeException("PatternClassFields");
          }
        }
        fileContent.Add("\t\t#endregion");
        fileContent.Add(string.Empty);
      }

      DefaultOutputPin(flowClassContainer);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The generic arguments come from the pattern's input pin arg infos. With none, the field is
    /// typed as the plain base type; otherwise it is typed as the base type closed over the
    /// argument expression in angle brackets.
    /// </summary>
    private static void DoMakePatternClassFieldsForGenericPattern(IList<string> fileContent, AppFlowClassContainer flowClassContainer, AppFlowMapItem flowMapItem)
    {
      var argInfos = flowClassContainer.PatternClassFields.GetPatternClassInputPinArgInfos(flowMapItem);
      if(argInfos.Collection.Count == 0)
        fileContent.Add("\t\tpublic " + flowMapItem.ToPatternBaseTypeString() + " " + flowMapItem.ToPatternInstanceNameString() + " = null;");
      else
        fileContent.Add("\t\tpublic " + flowMapItem.ToPatternBaseTypeString() + "<" + argInfos.ToArgExpression() + "> " + flowMapItem.ToPatternInstanceNameString() + " = null;");
    }

    /// <summary>
    /// Switch fields use the implemented nested type directly, with no generic arguments, because
    /// that class already fixes them in its own base type.
    /// </summary>
    private static void DoMakePatternClassFieldsForImplementedPattern(IList<string> fileContent, AppFlowMapItem flowMapItem)
    {
      fileContent.Add("\t\tpublic " + flowMapItem.ToPatternTypeString() + " " + flowMapItem.ToPatternInstanceNameString() + " = null;");
    }

    #endregion
  }
}
