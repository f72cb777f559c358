// Stand-ins for Unity's renderers: state only, nothing drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material instance;

        // Like Unity, the first read gives this renderer its own material.
        public Material material { get { return instance ?? (instance = new Material()); } }
    }

    public class MeshRenderer : Renderer { }
}
