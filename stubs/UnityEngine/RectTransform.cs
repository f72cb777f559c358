// Stand-in for Unity's RectTransform: layout state only; anchoredPosition is the local x/y (centred anchors).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(_localPosition.x, _localPosition.y); }
            set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
        }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
