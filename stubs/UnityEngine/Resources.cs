// Stand-in for Unity's Resources: text assets from Data/Resources/<path>.*, ScriptableObjects from <path>.json,
// GameObjects from host-registered prefabs, blank placeholders for art; anything else is null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };

        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Data", "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                if (prefabs.TryGetValue(path, out GameObject go) && go) return go;
                if (type == typeof(GameObject)) return null;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path, "*");
                if (file != null) return new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
                return null;
            }
            if (loaded.TryGetValue((type, path), out Object o) && o) return o;
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                string file = FindFile(path, "json");
                if (file == null) return null;
                var so = (ScriptableObject)JsonSerializer.Deserialize(File.ReadAllText(file), type, json);
                so.name = Path.GetFileName(path);
                World.CallScriptable(so, "Awake");
                World.CallScriptable(so, "OnEnable");
                return loaded[(type, path)] = so;
            }
            Object art = Placeholder(type, Path.GetFileNameWithoutExtension(path));
            if (art != null) loaded[(type, path)] = art;
            return art;
        }

        static Object Placeholder(Type type, string name)
        {
            Object o = null;
            if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(2, 2);
            else if (type == typeof(Sprite)) o = Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f), 100f);
            else if (type == typeof(AudioClip)) o = new AudioClip(1f);
            else if (type == typeof(AnimationClip)) o = new AnimationClip { length = 1f };
            else if (type == typeof(Material)) o = new Material(Shader.Find("Standard"));
            if (o != null) o.name = name;
            return o;
        }

        static string FindFile(string path, string ext)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + "." + ext))
                if (!f.EndsWith(".meta")) return f;
            return null;
        }

        internal static void Reset()
        {
            foreach (GameObject go in prefabs.Values) DestroyAsset(go);
            prefabs.Clear();
            loaded.Clear();
        }
        static void DestroyAsset(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform t in go._transform.children) DestroyAsset(t.gameObject);
        }
    }
}
