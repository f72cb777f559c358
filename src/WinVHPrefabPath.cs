/*
 * Serializable pair mapping a window name to its prefab path string.
 */
using System;

[Serializable]
public class WinVHPrefabPath
{
    public WinVHName winVHName;
    public string path;
}
