/*
 * Turns a list of argument infos into comma-separated C# text. For (System.Int32 count,
 * System.String name), ToArgExpression gives "System.Int32, System.String", ToArgNames gives
 * "count, name" and ToArgParameterExpression gives "System.Int32 count, System.String name". An
 * empty collection gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.DataTypes
{
    public class AppCodeClassArgInfos
    {
        public string ToArgExpression()
        {
            List<string> value = this.Collection.Select(s => s.ArgExpression).ToList();
            return string.Join(", ", value);
        }

        public string ToArgNames()
        {
            List<string> value = this.Collection.Select(s => s.ArgName).ToList();
            return string.Join(", ", value);
        }

        public string ToArgParameterExpression()
        {
            List<string> value = this.Collection.Select(s => s.ArgParameterExpression).ToList();
            return string.Join(", ", value);
        }

        public IList<AppCodeClassArgInfo> Collection { get; set; } = new List<AppCodeClassArgInfo>();

    }

    [Serializable]
    public class AppCodeClassArgInfo
    {
        public String ArgName { get; set; }
        public String ArgExpression { get; set; }

        public String ArgParameterExpression
        {
            get
            {
                // Event and return arg infos built by AppAssembly carry an empty ArgName, so
                // reading this on them throws.
                if (String.IsNullOrEmpty(ArgName)) throw new ArgumentNullException("ArgName", "AppCodeClassArgInfo: ArgParameterExpression is not possible without ArgName!");
                return ArgExpression + " " + ArgName;
            }
        }

        public bool IsActionExpression
        {
            get
            {
                // A case-insensitive prefix test, so both a plain System.Action and any
                // System.Action<...> count.
                if (ArgExpression.StartsWith("System.Action", StringComparison.OrdinalIgnoreCase)) return true;
                return false;
            }
        }
    }


}
