// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData: data of an event sent by an EventSystem.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        protected readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
    }
}
