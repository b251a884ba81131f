/*
 * Extension methods that turn a flow map item's key name, type name, pattern and pattern
 * parameters into the strings written into generated code: instance field names, wrapper names,
 * pattern base types, default pin names and base constructor argument lists. Each pattern method
 * switches on Pattern and throws ArgumentOutOfRangeException for NoPattern and for any value it
 * does not list. Pattern parameters are parsed into a dictionary through
 * GetKeyValuePairsFromString. The constructor argument helpers read and remove each known key and
 * reject anything left over. None of the methods keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.Common;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.Helpers
{
  internal static class AppFlowMapItemEx
  {
    #region Methods

    /// <summary>
    /// For KeyName "Reader", a flow step gives "ReaderInstance", and so does a prepared instance
    /// that is not single; everything else gives "_Reader". The flow-step test runs first, so a
    /// flow step gets the Instance suffix regardless of its IsPreparedInstance and IsSingleInstance
    /// flags.
    /// </summary>
    public static string ToInstanceNameString(this AppFlowMapItem flowMapItem)
    {
      if (flowMapItem.IsFlowStep)
        return flowMapItem.KeyName + "Instance"; // With this name convention we get the step instance of a flow!!!! We need this for real flow step!!!

      if (flowMapItem.IsPreparedInstance && !flowMapItem.IsSingleInstance)
        return flowMapItem.KeyName + "Instance"; // With this name convention we get the step instance of a flow!!!! We need this for external call flow steps!!!

      return "_" + flowMapItem.KeyName; // With this name convention we get the local defined step instance in a flow!!!! We need this for simple call task steps!!!
    }

    public static string ToPatternInstanceNameString(this AppFlowMapItem flowMapItem)
    {
      // This methods resolves the instance name for types that are defined as patterns. This name convention must match the name that is used, when we 
      // create the instance in the AppFlowClassContainer.GetInstanceDefinitionString method!

      return "_" + flowMapItem.KeyName;
    }

    public static string ToPatternTypeString(this AppFlowMapItem flowMapItem)
    {
      // Every supported pattern uses its KeyName unchanged as the type name. NoPattern
      // throws because an item with that value is a plain step, not a pattern.
      switch (flowMapItem.Pattern)
      {
        case Patterns.ConvertToTrigger:
          return flowMapItem.KeyName;
        case Patterns.NoPattern:
          throw new ArgumentOutOfRangeException("flowMapItem", "AppFlowMapItemEx.ToPatternTypeNameString: Given type is no pattern! This is not possible!");
        case Patterns.Synchronizer:
          return flowMapItem.KeyName;
        case Patterns.Switch:
          return flowMapItem.KeyName;
        case Patterns.TaskAsynchronizer:
          return flowMapItem.KeyName;
        case Patterns.Terminator:
          return flowMapItem.KeyName;
        case Patterns.ThreadAsynchronizer:
          return flowMapItem.KeyName;
        default:
          throw new ArgumentOutOfRangeException("flowMapItem", string.Format("AppFlowMapItemEx.ToPatternTypeNameString: Pattern of type '{0}' is not supported!", flowMapItem.Pattern));
      }
    }

    /// <summary>
    /// Returns the fully qualified type name in DALVIZO.AppDesigner.Core.Patterns for the item's
    /// pattern; NoPattern and unlisted values throw.
    /// </summary>
    public static string ToPatternBaseTypeString(this AppFlowMapItem flowMapItem)
    {
      switch (flowMapItem.Pattern)
      {
        case Patterns.ConvertToTrigger:
          return "DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger";
        case Patterns.NoPattern:
          throw new ArgumentOutOfRangeException("flowMapItem", "AppFlowMapItemEx.ToPatternBaseTypeString: Given type is no pattern! This is not possible!");
        case Patterns.Synchronizer:
          return " DALVIZO.AppDesigner.Core.Patterns.Synchronizer";
        case Patterns.Switch:
          return " DALVIZO.AppDesigner.Core.Patterns.Switch";
        case Patterns.TaskAsynchronizer:
          return "DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer";
        case Patterns.Terminator:
          return "DALVIZO.AppDesigner.Core.Patterns.Terminator";
        case Patterns.ThreadAsynchronizer:
          return "DALVIZO.AppDesigner.Core.Patterns.ThreadAsynchronizer";
        default:
          throw new ArgumentOutOfRangeException("flowMapItem", string.Format("AppFlowMapItemEx.ToPatternBaseTypeString: Pattern of type '{0}' is not supported!", flowMapItem.Pattern));
      }
    }

    /// <summary>
    /// ConvertToTrigger, Synchronizer, TaskAsynchronizer, Terminator and ThreadAsynchronizer all
    /// yield "DefaultInputPin"; NoPattern and any value not listed here throw.
    /// </summary>
    public static string ToPatternDefaultInputMethodName(this AppFlowMapItem flowMapItem)
    {
      switch (flowMapItem.Pattern)
      {
        case Patterns.ConvertToTrigger:
          return "DefaultInputPin";
        case Patterns.NoPattern:
          throw new ArgumentOutOfRangeException("flowMapItem", "AppFlowMapItemEx.ToPatternDefaultInputMethodName: Given type is no pattern! This is not possible!");
        case Patterns.Synchronizer:
          return "DefaultInputPin";
        case Patterns.TaskAsynchronizer:
          return "DefaultInputPin";
        case Patterns.Terminator:
          return "DefaultInputPin";
        case Patterns.ThreadAsynchronizer:
          return "DefaultInputPin";
        default:
          throw new ArgumentOutOfRangeException("flowMapItem", string.Format("AppFlowMapItemEx.ToPatternDefaultInputMethodName: Pattern of type '{0}' is not supported!", flowMapItem.Pattern));
      }
    }

    /// <summary>
    /// Mirrors the input-name method on the output side, except that Terminator also throws, so
    /// callers may only ask for this name on patterns that have an output pin.
    /// </summary>
    public static string ToPatternDefaultOutputEventName(this AppFlowMapItem flowMapItem)
    {
      switch (flowMapItem.Pattern)
      {
        case Patterns.ConvertToTrigger:
          return "DefaultOutputPin";
        case Patterns.NoPattern:
          throw new ArgumentOutOfRangeException("flowMapItem", "AppFlowMapItemEx.ToPatternDefaultOutputEventName: Given type is no pattern! This is not possible!");
        case Patterns.Synchronizer:
          return "DefaultOutputPin";
        case Patterns.TaskAsynchronizer:
          return "DefaultOutputPin";
        case Patterns.Terminator:
          throw new ArgumentOutOfRangeException("flowMapItem", "AppFlowMapItemEx.ToPatternDefaultOutputEventName: The Terminator pattern does not contain a output pin! This is not possible!");
        case Patterns.ThreadAsynchronizer:
          return "DefaultOutputPin";
        default:
          throw new ArgumentOutOfRangeException("flowMapItem", string.Format("AppFlowMapItemEx.ToPatternDefaultOutputEventName: Pattern of type '{0}' is not supported!", flowMapItem.Pattern));
      }
    }

    public static IList<string> ToPatternOutputPinNames(this AppFlowMapItem flowMapItem)
    {
      // Normally the switch pattern contains a dynamic output pin count. It is defined over a pattern parameter! The default pattern method OnDefaultOutputPin method 
      // is here not useful. This is the reason why we have this extra method, that will return the dynamic defined output pin names from the pattern parameter.
      // You will need this information for example to generate the switch pattern method implementation methods that will then route the data to the correct output event!

      List<string> result = new List<string>();

      // Any pattern other than Switch, or a Switch without a "Values" parameter, returns an empty
      // list.
      if (flowMapItem.Pattern == Patterns.Switch)
      {
        Dictionary<string, string> switchParameters = flowMapItem.PatternParameters.GetKeyValuePairsFromString();

        if (switchParameters.ContainsKey("Values"))
        {
          // For Values "A,B" the result is "AOutputPin", "BOutputPin", in the given order; the
          // parts are not trimmed.
          string[] values = switchParameters["Values"].Split(',');

          foreach (string value in values)
          {
            result.Add(value + "OutputPin");
          }
        }
      }

      return result;
    }

    /// <summary>
    /// ConvertToTrigger, Synchronizer and Terminator return an empty argument string, while Switch,
    /// TaskAsynchronizer and ThreadAsynchronizer build theirs from PatternParameters.
    /// </summary>
    internal static string ToPatternBaseTypeCtorParameterString(this AppFlowMapItem flowMapItem)
    {
      switch (flowMapItem.Pattern)
      {
        case Patterns.ConvertToTrigger:
          return string.Empty;
        case Patterns.NoPattern:
          throw new ArgumentOutOfRangeException("flowMapItem", "AppFlowMapItemEx.ToPatternBaseTypeCtorParameterString: Given type is no pattern! This is not possible!");
        case Patterns.Switch:
          return flowMapItem.ToPatternBaseTypeCtorParameterStringOfSwitch();
        case Patterns.Synchronizer:
          return string.Empty;
        case Patterns.TaskAsynchronizer:
          return flowMapItem.ToPatternBaseTypeCtorParameterStringOfTaskAsynchronizer();
        case Patterns.Terminator:
          return string.Empty;
        case Patterns.ThreadAsynchronizer:
          return flowMapItem.ToPatternBaseTypeCtorParameterStringOfThreadAsynchronizer();
        default:
          throw new ArgumentOutOfRangeException("flowMapItem", string.Format("AppFlowMapItemEx.ToPatternBaseTypeCtorParameterString: Pattern of type '{0}' is not supported!", flowMapItem.Pattern));
      }
    }

    private static string ToPatternBaseTypeCtorParameterStringOfThreadAsynchronizer(this AppFlowMapItem flowMapItem)
    {
      Dictionary<string, string> threadAsynchronizerParameters = flowMapItem.PatternParameters.GetKeyValuePairsFromString();

      // These defaults apply when the matching key is absent; a supplied value is inserted into
      // the enum path as given, without checking it.
      string threadOptions = "IsBackgroundThread";
      string threadLockOptions = "LockedThread";

      // Each known key is read and then removed, so whatever remains after both checks must be
      // unknown, and the count test below throws naming the first leftover key.
      if (threadAsynchronizerParameters.ContainsKey("ThreadOptions"))
      {
        threadOptions = threadAsynchronizerParameters["ThreadOptions"];
        threadAsynchronizerParameters.Remove("ThreadOptions");
      }

      if (threadAsynchronizerParameters.ContainsKey("ThreadLockOptions"))
      {
        threadLockOptions = threadAsynchronizerParameters["ThreadLockOptions"];
        threadAsynchronizerParameters.Remove("ThreadLockOptions");
      }

      if (threadAsynchronizerParameters.Count != 0)
        throw new ArgumentOutOfRangeException("PatternParameters", string.Format("DALVIZO.AppBuilder.Generator.FlowClassParts.AppPatternClassFields.GetBaseTypeCtorParameterStringOfThreadAsynchronizer: Unknown parameter '{0}'!", threadAsynchronizerParameters.Keys.ToList()[0]));

      // With the defaults the result is
      // "DALVIZO.AppDesigner.Core.Patterns.ThreadOptions.IsBackgroundThread,
      // DALVIZO.AppDesigner.Core.Patterns.ThreadLockOptions.LockedThread".
      string result = string.Format("DALVIZO.AppDesigner.Core.Patterns.ThreadOptions.{0}, DALVIZO.AppDesigner.Core.Patterns.ThreadLockOptions.{1}", threadOptions, threadLockOptions);

      return result;
    }

    private static string ToPatternBaseTypeCtorParameterStringOfTaskAsynchronizer(this AppFlowMapItem flowMapItem)
    {
      Dictionary<string, string> taskAsynchronizerParameters = flowMapItem.PatternParameters.GetKeyValuePairsFromString();

      // With the default the result is
      // "DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.UnlockedTask".
      string taskLockOptions = "UnlockedTask";

      if (taskAsynchronizerParameters.ContainsKey("TaskLockOptions"))
      {
        taskLockOptions = taskAsynchronizerParameters["TaskLockOptions"];
        taskAsynchronizerParameters.Remove("TaskLockOptions");
      }

      // Any parameter other than TaskLockOptions is still in the dictionary at this point and
      // causes the throw.
      if (taskAsynchronizerParameters.Count != 0)
        throw new ArgumentOutOfRangeException("PatternParameters", string.Format("DALVIZO.AppBuilder.Generator.FlowClassParts.AppPatternClassFields.GetBaseTypeCtorParameterStringOfTaskAsynchronizer: Unknown parameter '{0}'!", taskAsynchronizerParameters.Keys.ToList()[0]));

      string result = string.Format("DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.{0}", taskLockOptions);
      return result;
    }

    private static string ToPatternBaseTypeCtorParameterStringOfSwitch(this AppFlowMapItem flowMapItem)
    {
      Dictionary<string, string> switchParameters = flowMapItem.PatternParameters.GetKeyValuePairsFromString();

      // Key and Values are both optional and start out empty; they are consumed the same way as
      // the asynchronizer options, so any other key throws.
      string key = string.Empty;
      string values = string.Empty;

      if (switchParameters.ContainsKey("Key"))
      {
        key = switchParameters["Key"];
        switchParameters.Remove("Key");
      }

      if (switchParameters.ContainsKey("Values"))
      {
        values = switchParameters["Values"];
        switchParameters.Remove("Values");
      }

      if (switchParameters.Count != 0)
        throw new ArgumentOutOfRangeException("PatternParameters", string.Format("DALVIZO.AppBuilder.Generator.FlowClassParts.AppPatternClassFields.GetBaseTypeCtorParameterStringOfSwitch: Unknown parameter '{0}'!", switchParameters.Keys.ToList()[0]));

      if (!string.IsNullOrEmpty(values))
      {
        // Each comma-separated value becomes its own quoted string literal, joined with ", ".
        string[] splittedValues = values.Split(',');
        values = '"' + string.Join("\", \"", splittedValues)  + '"';
      }

      // For Key "Mode" and Values "A,B" the result is "Mode", "A", "B", with the quotes included
      // in the string.
      string result = '"' + key + "\", " + values;
      return result;
    }

    /// <summary>
    /// For KeyName "Reader" this gives "ReaderWrapperInstance".
    /// </summary>
    public static string ToWrapperInstanceNameString(this AppFlowMapItem flowMapItem)
    {
      return flowMapItem.KeyName + "WrapperInstance";
    }

    public static string ToWrapperTypeString(this AppFlowMapItem flowMaptItem)
    {
      // Only the segment after the last dot is kept, so "Some.Namespace.Reader" and "Reader" both
      // give "ReaderWrapper".
      if (flowMaptItem.TypeName.Contains("."))
      {
        string[] strSplit = flowMaptItem.TypeName.Split('.');
        return strSplit[strSplit.Length - 1] + "Wrapper";
      } 

      return flowMaptItem.TypeName + "Wrapper";
    }
    #endregion
  }
}
