// Stand-in for Unity's UnityEngine.Object: names, Instantiate (deep copy), Destroy, and "destroyed == null".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        bool Dead { get { return destroyed || this is Component c && c._gameObject == null; } } // a component made with new has no GameObject
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.Dead; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.Dead, bn = ReferenceEquals(b, null) || b.Dead;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && Dead; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

        // Copies the object's whole hierarchy (see Cloner); with a parent the copy keeps its local placement.
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) World.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) World.DestroyNow(obj); }

        public static T FindObjectOfType<T>() where T : Object { T[] all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        static Object[] FindObjectsOfType(Type type)
        {
            var res = new List<Object>();
            foreach (GameObject go in World.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                // When T is Object itself, this stub returns only the active GameObjects and none
                // of their components, whereas Unity's FindObjectsOfType for Object also returns
                // components and loaded assets.
                if (type.IsAssignableFrom(typeof(GameObject))) { res.Add(go); continue; }
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) res.Add(c);
            }
            return res.ToArray();
        }
    }
}
