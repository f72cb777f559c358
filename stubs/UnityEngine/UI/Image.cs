// Stand-in for Unity's UnityEngine.UI.Image: a sprite graphic with a fill amount kept in 0..1.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        [SerializeField] int m_FillOrigin;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }
    }
}
