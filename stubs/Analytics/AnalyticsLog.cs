// Shared record for the analytics SDK stand-ins (Unity Analytics, Flurry, TalkingData, MTA): every event they are
// given is kept here in memory and logged; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AnalyticsLog
{
    public class Entry
    {
        public string Service, Name;
        public Dictionary<string, object> Parameters;
    }

    public static readonly List<Entry> Events = new List<Entry>();

    internal static void Record<T>(string service, string name, IEnumerable<KeyValuePair<string, T>> parameters)
    {
        var p = parameters == null ? new Dictionary<string, object>() : parameters.ToDictionary(kv => kv.Key, kv => (object)kv.Value);
        Events.Add(new Entry { Service = service, Name = name, Parameters = p });
        Debug.Log("[" + service + "] " + name + " {" + string.Join(", ", p.Select(kv => kv.Key + "=" + kv.Value)) + "}");
    }
}
