// Stand-in for Unity's Resources: text assets from Data/Resources/<path>.*, ScriptableObjects from <path>.json,
// GameObjects from host-registered prefabs, blank placeholders for textures and audio clips; anything else is null.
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


        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject)) return prefabs.TryGetValue(path, out GameObject go) && go ? go : null;
            if (type == typeof(TextAsset))
            {
                string file = FindFile(path, "*");
                return file != null ? new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path)) : null;
            }
            if (loaded.TryGetValue((type, path), out Object o) && o) return o;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = FindFile(path, "json");
                if (file == null) return null;
                var so = (ScriptableObject)JsonSerializer.Deserialize(File.ReadAllText(file), type, json);
                so.name = Path.GetFileName(path);
                return loaded[(type, path)] = so;
            }
            // Unlike Unity, which gives null when no asset is at the path, this stub makes a blank
            // texture or audio clip for any path, so a mistyped texture or clip path still loads.
            Object art = type == typeof(Texture2D) ? new Texture2D(2, 2) : type == typeof(AudioClip) ? new AudioClip(1f) : null;
            if (art == null) return null;
            art.name = Path.GetFileNameWithoutExtension(path);
            return loaded[(type, path)] = art;
        }

        static string FindFile(string path, string ext)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + "." + ext);
            return files.Length > 0 ? files[0] : null;
        }

        internal static void Reset()
        {
            foreach (GameObject go in prefabs.Values) World.Drop(go);
            prefabs.Clear();
            loaded.Clear();
        }
    }
}
