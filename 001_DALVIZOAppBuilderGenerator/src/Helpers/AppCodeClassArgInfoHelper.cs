using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Common;
using DALVIZO.AppBuilder.Generator.DataTypes;

namespace DALVIZO.AppBuilder.Generator.Helpers
{
  // This is a important helper that contains natural conversion methods for the AppCodeClassArgInfo object.

  internal static class AppCodeClassArgInfoHelper
  {
    #region Methods


    /// <summary>
    /// "System.Action&lt;int, string&gt;" becomes "int, string". Replace strips every occurrence of
    /// "System.Action&lt;", and only the final character is dropped, so the expression must end
    /// with '&gt;'.
    /// </summary>
    internal static AppCodeClassArgInfo ConvertToEventArgInfo(AppCodeClassArgInfo continuationMethodArgInfo)
    {
      // Normally we have a continuation action register method as a input pin, for example: System.Action<ComplexArgsRequest> RegisterInputPin
      // This information can not be used here. We need for a event definition the type inside the Action< ... > string, that looks like
      // ComplexArgsRequest Request.
      // Ok, this is what the following method will do. It detects a parameter argument info object that looks like a action register method
      // and convert it in a event parameter argument info definition. If the convert method will detect a non continuation action parameter method
      // it will return the info that it does not detect the correct continuation action and return null! In this case it is for sure, that the 
      // continuation method has no return on call parameters!

      if (continuationMethodArgInfo.ArgExpression.StartsWith("System.Action<", StringComparison.Ordinal))
      {
        AppCodeClassArgInfo result = new AppCodeClassArgInfo();

        result.ArgName = continuationMethodArgInfo.ArgName;
        result.ArgExpression = continuationMethodArgInfo.ArgExpression.Replace("System.Action<", String.Empty);
        result.ArgExpression = result.ArgExpression.Remove(result.ArgExpression.Length - 1, 1); // Removes the closed bracket at the string!

        return result;
      }

      return null;
    }

    /// <summary>
    /// This builds a new collection and leaves the input untouched. The remaining items keep their
    /// order.
    /// </summary>
    internal static AppCodeClassArgInfos ConvertToMethodArgInfos(AppCodeClassArgInfos continuationMethodArgInfo)
    {
      // The continuation arg info object could be used for input pin method calls. I remove all items, that are continuation action call parameters, 
      // because normally we do not call this methods with a continuation action parameter!

      AppCodeClassArgInfos result = new AppCodeClassArgInfos();

      result.Collection = continuationMethodArgInfo.Collection.Where(w => w.IsActionExpression == false).ToList();

      return result;
    }

    /// <summary>
    /// The names are positional and only the count matters: three infos give " (a0, a1, a2) " and
    /// none give " () ".
    /// </summary>
    internal static string GetBracketString(this AppCodeClassArgInfos eventArgInfos)
    {
      int eventArgInfoCount = eventArgInfos.Collection.Count;

      if (eventArgInfoCount == 0)
        return " () ";

      string result = " (a0";

      for (int i = 1; i < eventArgInfoCount; i++)
        result += ", a" + i;

      result += ") ";

      return result;
    }

    /// <summary>
    /// An action argument named "Result" is passed as "ResultOutputPin", so the generated caller
    /// must define an output pin with that name. An empty collection gives an empty string.
    /// </summary>
    internal static string GetMethodCallerArgString(AppCodeClassArgInfos parameterArgInfos)
    {
      string result = string.Empty;

      bool isFirstSeen = true;

      foreach (AppCodeClassArgInfo parameterArgInfo in parameterArgInfos.Collection)
      {
        if (isFirstSeen)
          isFirstSeen = false;
        else
          result += ", ";

        if (parameterArgInfo.IsActionExpression)
          result = result + parameterArgInfo.ArgName + "OutputPin";
        else
          result += parameterArgInfo.ArgName;
      }

      return result;
    }

    /// <summary>
    /// Remove(0, 7) drops "System." so "System.Action&lt;int&gt;" becomes "Action&lt;int&gt;".
    /// Other expressions are wrapped, so "int, string" becomes "Action&lt;int, string&gt;".
    /// </summary>
    internal static string GetEventActionArgString(AppCodeClassArgInfos appCodeClassArgInfos)
    {
      if (appCodeClassArgInfos.Collection.Count == 0)
        return "Action";

      string result = appCodeClassArgInfos.ToArgExpression();

      if (result.StartsWith("System.Action", StringComparison.Ordinal))
      {
        result = result.Remove(0, 7);
        return result;
      }

      result = "Action<" + result + ">";
      return result; 
    }
    #endregion
  }
}
