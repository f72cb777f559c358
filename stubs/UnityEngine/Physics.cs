// Stand-ins for Unity's physics types: state only, nothing is simulated. The host delivers a contact by sending
// OnCollisionEnter/Stay/Exit (or OnTrigger*) to the object, with a Collision it built.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public enum PhysicMaterialCombine { Average, Maximum }

    public class PhysicMaterial : Object
    {
        public float bounciness;
        public PhysicMaterialCombine frictionCombine;
        public PhysicMaterialCombine bounceCombine;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public float drag;
        public RigidbodyConstraints constraints;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        // A continuous force changes the velocity as one physics step would.
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        // The world-space box around the collider's local box.
        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    Vector3 w = transform.TransformPoint(Vector3.Scale(size, corner));
                    min = Vector3.Min(min, w);
                    max = Vector3.Max(max, w);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class SphereCollider : Collider { }
    public class MeshCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point { get; }
        public Vector3 normal { get; }
        public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
    }

    // Built by the host when it delivers a contact: the other collider and the contact points.
    public class Collision
    {
        public Collision(Collider collider, params ContactPoint[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts;
        }
        public Collider collider { get; }
        public ContactPoint[] contacts { get; }
        // The other body's object: its rigidbody's if it has one above the collider, else the collider's.
        public GameObject gameObject
        {
            get { Rigidbody r = collider.gameObject.GetComponentInParent<Rigidbody>(); return r != null ? r.gameObject : collider.gameObject; }
        }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        // The project's layer list is not available: layer 0 is "Default", a new name gets the next number.
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            names.Add(layerName);
            return names.Count - 1;
        }
    }
}
