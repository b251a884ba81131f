/*
 * Holds named lists of allowed switch values plus the value currently chosen, kept in one static
 * dictionary so every switch built with the same key shares a single table.
 */
using System.Collections.Generic;

namespace DALVIZO.AppDesigner.Core.Datatypes
{
    public class SwitchTable 
    {
        public string Key { get; private set; }

        public IList<string> Values { get; private set; }

        public string CurrentValue { get; set; }

        public SwitchTable(string key)
        {
            Key = key;
            Values = new List<string>();
            // Stays null until a value is set, which switches treat as not set yet.
            CurrentValue = null;
        }
    }
    
    public static class SwitchTableCache
    {
        public static Dictionary<string, SwitchTable> SwitchTables { get; private set; }

        static SwitchTableCache()
        {
            SwitchTables = new Dictionary<string, SwitchTable>();
        }
    }

}
