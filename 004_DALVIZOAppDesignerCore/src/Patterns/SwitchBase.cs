/*
 * Routes calls by a named string setting. Each switch registers its allowed values under a key in
 * the shared SwitchTableCache. SetSwitchValueInputPin checks a value and stores it in that table,
 * and DoSwitchInputPin later reads it and hands it, with any carried values, to the subclass's
 * DoSwitch. Because the table lives in a static cache, switches created with the same key share
 * one list of allowed values and one current value. A value must be set before DoSwitchInputPin is
 * called.
 */
using System;
using System.Linq;
using DALVIZO.AppDesigner.Core.Datatypes;

namespace DALVIZO.AppDesigner.Core.Patterns
{
    public abstract class SwitchBaseCommon
    {
        protected string SwitchTableKey { get; private set; }
        
        /// <summary>
        /// Registers the table only on first use of a key, so a later switch with the same key
        /// keeps the first switch's values and ignores its own. Calling with no values gives an
        /// empty array and so an empty table that rejects every value, while passing null registers
        /// nothing.
        /// </summary>
        protected SwitchBaseCommon(string key, params string[] switchTableValues)
        {
            SwitchTableKey = key;
            
            if (switchTableValues != null && !SwitchTableCache.SwitchTables.ContainsKey(SwitchTableKey))
            {
                var tSwitchTable = new SwitchTable(SwitchTableKey);

                for (int index = 0; index < switchTableValues.Length; index++)
                {
                    tSwitchTable.Values.Add(switchTableValues[index]);
                }
                        
                SwitchTableCache.SwitchTables.Add(SwitchTableKey, tSwitchTable);
            }
        }

        public void SetSwitchValueInputPin(string value)
        {
            if (!SwitchTableCache.SwitchTables.ContainsKey(SwitchTableKey))
            {
                throw new ArgumentOutOfRangeException("SwitchTableKey",
                    string.Format("SwitchTable with key '{0}' does not exist!", SwitchTableKey));
            }

            SwitchTable tSwitchTable = SwitchTableCache.SwitchTables[SwitchTableKey];

            if (value == null)
            {
                throw new ArgumentOutOfRangeException("value",
                    string.Format("SwitchTable '{0}': Null value is not allowed!", SwitchTableKey));
            }
                    
            var tValue = value.ToString();
            // Exact, case-sensitive string match, so with values A and B the value "b" yields null
            // and is rejected.
            var tResult = tSwitchTable.Values.FirstOrDefault(w => w == tValue);

            // IsNullOrEmpty also rejects an empty string even if it was listed as allowed.
            if (String.IsNullOrEmpty(tResult))
                throw new ArgumentOutOfRangeException(
                    "value",
                    string.Format("The value '{0}' is not allowed for SwitchTable '{1}'", tValue,
                        SwitchTableKey));

            // Stored before the event is raised so that handlers, and any switch sharing the key,
            // already see the new value.
            tSwitchTable.CurrentValue = tValue;
            
            SwitchValueOutputPin(value);
        }

        /// <summary>
        /// Starts with an empty handler so raising it needs no subscriber.
        /// </summary>
        public event Action<string> SwitchValueOutputPin = r =>{};
    }
    
    
    public abstract class Switch : SwitchBaseCommon
    {
        protected Switch(string key, params string[] switchTableValues) : base(key, switchTableValues)
        { }
        
        /// <summary>
        /// Example: after a switch built with key Mode and values A and B receives
        /// SetSwitchValueInputPin("B"), this calls DoSwitch("B"). Before any value is set it throws
        /// ArgumentNullException, and a key never registered makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public void DoSwitchInputPin()
        {
            var tSwitchTable = SwitchTableCache.SwitchTables[SwitchTableKey];

            if (String.IsNullOrEmpty(tSwitchTable.CurrentValue))
                throw new ArgumentNullException(String.Format("The current value of SwitchTable '{0}' is not set yet!",
                    SwitchTableKey));

            DoSwitch(tSwitchTable.CurrentValue);
        }

        protected abstract void DoSwitch(string switchValue);
    }

    public abstract class Switch<T> : SwitchBaseCommon
    {
        protected Switch(string key, params string[] switchTableValues) : base(key, switchTableValues)
        { }
        
        /// <summary>
        /// Works like the non-generic version, but forwards the carried value unchanged alongside
        /// the current switch value.
        /// </summary>
        public void DoSwitchInputPin(T sendValue)
        {
            var tSwitchTable = SwitchTableCache.SwitchTables[SwitchTableKey];

            if (String.IsNullOrEmpty(tSwitchTable.CurrentValue))
                throw new ArgumentNullException(String.Format("The current value of SwitchTable '{0}' is not set yet!",
                    SwitchTableKey));

            DoSwitch(tSwitchTable.CurrentValue, sendValue);
        }

        protected abstract void DoSwitch(string switchValue, T sendValue1);
    }

    public abstract class Switch<S,T> : SwitchBaseCommon
    {
        protected Switch(string key, params string[] switchTableValues) : base(key, switchTableValues)
        { }
        
        public void DoSwitchInputPin(S sendValue1, T sendValue2)
        {
            var tSwitchTable = SwitchTableCache.SwitchTables[SwitchTableKey];

            if (String.IsNullOrEmpty(tSwitchTable.CurrentValue))
                throw new ArgumentNullException(String.Format("The current value of SwitchTable '{0}' is not set yet!",
                    SwitchTableKey));

            DoSwitch(tSwitchTable.CurrentValue, sendValue1, sendValue2);
        }

        protected abstract void DoSwitch(string switchValue, S sendValue1, T sendValue2);
    }

    public abstract class Switch<R,S,T> : SwitchBaseCommon
    {
        protected Switch(string key, params string[] switchTableValues) : base(key, switchTableValues)
        { }
        
        public void DoSwitchInputPin(R sendValue1, S sendValue2, T sendValue3)
        {
            var tSwitchTable = SwitchTableCache.SwitchTables[SwitchTableKey];

            if (String.IsNullOrEmpty(tSwitchTable.CurrentValue))
                throw new ArgumentNullException(String.Format("The current value of SwitchTable '{0}' is not set yet!",
                    SwitchTableKey));

            DoSwitch(tSwitchTable.CurrentValue, sendValue1, sendValue2, sendValue3);
        }

        protected abstract void DoSwitch(string switchValue, R sendValue1, S sendValue2, T sendValue3);
    }
    
}
