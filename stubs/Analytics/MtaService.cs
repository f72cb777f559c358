// Stand-in for Tencent MTA's MtaService: setup calls are logged, events are recorded in AnalyticsLog; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class MtaService
{
    public static void SetDebugEnable(bool enable) { Debug.Log("[MTA] debug " + enable); }
    public static void SetInstallChannel(string channel) { Debug.Log("[MTA] channel " + channel); }
    public static void StartStatServiceWithAppKey(string appKey) { Debug.Log("[MTA] start " + appKey); }

    public static void TrackCustomKVEvent(string eventId, Dictionary<string, string> properties)
    {
        AnalyticsLog.Record("MTA", eventId, properties);
    }
}
