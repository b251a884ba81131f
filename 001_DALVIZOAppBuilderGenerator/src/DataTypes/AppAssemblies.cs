using System;
using System.Collections.Generic;
using System.IO;

namespace DALVIZO.AppBuilder.Generator.DataTypes
{
    /// <summary>
    /// The assemblies of the bin folder, keyed by AppAssembly.FullName (the dll path). .NET has no
    /// AppDomain.CreateDomain, so each assembly is loaded into the program itself; Dispose lets
    /// them go.
    /// </summary>
    public class AppAssemblies : IDisposable
    {
        public Dictionary<string, AppAssembly> Collection { get; private set; } = new Dictionary<string, AppAssembly>();

        /// <summary>
        /// The entry is added before loading, so a BadImageFormatException leaves it half added;
        /// RemoveAppAssembly takes it out again.
        /// </summary>
        public void AddAppAssembly(FileInfo fileInfo)
        {
            var appAssembly = new AppAssembly();
            Collection.Add(fileInfo.FullName, appAssembly);
            appAssembly.LoadAssembly(fileInfo);
        }

        public void RemoveAppAssembly(FileInfo fileInfo)
        {
            Collection.Remove(fileInfo.FullName);
        }

        public void Dispose()
        {
            Collection.Clear();
        }
    }
}
