// Stand-in for Unity's UnityEngine.UI.Graphic: base of drawable UI elements (state only, nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
