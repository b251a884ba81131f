/*
 * Writes a parameterless constructor for the generated flow class, then always raises
 * DefaultOutputPin. The constructor creates the sub flow instances and the wrapper instances. It
 * is written only when there is at least one sub flow step, wrapped code class step or pattern
 * field. If there are none, nothing is added.
 */
namespace DALVIZO.AppBuilder.Generator.MakeAppFlowClassesFlow
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DALVIZO.AppBuilder.Generator.DataTypes;
    using DALVIZO.AppBuilder.Generator.FlowClassParts;
    using DALVIZO.AppBuilder.Generator.Helpers;
    using DALVIZO.AppDesigner.Contracts.DataTypes;
    using DALVIZO.AppDesigner.Contracts.Enumerators;

    public class MakeFlowClassCtor
    {
        public void DefaultInputPin(AppFlowClassContainer flowClassContainer)
        {
            AppBuilderDefinition appBuilderDefinition = AppBuilderDefinition.Instance;
            IList<string> fileContent = appBuilderDefinition.FileContent;

            Dictionary<AppFlowMapItem, AppCodeClassInfo> wrapperClassFields = new Dictionary<AppFlowMapItem, AppCodeClassInfo>();

            // Only non-flow steps without a pattern are checked. A step whose type name has no
            // code class info is logged as an error and gets no wrapper.
            foreach (AppFlowMapItem mapItem in flowClassContainer.FlowMapItem.Children.Values.Where(w => !w.IsFlowStep && w.Pattern == Patterns.NoPattern))
            {
                if (appBuilderDefinition.CodeClassInfos.Collection.ContainsKey(mapItem.TypeName))
                {
                    AppCodeClassInfo codeClassInfo = appBuilderDefinition.CodeClassInfos.Collection[mapItem.TypeName];

                    if (codeClassInfo.IsWrapped)
                    {
                        wrapperClassFields.Add(mapItem, codeClassInfo);
                    }
                }
                else
                {
                    appBuilderDefinition.AddMessage(AppMessages.Error, "Step '{0}': Can't find code class of step!", mapItem.TypeName);
                }
            }

            // The sub flow list is read again from the flow map item's Children, not from the
            // container's FlowClassFields.
            List<AppFlowMapItem> flowClassFields = flowClassContainer.FlowMapItem.Children.Values.Where(w => w.IsFlowStep).ToList();
            // Pattern fields alone are enough to write the constructor, though its body has no
            // line for them.
            if (flowClassFields.Count + wrapperClassFields.Count + flowClassContainer.PatternClassFields.Collection.Count != 0)
            {
                // Make ctor() ...
                fileContent.Add("\t\t#region Ctor() that creates sub flow classes");
                fileContent.Add("\t\tpublic " + flowClassContainer.FlowClassName + "()");
                fileContent.Add("\t\t{");

                foreach (AppFlowMapItem flowMapItem in flowClassFields)
                {
                    appBuilderDefinition.AddMessage(
                        AppMessages.Debug,
                        string.Format("Flow class '{0}': Make ctor of flow class field '{1}'.",
                        flowClassContainer.FlowClassName, flowMapItem.ToInstanceNameString()));

                    // The field name is built as KeyName plus "Instance".
                    fileContent.Add("\t\t\tthis." + flowMapItem.KeyName + "Instance = new " + flowMapItem.TypeName + "();");
                }

                foreach (KeyValuePair<AppFlowMapItem, AppCodeClassInfo> item in wrapperClassFields)
                {
                    appBuilderDefinition.AddMessage(
                        AppMessages.Debug,
                        string.Format("Flow class '{0}': Make ctor of wrapper class field '{1}'.",
                        flowClassContainer.FlowClassName, item.Key.ToWrapperInstanceNameString()));

                    string typeName;
                    // A qualified type name is cut to its last segment. For example, "A.B.Foo"
                    // gives "new FooWrapper()".
                    if (item.Key.TypeName.Contains("."))
                    {
                        string[] parts = item.Key.TypeName.Split(new char[] { '.' });
                        typeName = parts[parts.Length - 1];
                    }
                    else
                    {
                        typeName = item.Key.TypeName;
                    }

                    fileContent.Add("\t\t\tthis." + item.Key.KeyName + "WrapperInstance = new " + typeName + "Wrapper();");
                }

                fileContent.Add("\t\t}");
                fileContent.Add("\t\t#endregion");
                fileContent.Add(string.Empty);
            }

            // Invoke default output pin.
            this.DefaultOutputPin(flowClassContainer);
        }

        public event Action<AppFlowClassContainer> DefaultOutputPin;
    }
}
