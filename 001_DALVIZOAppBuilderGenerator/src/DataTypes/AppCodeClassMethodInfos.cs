/*
 * Holds the methods of one class as pin-keyed infos and picks groups of them. Functions are
 * methods with a return arg info. Continuation methods take a parameter whose type text starts
 * with "System.Action". The input-pin lookup selects by PinKeyName. An empty pin key disables the
 * pin filter in the first two queries. The input-pin lookup has no such fallback and throws when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.DataTypes
{
    public class AppCodeClassMethodInfos
    {
        public IList<AppCodeClassMethodInfo> GetFunctions(string pinKeyName)
        {
            // Null or empty pin key returns every function regardless of pin.
            if (String.IsNullOrEmpty(pinKeyName))
                return this.Collection.Values.Where(w => w.ReturnArgInfo != null).ToList();
            else
                return this.Collection.Values.Where(w => w.PinKeyName == pinKeyName && w.ReturnArgInfo != null).ToList();
        }

        public IList<AppCodeClassMethodInfo> GetContinuationMethods(string pinKeyName)
        {
            List<AppCodeClassMethodInfo> result = new List<AppCodeClassMethodInfo>();
            foreach (var item in this.Collection.Values)
            {
                // Ordinal and case-sensitive, unlike IsActionExpression; a method is added once
                // per matching Action parameter, so one with two such parameters appears twice
                // when no pin key is given.
                foreach(var argInfo in item.ParameterArgInfos.Collection.Where(w => w.ArgExpression.StartsWith("System.Action", StringComparison.Ordinal)))
                {
                    if (String.IsNullOrEmpty(pinKeyName))
                        result.Add(item);
                    else
                    {
                        // The pin key is matched against the Action parameter's name, not the
                        // method's own PinKeyName.
                        if (pinKeyName == argInfo.ArgName) result.Add(item);
                    }
                }
            }
            return result;
        }

        public AppCodeClassMethodInfo GetInputPinMethodInfo(string pinKeyName)
        {
            // First throws InvalidOperationException when no method has that pin key.
            return this.Collection.Values.First(w => w.PinKeyName == pinKeyName);
            
        }

        public Dictionary<string, AppCodeClassMethodInfo> Collection { get; private set; } = new Dictionary<string, AppCodeClassMethodInfo>();

    }

    public class AppCodeClassMethodInfo
    {
        public String PinKeyName { get; set; }
        public Boolean IsDefaultInputPin { get; set; }
        public Boolean IsDefaultOutputPin { get; set; }
        public String MethodName { get; set; }
        public AppCodeClassArgInfos ParameterArgInfos { get; set; } = new AppCodeClassArgInfos();
        /// <summary>
        /// Stays null for void methods, which is what IsFunction and GetFunctions test.
        /// </summary>
        public AppCodeClassArgInfo ReturnArgInfo { get; set; } = null;

        public AppCodeClassMethodInfo(string pinKeyName, string methodName)
        {
            this.PinKeyName = pinKeyName;
            this.MethodName = methodName;
        }

        public bool IsFunction { get { if (ReturnArgInfo == null) return false; return true; } }
        public bool IsContinuationMethod
        {
            get
            {
                foreach (var item in this.ParameterArgInfos.Collection)
                {
                    if (item.ArgExpression.StartsWith("System.Action", StringComparison.Ordinal)) return true;
                }
                return false;
            }
        }
    }
}
