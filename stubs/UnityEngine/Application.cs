// Stand-in for Unity's Application: paths under the program folder, the network always reachable, language from the
// current UI culture (only Chinese is told apart).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get { string p = AppContext.BaseDirectory + "persistent"; Directory.CreateDirectory(p); return p; }
        }
        // The editor's Assets folder: here the shipped data folder, so dataPath + "/Resources" is what Resources reads.
        public static string dataPath { get { return AppContext.BaseDirectory + "Data"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string n = CultureInfo.CurrentUICulture.Name;
                if (!n.StartsWith("zh")) return SystemLanguage.Unknown;
                return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO")
                    ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { ChineseSimplified, ChineseTraditional, Unknown }
}
