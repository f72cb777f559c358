// Stand-in for Unity's UnityEngine.UI.Selectable: base of interactive controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }
}
