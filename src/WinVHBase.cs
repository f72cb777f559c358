/*
 * Base for windows that show and hide themselves, tagged with a window name that defaults to
 * Other.
 */
using UnityEngine;

public abstract class WinVHBase : MonoBehaviour
{
    public WinVHName winVHName = WinVHName.Other;

    public abstract void ShowWin();
    public abstract void HideWin();
}
