/*
 * Writes an Initialize(object value) method into the generated flow class and then passes the
 * container on through DefaultOutputPin. The body calls Initialize(value) on qualifying children
 * in a fixed order: code class fields, then wrappers, then nested flow classes. When none qualify,
 * the method is still emitted with an empty body.
 */
using System;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
  public class MakeFlowInitialize
  {
    #region Busines Methods

    public event Action<AppFlowClassContainer> DefaultOutputPin;

    public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
    {
      var appBuilderDefinition = AppBuilderDefinition.Instance;
      var fileContent = appBuilderDefinition.FileContent;
      fileContent.Add("\t\t#region Initialize(object value)");
      fileContent.Add("\t\tpublic void Initialize(object value)");
      fileContent.Add("\t\t{");


      // A code class field is skipped when its class info has IsToInitialize false or when its key
      // marks it as a single instance; e.g. a field flagged as single instance never gets a call
      // here, even if its class needs initializing.
      foreach(var codeClassInfo in flowClassContainer.CodeClassFields.Collection)
        if (codeClassInfo.Value.IsToInitialize && !codeClassInfo.Key.IsSingleInstance)
        {
          appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make initialize of code class field '{1}'.",
                                                           flowClassContainer.FlowClassName,
                                                           codeClassInfo.Key.ToInstanceNameString()));
          fileContent.Add("\t\t\tthis." + codeClassInfo.Key.ToInstanceNameString() + ".Initialize(value);");
        }

      // Wrappers qualify through WrappedClassIsToInitialize and are called by their wrapper
      // instance name, not by the wrapped class field name.
      foreach(var wrapperClassContainer in flowClassContainer.WrapperClassContainers.Collection.Where(w => w.WrappedClassIsToInitialize))
      {
        appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make initialize of wrapper class field '{1}'.",
                                                         flowClassContainer.FlowClassName,
                                                         wrapperClassContainer.FlowMapItem.ToWrapperInstanceNameString()));
        fileContent.Add("\t\t\tthis." + wrapperClassContainer.FlowMapItem.ToWrapperInstanceNameString() + ".Initialize(value);");
      }

      // Nested flow fields are always called, since every generated flow class receives this
      // Initialize method.
      foreach(var flowClassField in flowClassContainer.FlowClassFields.Collection)
      {
        appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make initialize of flow class field '{1}'.",
                                                         flowClassContainer.FlowClassName,
                                                         flowClassField.ToInstanceNameString()));
        fileContent.Add("\t\t\tthis." + flowClassField.ToInstanceNameString() + ".Initialize(value);");
      }

      fileContent.Add("\t\t}");
      fileContent.Add("\t\t#endregion");
      fileContent.Add(string.Empty);

      DefaultOutputPin(flowClassContainer);
    }

    #endregion
  }
}
