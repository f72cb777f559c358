// Stand-in for Unity's UnityEngine.UI.ToggleGroup: at most one of its toggles is on; with allowSwitchOff
// false, one stays on.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        // Filled at run time by the toggles that join; never copied.
        [NonSerialized] List<Toggle> m_Toggles;

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        List<Toggle> Toggles => m_Toggles ?? (m_Toggles = new List<Toggle>());

        protected override void Start() { EnsureValidState(); }
        protected override void OnEnable() { EnsureValidState(); }

        internal void RegisterToggle(Toggle toggle) { if (!Toggles.Contains(toggle)) Toggles.Add(toggle); }
        internal void UnregisterToggle(Toggle toggle) { Toggles.Remove(toggle); }
        internal bool AnyTogglesOn() { return Toggles.Exists(t => t.isOn); }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in Toggles.ToArray())
                if (t != toggle) t.isOn = false;
        }

        // Without switch-off, the first toggle is turned on when none is; if several are on, only the first stays on.
        void EnsureValidState()
        {
            if (!m_AllowSwitchOff && !AnyTogglesOn() && Toggles.Count != 0) Toggles[0].isOn = true;
            Toggle first = Toggles.Find(t => t.isOn);
            if (first != null) NotifyToggleOn(first);
        }
    }
}
