// Stand-in for TalkingData Game Analytics: sessions are logged, events are recorded in AnalyticsLog; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId) { Debug.Log("[TalkingData] start " + appId + " channel " + channelId); }
    public static void OnEnd() { Debug.Log("[TalkingData] end"); }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        AnalyticsLog.Record("TalkingData", actionId, parameters);
    }
}
