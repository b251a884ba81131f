/*
 * Writes a Configure(object value) method into the generated flow class that forwards the value to
 * each child field that takes configuration, then passes the container on through
 * DefaultOutputPin. Unlike the pin regions, the method and its region are always written, with an
 * empty body when no field qualifies. Calls are grouped: code class fields first, then wrapper
 * fields, then nested flow class fields.
 */
using System;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
  public class MakeFlowConfigure
  {
   #region Busines Methods

    public event Action<AppFlowClassContainer> DefaultOutputPin;

    public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
    {
      var appBuilderDefinition = AppBuilderDefinition.Instance;
      var fileContent = appBuilderDefinition.FileContent;
      fileContent.Add("\t\t#region Configure(object value)");
      fileContent.Add("\t\tpublic void Configure(object value)");
      fileContent.Add("\t\t{");

      // A code class field is configured only when its class info has IsToConfigure set and the
      // field is not a single instance; the entry's key supplies the field name and the
      // single-instance flag, its value the configure flag.
      foreach(var codeClassInfo in flowClassContainer.CodeClassFields.Collection)
        if (codeClassInfo.Value.IsToConfigure && !codeClassInfo.Key.IsSingleInstance)
        {
          appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make configure of code class field '{1}'.",
                                                           flowClassContainer.FlowClassName,
                                                           codeClassInfo.Key.ToInstanceNameString()));
          fileContent.Add("\t\t\tthis." + codeClassInfo.Key.ToInstanceNameString() + ".Configure(value);");
        }

      // Wrapper fields qualify only if the class they wrap needs configuring, and they are
      // addressed by the wrapper instance name.
      foreach(var wrapperClassContainer in flowClassContainer.WrapperClassContainers.Collection.Where(w => w.WrappedClassIsToConfigure))
      {
        appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make configure of wrapper class field '{1}'.",
                                                         flowClassContainer.FlowClassName,
                                                         wrapperClassContainer.FlowMapItem.ToWrapperInstanceNameString()));
        fileContent.Add("\t\t\tthis." + wrapperClassContainer.FlowMapItem.ToWrapperInstanceNameString() + ".Configure(value);");
      }

      // Every nested flow class field gets a call unconditionally, since this method is written
      // for every generated flow class, so each one has a Configure method.
      foreach(var flowClassField in flowClassContainer.FlowClassFields.Collection)
      {
        appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make configure of flow class field '{1}'.",
                                                         flowClassContainer.FlowClassName,
                                                         flowClassField.ToInstanceNameString()));
        fileContent.Add("\t\t\tthis." + flowClassField.ToInstanceNameString() + ".Configure(value);");
      }

      fileContent.Add("\t\t}");
      fileContent.Add("\t\t#endregion");
      fileContent.Add(string.Empty);

      DefaultOutputPin(flowClassContainer);
    }

   #endregion
  }
}
