/*
 * Lazily loads the name-to-path asset from Resources on first access and answers lookups by a
 * linear search of its entries.
 */
using UnityEngine;

public static class WinVHPrefabPathHelp
{
    private static CollectWinVHPrefab _path;

    /// <summary>
    /// Editor asset location; the Resources name below must match this file's name.
    /// </summary>
    public const string winVHPrefabPathFileAssetPath = "Assets/Utility/UIVH/CollectWinVHPrefabPath/Resources/WinVHPrefabInfo.asset";//资源文件 路径

    public const string winVhPrefabPathFileResourcesName = "WinVHPrefabInfo";

    static CollectWinVHPrefab path
    {
        get
        {
            // A load is attempted on every access while the asset is still null, not just once.
            if (_path == null)
            {
                PreLoadWinVHPrefabPath();
            }
            return _path;
        }
    }

    public static void PreLoadWinVHPrefabPath()
    {
        _path = Resources.Load<CollectWinVHPrefab>(winVhPrefabPathFileResourcesName);
        if (_path == null)
        {
            Debug.LogError(" 找不到 WinVH 预制的 路径信息文件");
        }
    }

    public static bool HaveWinVHPrefabPath(WinVHName name)
    {
        // The search stops at the first match, so any later duplicate entry for the same name is
        // ignored.
        for (int i = 0; i < path.paths.Count; i++)
        {
            if (path.paths[i].winVHName == name)
            {
                return true;
            }
        }

        return false;
    }

    public static string GetWinVHPrefabPath(WinVHName name)
    {
        for (int i = 0; i < path.paths.Count; i++)
        {
            if (path.paths[i].winVHName == name)
            {
                return path.paths[i].path;
            }
        }

        // An empty string means no entry was found.
        return "";
    }

}
