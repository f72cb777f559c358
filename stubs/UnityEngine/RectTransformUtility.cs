// Stand-in for Unity's RectTransformUtility: screen points into a rect's space.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // Without a camera (overlay canvas) screen pixels are world units; with one, the point is cast onto the rect's plane.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 w = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam != null)
            {
                float dist = Vector3.Dot(rect.position - cam.transform.position, cam.transform.forward);
                w = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, dist));
            }
            Vector3 l = rect.InverseTransformPoint(w);
            localPoint = new Vector2(l.x, l.y);
            return true;
        }
    }
}
