using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace DALVIZO.AppBuilder.Generator.DataTypes
{
    /// <summary>
    /// The assemblies of the bin folder, keyed by AppAssembly.FullName (the dll path). .NET has no
    /// AppDomain.CreateDomain, so they are loaded into a collectible AssemblyLoadContext of their
    /// own, from a stream so the files are not held; Dispose unloads it and lets them go.
    /// </summary>
    public class AppAssemblies : IDisposable
    {
        public Dictionary<string, AppAssembly> Collection { get; private set; } = new Dictionary<string, AppAssembly>();

        /// <summary>
        /// Made with the first assembly, so an AppAssemblies that loads nothing leaves no context.
        /// </summary>
        private AppAssemblyLoadContext _LoadContext = null;

        /// <summary>
        /// The entry is added before loading, so a BadImageFormatException leaves it half added;
        /// RemoveAppAssembly takes it out again.
        /// </summary>
        public void AddAppAssembly(FileInfo fileInfo)
        {
            var appAssembly = new AppAssembly();
            Collection.Add(fileInfo.FullName, appAssembly);
            if (_LoadContext == null) _LoadContext = new AppAssemblyLoadContext();
            _LoadContext.Folders.Add(fileInfo.DirectoryName);
            appAssembly.LoadAssembly(fileInfo, _LoadContext.LoadAppAssembly(fileInfo.FullName));
        }

        public void RemoveAppAssembly(FileInfo fileInfo)
        {
            Collection.Remove(fileInfo.FullName);
        }

        /// <summary>
        /// The context goes once nothing refers to its assemblies any more.
        /// </summary>
        public void Dispose()
        {
            Collection.Clear();
            _LoadContext?.Unload();
        }

        private class AppAssemblyLoadContext : AssemblyLoadContext
        {
            /// <summary>
            /// The names of the program's own assemblies: the framework, Contracts and Core with the
            /// patterns that code steps use.
            /// </summary>
            private static readonly HashSet<string> _ProgramAssemblyNames = new HashSet<string>(((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES") ?? string.Empty).Split(Path.PathSeparator).Select(Path.GetFileNameWithoutExtension));

            public HashSet<string> Folders { get; } = new HashSet<string>();

            public AppAssemblyLoadContext() : base("AppAssemblies", true)
            {
            }

            /// <summary>
            /// A dll that the program holds too is the program's own copy, so the code steps and the
            /// program share its types; one this context holds already, as a reference of another,
            /// is that; any other is read into this context. A file that is no .NET assembly throws
            /// BadImageFormatException.
            /// </summary>
            public Assembly LoadAppAssembly(string path)
            {
                var tAssemblyName = AssemblyName.GetAssemblyName(path);
                if (_ProgramAssemblyNames.Contains(tAssemblyName.Name)) return Default.LoadFromAssemblyName(new AssemblyName(tAssemblyName.Name));
                var tAssembly = Assemblies.FirstOrDefault(w => w.GetName().Name == tAssemblyName.Name);
                if (tAssembly != null) return tAssembly;
                using (var tStream = File.OpenRead(path)) return LoadFromStream(tStream);
            }

            /// <summary>
            /// A reference of a loaded assembly: null hands the program's own ones on to the default
            /// context; any other is looked for beside the dlls of the bin folder.
            /// </summary>
            protected override Assembly Load(AssemblyName assemblyName)
            {
                if (_ProgramAssemblyNames.Contains(assemblyName.Name)) return null;
                var tPath = Folders.Select(s => Path.Combine(s, assemblyName.Name + ".dll")).FirstOrDefault(File.Exists);
                return tPath == null ? null : LoadAppAssembly(tPath);
            }
        }
    }
}
