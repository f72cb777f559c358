// Stand-in for Unity's Camera: Camera.main and a simple pinhole (60° field of view) or orthographic projection over
// the screen's size.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;

        // The first enabled camera tagged "MainCamera", else the active object named "Main Camera" carrying one.
        public static Camera main
        {
            get
            {
                Camera named = null;
                foreach (GameObject go in World.objects)
                {
                    if (!go.activeInHierarchy) continue;
                    var cam = (Camera)go.GetComponent(typeof(Camera));
                    if (cam == null || !cam.enabled) continue;
                    if (go.tag == "MainCamera") return cam;
                    if (named == null && go.name == "Main Camera") named = cam;
                }
                return named;
            }
        }

        static float Aspect { get { return (float)Screen.width / Screen.height; } }
        float HalfHeight(float z) { return orthographic ? orthographicSize : Mathf.Tan(30f * Mathf.Deg2Rad) * z; }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var l = new Vector3((position.x - 0.5f) * 2f * h * Aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * l;
        }
        internal Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }

    internal static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
