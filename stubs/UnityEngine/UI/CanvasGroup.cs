// Stand-in for Unity's UnityEngine.CanvasGroup: group alpha for a UI subtree (state only).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    }
}
