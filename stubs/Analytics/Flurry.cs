// Stand-in for the Flurry Unity SDK: setup calls are logged, events are recorded in AnalyticsLog; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace FlurrySDK
{
    public class Flurry
    {
        public enum LogLevel { VERBOSE }
        public enum Gender { FEMALE }

        public class Builder
        {
            bool crashReporting, logEnabled;
            LogLevel logLevel;

            public Builder WithCrashReporting(bool enabled) { crashReporting = enabled; return this; }
            public Builder WithLogEnabled(bool enabled) { logEnabled = enabled; return this; }
            public Builder WithLogLevel(LogLevel level) { logLevel = level; return this; }

            public void Build(string apiKey)
            {
                Debug.Log("[Flurry] session " + apiKey + " crashReporting=" + crashReporting + " log=" + logEnabled + " " + logLevel);
            }
        }

        public static int GetAgentVersion() { return 0; } // no agent here
        public static string GetReleaseVersion() { return "stand-in"; }
        public static void SetAge(int age) { Debug.Log("[Flurry] age " + age); }
        public static void SetGender(Gender gender) { Debug.Log("[Flurry] gender " + gender); }
        public static void SetReportLocation(bool reportLocation) { Debug.Log("[Flurry] reportLocation " + reportLocation); }

        /// <summary>
        /// timed is ignored here. In the Flurry SDK, true starts a timed event that a later
        /// EndTimedEvent call closes.
        /// </summary>
        public static void LogEvent(string eventId, IDictionary<string, string> parameters, bool timed)
        {
            AnalyticsLog.Record("Flurry", eventId, parameters);
        }
    }
}
