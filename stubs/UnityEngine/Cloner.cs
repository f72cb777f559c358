// Stand-in for Unity's Instantiate copy (no Unity counterpart as a type). Copies what Unity serializes:
// public or [SerializeField] fields of scripts (all fields of engine types), lists/arrays copied,
// [Serializable] classes deep-copied, references into the copied hierarchy pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly FieldInfo enabledField = typeof(Behaviour).GetField("_enabled", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                var copy = (Object)New(original.GetType());
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map, 0);
            Transform t = root._transform;
            if (parent != null) { t.parentInternal = parent; parent.children.Add(t); }
            if (parent == null || !parent.gameObject.isAsset) World.AddToScene(root);
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, true) { layer = src.layer, tag = src.tag, _activeSelf = src._activeSelf };
            map[src] = go;
            Transform st = src._transform;
            if (st is RectTransform srt)
            {
                go._transform.BecomeRect();
                var rt = (RectTransform)go._transform;
                rt.sizeDelta = srt.sizeDelta; rt.pivot = srt.pivot;
            }
            Transform tt = go._transform;
            tt._localPosition = st._localPosition; tt._localRotation = st._localRotation; tt._localScale = st._localScale;
            map[st] = tt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)New(c.GetType());
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
                if (c is Behaviour b) enabledField.SetValue(nc, b.enabled);
            }
            foreach (Transform ch in st.children)
            {
                GameObject cc = CloneTree(ch.gameObject, map);
                cc._transform.parentInternal = tt;
                tt.children.Add(cc._transform);
            }
            return go;
        }

        static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        static bool IsEngineType(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fs)) return fs;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Transform) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            fs = list.ToArray();
            fieldCache[type] = fs;
            return fs;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), f.FieldType, map, depth);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static bool IsCollection(Type t) { return t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && typeof(IEnumerable).IsAssignableFrom(t); }

        static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (typeof(Delegate).IsAssignableFrom(declared) || depth > 10) return Skip;
            if (declared.IsInterface || declared == typeof(object)) return Skip;
            if (v == null) return null;
            Type t = v.GetType();
            // A struct is returned as one value, so a list, array or [Serializable] object inside
            // it stays shared with the original; Unity instead copies a serializable struct's
            // fields one by one.
            if (t.IsValueType || t == typeof(string)) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                if (t.GetArrayRank() != 1 || IsCollection(et)) return Skip;
                var a = (Array)v;
                var na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), et, map, depth + 1);
                    if (e == Skip) return Skip;
                    na.SetValue(e, i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                if (IsCollection(et)) return Skip;
                var l = (IList)v;
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object x in l)
                {
                    object e = CopyValue(x, et, map, depth + 1);
                    if (e == Skip) return Skip;
                    nl.Add(e);
                }
                return nl;
            }
            if (IsCollection(t) || typeof(Delegate).IsAssignableFrom(t) || !t.IsDefined(typeof(SerializableAttribute), false) || t.IsAbstract) return Skip;
            // A [Serializable] object reached through two fields becomes one shared copy here;
            // Unity serializes such objects by value, so each field gets a separate copy.
            if (map.TryGetValue(v, out object done)) return done;
            object copy = New(t);
            map[v] = copy;
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
