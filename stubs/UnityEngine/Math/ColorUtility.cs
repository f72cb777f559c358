// Stand-in for Unity's UnityEngine.ColorUtility: parses HTML hex colour strings.
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        // Accepts "#RRGGBB" and "#RRGGBBAA"; on failure color is (0,0,0,0).
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default(Color);
            if (!htmlString.StartsWith("#")) return false;
            string hex = htmlString.Substring(1);
            if (hex.Length == 6) hex += "FF";
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v)) return false;
            color = new Color((v >> 24 & 0xFF) / 255f, (v >> 16 & 0xFF) / 255f, (v >> 8 & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }
}
