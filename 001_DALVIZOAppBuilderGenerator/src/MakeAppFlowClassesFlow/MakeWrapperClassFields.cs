/*
 * Declares a public property with a private setter for each wrapped code class of a flow class,
 * inside a 'Wrapper class fields' region, and then passes the container on through
 * DefaultOutputPin. Types and names come from each entry's key, via the same
 * ToWrapperInstanceNameString naming that the input pin, Configure and Initialize generators use
 * to call the wrappers.
 */
using System;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppBuilder.Generator.Helpers;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
  public class MakeWrapperClassFields
  {
    #region Busines Methods

    public event Action<AppFlowClassContainer> DefaultOutputPin;

    public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
    {
      // Without wrapped classes no region is written, though the container is still passed on.
      if (flowClassContainer.WrapperClassFields.Collection.Count != 0)
      {
        var appBuilderDefinition = AppBuilderDefinition.Instance;
        var fileContent = appBuilderDefinition.FileContent;
        fileContent.Add("\t\t#region Wrapper class fields");
        foreach (var codeClassInfo in flowClassContainer.WrapperClassFields.Collection)
        {
          appBuilderDefinition.AddMessage(AppMessages.Debug, string.Format("Flow class '{0}': Make wrapper class field '{1}'.",
                                                           flowClassContainer.FlowClassName,
                                                           codeClassInfo.Key.ToWrapperInstanceNameString()));
          fileContent.Add("\t\tpublic " + codeClassInfo.Key.ToWrapperTypeString() + " " + codeClassInfo.Key.ToWrapperInstanceNameString() + " { get; private set; }");
        }
        fileContent.Add("\t\t#endregion");
        fileContent.Add(string.Empty);
      }

      DefaultOutputPin(flowClassContainer);
    }

    #endregion
  }
}
