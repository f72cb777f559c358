// Stand-in for Unity's UnityEngine.UI.Toggle: an on/off control, optionally one of a ToggleGroup.
// Changing isOn fires onValueChanged; in an active group, turning one on turns the others off,
// and a group that does not allow switch-off keeps its last toggle on (and still reports true).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && m_Group.IsActive() && IsActive())
                {
                    if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                    {
                        m_IsOn = true;
                        m_Group.NotifyToggleOn(this);
                    }
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public ToggleGroup group { set { SetToggleGroup(value, true); } }

        protected override void OnEnable() { SetToggleGroup(m_Group, false); }
        protected override void OnDisable() { SetToggleGroup(null, false); }

        // Only an active toggle is a member of its group.
        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null) m_Group.UnregisterToggle(this);
            if (setMemberValue) m_Group = newGroup;
            if (newGroup != null && IsActive())
            {
                newGroup.RegisterToggle(this);
                if (isOn) newGroup.NotifyToggleOn(this);
            }
        }
    }
}
