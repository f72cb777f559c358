// Stand-in for Unity's UnityEngine.UI.VerticalLayoutGroup: the layout settings only; children are not moved.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : UIBehaviour
    {
        [SerializeField] float m_Spacing;

        public float spacing { get { return m_Spacing; } }
    }
}
