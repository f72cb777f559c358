// Stand-in for Unity's immediate-mode GUILayout: nothing is drawn; a button reports a click the host queued
// (UnityHost.ClickGUIButton) during the next OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        internal static readonly List<string> clicks = new List<string>();
        public static bool Button(string text, params GUILayoutOption[] options) { return clicks.Remove(text); }
    }
}
