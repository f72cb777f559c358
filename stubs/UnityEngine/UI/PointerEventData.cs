// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: one touch/mouse pointer event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        // Screen position of the pointer.
        public Vector2 position { get; set; }
    }
}
