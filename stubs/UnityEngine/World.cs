// Stand-in engine core (no Unity counterpart as a type): the scene's objects, Unity's lifecycle order,
// message dispatch by name, coroutines and deferred destruction. Driven by UnityHost.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo[]> messageCache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static GameObject[] AllSceneObjects() { return objects.ToArray(); }
        internal static int RootIndex(GameObject go)
        {
            int i = 0;
            foreach (GameObject o in objects) { if (o == go) return i; if (o._transform.parentInternal == null) i++; }
            return -1;
        }

        // ---- messages ----
        static MethodInfo[] FindMessage(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo[] ms)) return ms;
            var found = new List<MethodInfo>();
            for (Type t = type; t != typeof(MonoBehaviour) && found.Count == 0; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) found.Add(m);
            ms = found.ToArray();
            messageCache[(type, name)] = ms;
            return ms;
        }

        // Calls the script's method of that name that takes arg (or nothing, when arg is null); false if it has none of that name.
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo[] ms = FindMessage(mb.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo m = Array.Find(ms, c => c.GetParameters().Length == (arg == null ? 0 : 1));
            try { m?.Invoke(mb, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
        static void Call(MonoBehaviour mb, string name) { CallMessage(mb, name, null); }

        // ---- lifecycle ----
        static bool Ready(MonoBehaviour mb) { return !mb.destroyed && mb.onEnabled && mb.started; }
        static void Awake(MonoBehaviour mb) { mb.awoken = true; Call(mb, "Awake"); }
        static void Enable(MonoBehaviour mb) { mb.onEnabled = true; Call(mb, "OnEnable"); }
        static void Disable(MonoBehaviour mb) { mb.onEnabled = false; Call(mb, "OnDisable"); }

        internal static void OnComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.gameObject.isAsset) return;
            behaviours.Add(mb);
            if (!c.gameObject.activeInHierarchy) return;
            Awake(mb);
            if (mb.enabled && !mb.destroyed && !mb.onEnabled && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        internal static void OnEnabledChanged(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy || !mb.awoken) return;
            if (mb.enabled && !mb.onEnabled) Enable(mb);
            else if (!mb.enabled && mb.onEnabled) Disable(mb);
        }

        // Called when go has just become active in the hierarchy.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken) Awake(mb);
                if (mb.enabled && !mb.onEnabled && !mb.destroyed && go.activeInHierarchy) Enable(mb);
            }
            foreach (Transform ch in go._transform.children.ToArray())
                if (ch.gameObject._activeSelf) Activate(ch.gameObject);
        }

        // Called when go, which was active in the hierarchy, no longer is (or is about to be destroyed).
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (mb.onEnabled) Disable(mb);
                    StopAllCoroutines(mb);
                }
            foreach (Transform ch in go._transform.children.ToArray())
                if (ch.gameObject._activeSelf) Deactivate(ch.gameObject);
        }

        internal static void OnReparented(GameObject go, bool wasActive)
        {
            Transform p = go._transform.parentInternal;
            if (p != null && p.gameObject.isAsset && !go.isAsset) { MakeAsset(go); return; }
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopAllCoroutines(mb); }
            foreach (Transform ch in go._transform.children) MakeAsset(ch.gameObject);
        }

        // Registers an instantiated (not yet live) hierarchy with the scene, then runs Awake/OnEnable if active.
        internal static void AddToScene(GameObject go)
        {
            RegisterTree(go);
            if (go.activeInHierarchy) Activate(go);
        }
        static void RegisterTree(GameObject go)
        {
            go.isAsset = false;
            objects.Add(go);
            foreach (Component c in go.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
            foreach (Transform ch in go._transform.children) RegisterTree(ch.gameObject);
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                if (go.destroyed) return;
                go._transform.parentInternal?.children.Remove(go._transform);
                DestroyTree(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnabled) Disable(mb);
                    if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                    behaviours.Remove(mb);
                    StopAllCoroutines(mb);
                }
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) { mb.awoken = false; Call(mb, "OnDestroy"); }
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopAllCoroutines(mb); }
            }
            objects.Remove(go);
            foreach (Transform ch in go._transform.children.ToArray()) DestroyTree(ch.gameObject);
        }

        static void ProcessDestroys()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var p in destroyQueue.ToArray())
                {
                    if (p.Value > Time.time) continue;
                    destroyQueue.Remove(p);
                    any = true;
                    DestroyNow(p.Key);
                }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            co.waitFor = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is Coroutine other && other.done) continue;
                // Any other yielded value waits one frame and resumes in the pass after Update;
                // Unity resumes WaitForEndOfFrame after rendering and WaitForFixedUpdate after the
                // fixed step, which this stub does not tell apart.
                co.waitFor = y;
                if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (co.lastFrame == Time.frameCount) continue;
                if (co.waitFor is WaitForSeconds && Time.time < co.resumeAt) continue;
                if (co.waitFor is Coroutine c && !c.done) continue;
                Advance(co);
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.owner == mb) Finish(c);
        }

        // ---- frame ----
        internal static void Step(float dt)
        {
            Time.BeginFrame(dt);
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.destroyed && mb.onEnabled && !mb.started) { mb.started = true; any = true; Call(mb, "Start"); }
            }
            // Each fixed step calls only FixedUpdate; unlike Unity, no physics simulation and no
            // collision or trigger messages follow it.
            while (Time.NextFixedStep())
                foreach (MonoBehaviour mb in behaviours.ToArray()) if (Ready(mb)) Call(mb, "FixedUpdate");
            Time.EndFixed();
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Ready(mb)) Call(mb, "Update");
            RunCoroutines();
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Ready(mb)) Call(mb, "LateUpdate");
            // Unity calls OnGUI several times a frame, at least once for layout and once for
            // repaint; here it runs once per frame.
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Ready(mb)) Call(mb, "OnGUI");
            GUILayout.clicks.Clear();
            ProcessDestroys();
        }

        // Drops every scene object without callbacks.
        internal static void Clear()
        {
            // Unlike unloading a scene in Unity, which calls OnDisable and OnDestroy, no script
            // hears about this.
            foreach (GameObject go in objects) Drop(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
        }

        // Marks an object, its components and its subtree destroyed, without callbacks.
        internal static void Drop(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform t in go._transform.children) Drop(t.gameObject);
        }
    }
}
