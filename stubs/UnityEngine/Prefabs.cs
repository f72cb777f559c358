// STAND-IN ONLY (no Unity counterpart), the host's part beside UnityHost: builds the objects the engine would have deserialized from a prefab or scene.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class Prefabs
    {
        // A prefab asset `name` carrying T, its serialized object fields wired to children named after them; registered
        // so GS2Runner.LoadPrefab / Resources.Load find it under `name` (and `path`, when given).
        public static T Make<T>(string name, string path = null) where T : Component
        {
            var root = UnityHost.NewPrefab(name);
            var c = (T)Add(root, typeof(T));
            UnityHost.RegisterPrefab(path ?? name, root);
            return c;
        }

        // The same, but live in the scene (Awake runs after the wiring, as for a scene object).
        public static T Scene<T>(string name) where T : Component
        {
            var root = UnityHost.NewPrefab(name);
            Add(root, typeof(T));
            return Object.Instantiate(root).GetComponent<T>().Named(name);
        }

        static T Named<T>(this T c, string name) where T : Component { c.gameObject.name = name; return c; }

        // A child (path "a/b" makes both) of parent carrying the given components, each wired.
        public static GameObject Child(GameObject parent, string path, params Type[] components)
        {
            Transform t = parent.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    var go = new GameObject(part);
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                t = next;
            }
            foreach (Type type in components) Add(t.gameObject, type);
            return t.gameObject;
        }

        public static Component Add(GameObject go, Type type, int depth = 0)
        {
            Component c = go.GetComponent(type) ?? go.AddComponent(type);
            Wire(c, depth);
            return c;
        }

        // Animation clips a screen plays by name.
        public static Animation Clips(Animation ani, params string[] names)
        {
            foreach (string n in names)
            {
                var clip = new AnimationClip { name = n, length = 0.5f };
                ani.AddClip(clip, n);
                if (ani.clip == null) ani.clip = clip;
            }
            return ani;
        }

        static void Wire(Component c, int depth)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField));
                    if (!serialized || !typeof(Object).IsAssignableFrom(f.FieldType) || (Object)f.GetValue(c) != null) continue;
                    Object value = Make(c.gameObject, f.Name, f.FieldType, depth);
                    if (value != null) f.SetValue(c, value);
                }
        }

        static Object Make(GameObject owner, string name, Type type, int depth)
        {
            if (type == typeof(GameObject)) return Child(owner, name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || depth > 2 || type == typeof(Component) || type == typeof(MonoBehaviour)) return null;
                if (type == typeof(Transform)) return Child(owner, name).transform;
                return Add(Child(owner, name), type, depth + 1);
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }
}
