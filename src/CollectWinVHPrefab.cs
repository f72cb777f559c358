/*
 * Asset holding the list of window-name to prefab-path pairs that the path lookup searches.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectWinVHPrefab : ScriptableObject
{
    public List<WinVHPrefabPath> paths = new List<WinVHPrefabPath>();
}
