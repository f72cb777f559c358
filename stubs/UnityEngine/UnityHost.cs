// STAND-IN ONLY (no Unity counterpart): the host's calls that drive the Unity stand-in from a test or the example.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class UnityHost
    {
        static readonly List<GameObject> assets = new List<GameObject>();

        // One frame: Start for new scripts, FixedUpdate steps (0.02 s of scaled time each), Update, coroutines,
        // LateUpdate, OnGUI, then deferred destroys.
        public static void Step(float deltaTime) { World.Step(deltaTime); }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = (int)System.Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++) World.Step(dt);
        }

        // Drops the scene, prefabs and assets (no callbacks), time, input, coroutines and PlayerPrefs
        // (its file too unless kept; when kept it is read again on next use).
        public static void Reset(bool keepPersistentData = false)
        {
            World.Clear();
            Resources.Reset();
            foreach (GameObject go in assets) World.Drop(go);
            assets.Clear();
            Time.Reset();
            Input.Reset();
            GUILayout.clicks.Clear();
            PlayerPrefs.Reset(keepPersistentData);
        }

        // A new prefab asset: not in the scene, no lifecycle. Build children with new GameObject + SetParent(prefab.transform)
        // before adding their components.
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name, true);
            assets.Add(go);
            return go;
        }

        // Makes prefab an asset (taken out of the scene) that Resources.Load<GameObject>(nameOrPath) returns.
        public static void RegisterPrefab(string nameOrPath, GameObject prefab)
        {
            if (!prefab.isAsset)
            {
                prefab.transform.parentInternal?.children.Remove(prefab.transform);
                prefab.transform.parentInternal = null;
                World.MakeAsset(prefab);
                assets.Add(prefab);
            }
            Resources.prefabs[nameOrPath] = prefab;
        }

        public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
        public static void ClickGUIButton(string text) { GUILayout.clicks.Add(text); }
    }
}
