// Stand-in for Unity's GameObject: components, activation (with lifecycle messages), Find, tags, layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool isAsset;

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            _transform = new Transform();
            _transform.gameObject = this;
            components.Add(_transform);
            if (!asset) World.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here, whereas Unity throws for a tag not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = _transform; t != null; t = t.parentInternal) if (!t.gameObject._activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) World.Activate(this);
            else if (was && !now) World.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(_transform is RectTransform)) _transform.BecomeRect();
                return _transform;
            }
            if (type.IsAbstract) { Debug.LogError("Cannot add component of abstract type " + type.Name); return null; }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            World.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponentInChildren<T>()
        {
            var l = Collect(typeof(T), false, 1);
            return l.Count > 0 ? (T)(object)l[0] : default;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Convert<T>(Collect(typeof(T), includeInactive, 0)); }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        Component GetComponentInParent(Type type)
        {
            for (Transform t = _transform; t != null; t = t.parentInternal)
            {
                if (!t.gameObject.activeInHierarchy && !isAsset) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        // Depth-first search of this object and its subtree; inactive children skipped unless asked (the object itself always counts).
        List<Component> Collect(Type type, bool includeInactive, int max)
        {
            var res = new List<Component>();
            CollectInto(this, type, includeInactive, max, res, true);
            return res;
        }
        static void CollectInto(GameObject go, Type type, bool inc, int max, List<Component> res, bool first)
        {
            if (!first && !inc && !go._activeSelf) return;
            foreach (Component c in go.components)
                if (type.IsInstanceOfType(c) && !c.destroyed) { res.Add(c); if (max > 0 && res.Count >= max) return; }
            foreach (Transform ch in go._transform.children.ToArray())
            {
                CollectInto(ch.gameObject, type, inc, max, res, false);
                if (max > 0 && res.Count >= max) return;
            }
        }
        static T[] Convert<T>(List<Component> l)
        {
            var r = new T[l.Count];
            for (int i = 0; i < l.Count; i++) r[i] = (T)(object)l[i];
            return r;
        }

        // Calls the method on every script of this (active) object, private ones too; the host delivers contacts this way.
        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && World.CallMessage(mb, methodName, value)) found = true;
            if (!found)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // First active scene object with exactly this name.
        public static GameObject Find(string name)
        {
            // Names are matched whole here; Unity's Find treats a name containing '/' as a path
            // down the hierarchy.
            foreach (GameObject go in World.AllSceneObjects()) if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var res = new List<GameObject>();
            // An undefined tag just yields an empty array here; Unity throws for it.
            foreach (GameObject go in World.AllSceneObjects()) if (go.activeInHierarchy && go.tag == tag) res.Add(go);
            return res.ToArray();
        }
    }
}
