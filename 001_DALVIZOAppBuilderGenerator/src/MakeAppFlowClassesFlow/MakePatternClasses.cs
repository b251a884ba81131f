/*
 * Emits a nested class for each Switch pattern step of a flow class, deriving from the pattern
 * base type, and then passes the container on through DefaultOutputPin. Each class gets an
 * optional parameterless constructor forwarding to the base, the method lines supplied by
 * PatternClassFields, and one event per pattern output pin, all built from the same input argument
 * list. An error while writing one class is reported as a message, so the remaining pattern steps
 * are still processed.
 */
using System;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
  /// <summary>
  /// Writes nested class definitions for pattern fields; only Switch patterns get a class, the
  /// others use a generic base type.
  /// </summary>
  public class MakePatternClasses
  {
    #region Busines Methods

    public event Action<AppFlowClassContainer> DefaultOutputPin;

    public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
    {
      // The region is opened when any pattern field exists, so it can be empty if none is
      // Switch.
      if (flowClassContainer.PatternClassFields.Collection.Count != 0)
      {
        var appBuilderDefinition = AppBuilderDefinition.Instance;
        var fileContent = appBuilderDefinition.FileContent;
        fileContent.Add("\t\t#region Pattern based classes");
        foreach (var flowMapItem in flowClassContainer.PatternClassFields.Collection)
        {
          if (flowMapItem.Pattern == Patterns.Switch)
            DoMakePatternClasses(flowClassContainer,appBuilderDefinition,flowMapItem);
        }
        fileContent.Add("\t\t#endregion");
        fileContent.Add(string.Empty);
      }

      DefaultOutputPin(flowClassContainer);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The try covers the whole class, so an exception is logged as an Error message with the
    /// step's type name and is not rethrown; lines written before it stay in the file content.
    /// </summary>
    private static void DoMakePatternClasses(AppFlowClassContainer flowClassContainer, AppBuilderDefinition appBuilderDefinition, AppFlowMapItem flowMapItem)
    {
      var fileContent = appBuilderDefinition.FileContent;
      try
      {
        appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make pattern based class '{1}'.",
                                                         flowClassContainer.FlowClassName,
                                                         flowMapItem.ToPatternTypeString()));

        // The same input arg infos drive both the generic base type and the event signatures, e.g.
        // no arguments give a non-generic base and plain Action events.
        var argInfos = flowClassContainer.PatternClassFields.GetPatternClassInputPinArgInfos(flowMapItem);
        if (argInfos.Collection.Count == 0)
          fileContent.Add("\t\tpublic class " + flowMapItem.ToPatternTypeString() + ": " + flowMapItem.ToPatternBaseTypeString());
        else
          fileContent.Add("\t\tpublic class " + flowMapItem.ToPatternTypeString() + ": " + flowMapItem.ToPatternBaseTypeString() + "<" + argInfos.ToArgExpression() + ">");

        fileContent.Add("\t\t{");

        var patternBaseTypeCtorParameterString = flowMapItem.ToPatternBaseTypeCtorParameterString();
        // A constructor is written only when the pattern supplies base constructor arguments;
        // otherwise the compiler-provided default constructor calls the base's parameterless one.
        if (!string.IsNullOrEmpty(patternBaseTypeCtorParameterString))
        {
          fileContent.Add("\t\t\tpublic " + flowMapItem.ToPatternTypeString() + "(): base(" + patternBaseTypeCtorParameterString + ")");
          fileContent.Add("\t\t\t{ }");
        }

        var methods = flowClassContainer.PatternClassFields.GetMethods(flowMapItem);
        // A blank line separates the header or constructor from the methods only when there are
        // methods.
        if (methods.Count != 0)
          fileContent.Add(string.Empty);
        foreach(var method in methods)
          fileContent.Add("\t\t\t" + method);

        // Event names come from the map item's pattern output pins, and each event carries the
        // same argument types as the pattern's input.
        var eventNames = flowMapItem.ToPatternOutputPinNames();
        if (eventNames.Count != 0)
          fileContent.Add(string.Empty);
        foreach(var eventName in eventNames)
        {
          if (argInfos.Collection.Count == 0)
            fileContent.Add("\t\t\tpublic event Action " + eventName + ";");
          else
            fileContent.Add("\t\t\tpublic event Action<" + argInfos.ToArgExpression() + "> " + eventName + ";");
        }

        fileContent.Add("\t\t}");
        // Compares against the last pattern field overall, so a trailing blank line can remain if
        // the last field is not Switch.
        if (flowMapItem != flowClassContainer.PatternClassFields.Collection.Last())
          fileContent.Add(string.Empty);
      }
      catch(Exception e)
      {
        appBuilderDefinition.AddMessage(AppMessages.Error, "Step '{0}': Exception '{1}' catched!", flowMapItem.TypeName, e.Message);
      }
    }

    #endregion
  }
}
