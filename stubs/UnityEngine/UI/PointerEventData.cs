// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: one touch/mouse pointer event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        // Screen position of the pointer.
        public Vector2 position { get; set; }
    }
}
