// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: here only the type a PointerEventData is made with.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour { }
}
