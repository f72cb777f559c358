// Stand-in for Unity's UnityEngine.UI.ScrollRect: a scroll view over its content (no drag or inertia simulation).
// The normalized position is where the content's rect sits inside the viewport's rect: 0 = left edges
// aligned, 1 = right edges aligned; setting it moves the content. The scroll view's own rect is the viewport.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;

        public RectTransform content { get { return m_Content; } }

        public float horizontalNormalizedPosition
        {
            get
            {
                if (m_Content == null) return 0f;
                ContentBounds(out _, out float viewMin, out float viewSize, out float contentMin, out float contentSize);
                if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize)) return viewMin > contentMin ? 1f : 0f;
                return (viewMin - contentMin) / (contentSize - viewSize);
            }
            set
            {
                if (m_Content == null) return;
                ContentBounds(out RectTransform view, out float viewMin, out float viewSize, out float contentMin, out float contentSize);
                float delta = viewMin - value * (contentSize - viewSize) - contentMin;
                if (Mathf.Abs(delta) > 0.01f) m_Content.position += view.TransformVector(new Vector3(delta, 0f, 0f));
            }
        }

        // The content's horizontal extent in the viewport's local space.
        void ContentBounds(out RectTransform view, out float viewMin, out float viewSize, out float contentMin, out float contentSize)
        {
            view = (RectTransform)transform;
            Rect vr = view.rect;
            viewMin = vr.xMin;
            viewSize = vr.width;
            Rect cr = m_Content.rect;
            float a = view.InverseTransformPoint(m_Content.TransformPoint(new Vector3(cr.xMin, 0f, 0f))).x;
            float b = view.InverseTransformPoint(m_Content.TransformPoint(new Vector3(cr.xMax, 0f, 0f))).x;
            contentMin = Mathf.Min(a, b);
            contentSize = Mathf.Abs(b - a);
        }
    }
}
