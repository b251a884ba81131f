/*
 * Holds the generator's shared state behind one static Instance: the loaded assemblies, the
 * collected class infos, the flow class containers, the lines of output file content and a
 * timestamped message log.
 */
using DALVIZO.AppBuilder.Generator.FlowClassParts;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DALVIZO.AppBuilder.Generator.DataTypes
{
    public class AppBuilderDefinition
    {
        /// <summary>
        /// A public static field, so any code can read or replace the shared instance.
        /// </summary>
        public static AppBuilderDefinition Instance = new AppBuilderDefinition();

        public AppAssemblies Assemblies { get; set; } = new AppAssemblies();
        public AppCodeClassInfos CodeClassInfos { get; set; } = new AppCodeClassInfos();
        public ObservableCollection<AppProgressMessage> Messages { get; private set; } = new ObservableCollection<AppProgressMessage>();
        public void AddMessage(int level, string content, params string[] parameters)
        {
            string message;
            // Formatting happens only when arguments are given; without them, braces in content
            // pass through literally, while with them literal braces must be doubled or
            // String.Format throws FormatException.
            if (parameters == null) message = content;
            else if (parameters.Length == 0) message = content;
            else message = String.Format(content, parameters);
            Messages.Add(new AppProgressMessage(DateTime.Now, level, message));
        }
        public IList<String> FileContent { get; private set; } = new List<String>();

        public AppFlowClassContainers FlowClassContainers { get; set; } = new AppFlowClassContainers();
    }

}
