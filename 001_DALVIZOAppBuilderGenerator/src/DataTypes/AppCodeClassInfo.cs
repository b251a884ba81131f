/*
 * Collects per-class data keyed by a string: the class and assembly names, interface and static
 * flags, further boolean settings, and the method and event infos that AppAssembly queries can
 * fill.
 */
using System;

namespace DALVIZO.AppBuilder.Generator.DataTypes
{
    public class AppCodeClassInfos
    {
        /// <summary>
        /// The key is a plain string and may differ from ClassName; adding a key twice throws
        /// ArgumentException.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, AppCodeClassInfo> Collection { get; private set; } = new System.Collections.Generic.Dictionary<string, AppCodeClassInfo>();
    }

    public class AppCodeClassInfo
    {
        public String StepTypeName { get; set; }
        public String AssemblyName { get; set; }
        public String ClassName { get; set; }
        public Boolean IsInterface { get; set; }
        public Boolean IsStatic { get; set; }
        public Boolean IsWrapped { get; set; }
        public Boolean IsToConfigure { get; set; }
        public Boolean IsToInitialize { get; set; }
        public AppCodeClassMethodInfos MethodInfos { get; set; } = new AppCodeClassMethodInfos();
        public AppCodeClassEventInfos EventInfos { get; set; } = new AppCodeClassEventInfos();
        
    }
}
