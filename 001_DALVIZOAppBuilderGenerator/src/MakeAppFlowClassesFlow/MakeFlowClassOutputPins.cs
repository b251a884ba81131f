/*
 * Writes the output pin region of one generated flow class: a header listing the event names, then
 * one public event declaration per output pin typed from its argument infos. The container is then
 * passed on through DefaultOutputPin. A class without output pins gets no region but is still
 * passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
  public class MakeFlowClassOutputPins
  {
    #region Busines Methods

    public event Action<AppFlowClassContainer> DefaultOutputPin;

    public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
    {
      var appBuilderDefinition = AppBuilderDefinition.Instance;
      var fileContent = appBuilderDefinition.FileContent;

      if (flowClassContainer.FlowClassOutputPins.Collection.Count != 0)
      {
        var list =
          flowClassContainer.FlowClassOutputPins.Collection.Values.Select(w => w.EventName).ToList();

        var s = "\t\t#region Output pins: ";

        // Comma-joins the event names, e.g. Done and Failed give '#region Output pins: Done,
        // Failed'.
        var first = true;
        foreach (var name in list)
        {
          if (!first)
            s = s + ", ";

          s = s + name;
          first = false;
        }
        fileContent.Add(s);

        // Unlike the input pin methods, the events are written on consecutive lines with no blank
        // line between them.
        foreach (var codeClassOutputPin in flowClassContainer.FlowClassOutputPins.Collection.Values)
        {
          appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make output pin '{1}'.",
                                                           flowClassContainer.FlowClassName,
                                                           codeClassOutputPin.EventName));
          AddExpression(fileContent,codeClassOutputPin);
        }
        fileContent.Add("\t\t#endregion");
        fileContent.Add(string.Empty);
      }

      DefaultOutputPin(flowClassContainer);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Each output pin becomes a single line of the form public event &lt;action type&gt;
    /// &lt;name&gt;; the action type string is built by AppCodeClassArgInfoHelper from the event's
    /// argument infos.
    /// </summary>
    private static void AddExpression(IList<string> fileContent, AppFlowCodeClassOutputPin codeClassOutputPin)
    {
      fileContent.Add("\t\tpublic event " + AppCodeClassArgInfoHelper.GetEventActionArgString(codeClassOutputPin.EventArgInfos) + " " + codeClassOutputPin.EventName + ";");
    }

    #endregion
  }
}
