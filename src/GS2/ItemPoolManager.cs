/*
 * Hands out objects for a resource path, reusing returned ones before making new ones; a second
 * map records each new object's path so ReturnItem needs only the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools objects made from resource prefabs, by resource path.
/// </summary>
public class ItemPoolManager : SingleBase<ItemPoolManager>
{
    Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();
    Dictionary<GameObject, string> paths = new Dictionary<GameObject, string>();

    /// <summary>
    /// Calls back with a pooled or new object (null when the prefab is unknown).
    /// </summary>
    public void GetItem(string resPath, Action<GameObject> onGot)
    {
        Stack<GameObject> pool;
        if (pools.TryGetValue(resPath, out pool))
        {
            // A pooled object destroyed since its return compares equal to null in Unity and is
            // dropped.
            while (pool.Count > 0)
            {
                GameObject pooled = pool.Pop();
                if (pooled != null)
                {
                    pooled.SetActive(true);
                    onGot(pooled);
                    return;
                }
            }
        }
        GameObject prefab = GS2Runner.LoadRes<GameObject>(resPath);
        if (prefab == null)
        {
            Debug.LogWarning("ItemPoolManager: no prefab " + resPath);
            // The callback still runs, with null, so callers must check for it.
            onGot(null);
            return;
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        paths[go] = resPath;
        onGot(go);
    }

    public void ReturnItem(GameObject go)
    {
        // Only objects made by GetItem have a path; any other object throws KeyNotFoundException.
        string path = paths[go];
        go.SetActive(false);
        if (!pools.ContainsKey(path))
            pools[path] = new Stack<GameObject>();
        // A stack, so the object returned last is handed out first.
        pools[path].Push(go);
    }
}
