// Stand-in for Unity's Input: axes and keys set by the host (UnityHost.SetAxis/SetKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetKeyDown(KeyCode key) { return downFrame.TryGetValue(key, out int f) && f == Time.frameCount; }

        internal static void SetAxis(string name, float v) { axes[name] = v; }
        // A key pressed between frames reads as "down" during the next frame only.
        internal static void SetKey(KeyCode key, bool down)
        {
            if (!down) downFrame.Remove(key);
            else if (!downFrame.ContainsKey(key)) downFrame[key] = Time.frameCount + 1;
        }
        internal static void Reset() { axes.Clear(); downFrame.Clear(); }
    }

    public enum KeyCode { Space = 32 }
}
