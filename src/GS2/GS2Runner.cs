using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Asset access: prefabs and resources by name, the main camera, translations.
/// </summary>
public class GS2Runner : SingletonBehaviour<GS2Runner>
{
    public const string ParticlePath = "GS2Particle";

    public Camera MainCamera
    {
        get
        {
            GameObject go = GameObject.Find("Main Camera");
            return go != null ? go.GetComponent<Camera>() : null;
        }
    }

    /// <summary>
    /// Calls back at once with the prefab asset; an unknown name is logged and gets no call back.
    /// </summary>
    public static void LoadPrefab(string name, Action<GameObject> callback)
    {
        GameObject prefab = Resources.Load<GameObject>(name);
        if (prefab == null)
        {
            Debug.LogError("GS2Runner: no prefab " + name);
            return;
        }
        callback(prefab);
    }

    public static T LoadRes<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// No translation table is loaded, so the key is its own text.
    /// </summary>
    public static string GetTranslation(string key)
    {
        return key;
    }

    /// <summary>
    /// Names (without extension) of the resource files in a folder.
    /// </summary>
    public static List<string> GetFilesName(string path)
    {
        List<string> names = new List<string>();
        string dir = Path.Combine(AppContext.BaseDirectory, "Data", "Resources", path);
        if (Directory.Exists(dir))
        {
            foreach (string file in Directory.GetFiles(dir))
                names.Add(Path.GetFileNameWithoutExtension(file));
        }
        return names;
    }
}
