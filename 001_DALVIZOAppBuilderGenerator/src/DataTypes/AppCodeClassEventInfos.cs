/*
 * Lists the events of one class, each tied to an output pin key and carrying its static flag and
 * handler argument infos. The dictionary holds them, and GetOutputPinEventInfo finds one by pin
 * key rather than by dictionary key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.DataTypes
{
    public class AppCodeClassEventInfos
    {
        public AppCodeClassEventInfo GetOutputPinEventInfo(string pinKeyName)
        {
            // A linear scan over the values, not a key lookup; returns null when no pin matches.
            return this.Collection.Values.FirstOrDefault(w => w.PinKeyName == pinKeyName);
        }

        public Dictionary<string, AppCodeClassEventInfo> Collection { get; private set; } = new Dictionary<string, AppCodeClassEventInfo>();
    }

    public class AppCodeClassEventInfo
    {
        public String PinKeyName { get; set; }
        public Boolean IsDefaultOutputPin { get; set; }
        public Boolean IsStatic { get; set; }
        public String EventName { get; set; }
        public AppCodeClassArgInfos EventArgInfos { get; set; } = new AppCodeClassArgInfos();

        public AppCodeClassEventInfo(string pinKeyName, string eventName)
        {
            this.PinKeyName = pinKeyName;
            this.EventName = eventName;
        }
    }
}
