/*
 * Wraps one loaded assembly and answers reflection queries about its exported types, each looked
 * up by full name. LoadAssembly fills the exported-type array that every query searches through
 * GetTypeByFullName. The methods then read public methods, events, parameters and return types.
 * They turn each type into a C#-style expression string: generic types are rendered recursively by
 * cutting the backtick arity suffix and joining the rendered type arguments inside angle brackets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace DALVIZO.AppBuilder.Generator.DataTypes
{
    /// <summary>
    /// Derives from MarshalByRefObject so the loaded assembly can stay apart from the program; on
    /// .NET it lies in the collectible load context of AppAssemblies. Results are materialized
    /// lists of strings or [Serializable] arg infos, so nothing keeps a type of it alive.
    /// </summary>
    public class AppAssembly : MarshalByRefObject
    {
        public String FullName { get; private set; }
        /// <summary>
        /// A new list is built on every read, so callers never hold the array itself.
        /// </summary>
        public IEnumerable<String> ExportedTypeNames { get { return _ExportedTypes.Select(s => s.FullName).ToList(); } }

        /// <summary>
        /// Must be called before any other member, since the type lookups all read the
        /// exported-type array it fills. AppAssemblies loads the assembly of the file.
        /// </summary>
        public void LoadAssembly(FileSystemInfo fileInfo, Assembly assembly)
        {
            FullName = fileInfo.FullName;
            _Assembly = assembly;
            // GetExportedTypes yields only publicly visible types, public nested types included,
            // whose FullName uses '+' between outer and inner names.
            _ExportedTypes = _Assembly.GetExportedTypes();
        }

        public bool IsInterface(string typeName)
        {
            return this.GetTypeByFullName(typeName).IsInterface;
        }

        public bool IsStatic(string typeName)
        {
            Type type = this.GetTypeByFullName(typeName);
            // Reflection reports interfaces as abstract, so they are excluded first; for any other
            // type the answer is just IsAbstract.
            if(type.IsInterface) return false;
            return this.GetTypeByFullName(typeName).IsAbstract;
        }

        private Type GetTypeByFullName(String fullName)
        {
            // Returns null when no exported type has that full name; every caller dereferences the
            // result, so an unknown name ends in a NullReferenceException.
            return _ExportedTypes.Where(s => s.FullName == fullName).FirstOrDefault();
        }

        public IList<String> GetMethodNames(string typeName)
        {
            var type = this.GetTypeByFullName(typeName);
            // GetMethods without binding flags already returns only public methods, static and
            // instance, inherited ones such as ToString and property accessors such as get_X
            // included; overloads give repeated names.
            var methodInfos = type.GetMethods().Where(s => s.IsPublic); 
            return methodInfos.Select(s => s.Name).ToList(); 
        }

        public IList<String> GetEventNames(string className)
        {
            var type = this.GetTypeByFullName(className);
            // Without binding flags only public events are returned.
            var eventInfos = type.GetEvents(); 
            return eventInfos.Select(s => s.Name).ToList(); 
        }

        public IList<AppCodeClassArgInfo> GetClassMethodParameterArgInfos(string className, string methodName)
        {
            var type = this.GetTypeByFullName(className);
            // Among overloads the first match from GetMethods is taken; a missing name yields null
            // below, unlike an empty list for a parameterless method.
            var methodInfo = type.GetMethods().FirstOrDefault(w => w.Name == methodName);
            if (methodInfo == null) return null;
            var parameterInfos = methodInfo.GetParameters();
            if (parameterInfos.Length == 0) return new List<AppCodeClassArgInfo>();
            var collection = new List<AppCodeClassArgInfo>(parameterInfos.Length);
            foreach (var parameterInfo in parameterInfos) collection.Add(GetClassMethodArgInfo(parameterInfo));
            return collection;
        }

        public Boolean GetClassEventIsStatic(string typeName, string eventName)
        {
            var type = this.GetTypeByFullName(typeName);
            var eventInfo = type.GetEvent(eventName);
            // EventInfo has no IsStatic of its own, so the add accessor decides.
            var isStatic = eventInfo.GetAddMethod().IsStatic;
            return isStatic;
        }

        public IList<AppCodeClassArgInfo> GetClassEventArgDefinitions(string typeName, string eventName)
        {
            var type = this.GetTypeByFullName(typeName);
            var eventInfo = type.GetEvent(eventName);
            // For Action<int, string> this gives Int32 and String; a non-generic handler such as
            // EventHandler gives none, hence an empty list, and the names stay empty because only
            // types are known.
            var typeList = eventInfo.EventHandlerType.GenericTypeArguments;
            if (typeList.Length == 0) return new List<AppCodeClassArgInfo>();

            var collection = new List<AppCodeClassArgInfo>(typeList.Length);
            foreach (var genericType in typeList)
            {
                collection.Add(new AppCodeClassArgInfo() { ArgExpression = this.GetArgExpressionOfType(genericType), ArgName = string.Empty });
            }
            return collection;
        }

        public AppCodeClassArgInfo GetClassMethodReturnArgDefnition(string className, string functionName)
        {
            var type = this.GetTypeByFullName(className);
            // Type.GetMethod(name) throws AmbiguousMatchException when the name is overloaded;
            // void maps to null so the method info counts as no function.
            var method = type.GetMethod(functionName).ReturnType;
            if (method == typeof(void)) return null;
            return new AppCodeClassArgInfo() { ArgExpression = this.GetArgExpressionOfType(method), ArgName = string.Empty };
        }

        private AppCodeClassArgInfo GetClassMethodArgInfo(ParameterInfo parameterInfo)
        {
            if (!parameterInfo.ParameterType.IsGenericType)
            {
                return new AppCodeClassArgInfo()
                {
                    ArgName = parameterInfo.Name,
                    ArgExpression = parameterInfo.ParameterType.FullName
                };
            }
            else
            {
                List<string> genericTypeNames = new List<string>(parameterInfo.ParameterType.GenericTypeArguments.Length);
                foreach (var genericType in parameterInfo.ParameterType.GenericTypeArguments)
                {
                    genericTypeNames.Add(this.GetArgExpressionOfType(genericType));
                }
                // The constructed type is passed here, but its FullName still holds the backtick,
                // so the cut gives the same prefix; List<Dictionary<string, int>> becomes
                // "System.Collections.Generic.List<System.Collections.Generic.Dictionary<System.String,
                // System.Int32>>".
                var argExpression = GetGenericTypeName(parameterInfo.ParameterType) + "<" + string.Join(", ", genericTypeNames) + ">";
                return new AppCodeClassArgInfo()
                {
                    ArgName = parameterInfo.Name,
                    ArgExpression = argExpression
                };
            }
        }

        private string GetArgExpressionOfType(Type type)
        {
            // Recursion stops at the first non-generic type, whose FullName is used as is.
            if (!type.IsGenericType) return type.FullName;
            List<string> genericTypeNames = new List<string>(type.GenericTypeArguments.Length);
            foreach (var genericType in type.GenericTypeArguments)
            {
                genericTypeNames.Add(this.GetArgExpressionOfType(genericType));
            }
            return GetGenericTypeName(type.GetGenericTypeDefinition()) + "<" + string.Join(", ", genericTypeNames) + ">";
        }

        private static string GetGenericTypeName(Type type)
        {
            // "System.Action`2" splits to "System.Action"; a type name without a backtick reaches
            // the throw.
            if (type.FullName.Contains('`')) return type.FullName.Split('`').First();
            throw new ArgumentOutOfRangeException("type", string.Format("GetGenericTypeName: Given type '{0}' is not a generic type!", type.ToString()));
        }

        private Assembly _Assembly = null;
        private Type[] _ExportedTypes = null;
    }
}
