/*
 * Builds a window from its name: it looks up the prefab path, loads the prefab through
 * GS2Runner.LoadPrefab, clones it under the page root and passes the clone to the caller's
 * callback.
 */
using System;
using UnityEngine;

public static class WinVHHelp
{
    public static Action<string> OnShow;

    public static Action<string> OnHide;


    public static IWinSystem ShowWinVH(WinVHName winName)
    {
        return null;
    }

    public static void CreateWindVH(WinVHName winName, Action<GameObject> createComplete)
    {
        // A missing entry is only logged; the lookup then returns an empty string, so nothing
        // loads and the callback is not invoked.
        if (!WinVHPrefabPathHelp.HaveWinVHPrefabPath(winName))
        {
            Debug.LogError("无法 找到 指定WinVH的 预制路径" + winName);
        }
        string path = WinVHPrefabPathHelp.GetWinVHPrefabPath(winName);
        if (!string.IsNullOrEmpty(path))
        {
            Action<GameObject> OnCreateWinVH = (GameObject go) => {
                // The loaded asset is cloned, and the callback receives the clone rather than the
                // loaded prefab.
                go = GameObject.Instantiate(go);
                go.transform.SetParent(UI2D.Instance.pageRoot, false);

                if (createComplete != null) { createComplete(go); }
            };

            GS2Runner.LoadPrefab(path, OnCreateWinVH);
        }
    }
}
