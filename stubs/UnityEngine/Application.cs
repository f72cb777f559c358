// Stand-in for Unity's Application: paths under the program folder, language from the current UI culture.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get { string p = AppContext.BaseDirectory + "persistent"; Directory.CreateDirectory(p); return p; }
        }
        // The editor's Assets folder: here the shipped data folder, so dataPath + "/Resources" is what Resources reads.
        public static string dataPath { get { return AppContext.BaseDirectory + "Data"; } }
        public static NetworkReachability internetReachability { get { return reachability; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                if (c.Name.StartsWith("zh")) return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO")
                    ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                string n = c.IsNeutralCulture || c.Parent == CultureInfo.InvariantCulture ? c.EnglishName : c.Parent.EnglishName;
                return Enum.TryParse(n, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
        Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish,
        Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
}
