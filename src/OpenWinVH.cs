/*
 * Public entry, for UI events, asking the window manager to show winName.
 */
using UnityEngine;

public class OpenWinVH : MonoBehaviour
{
    public WinVHName winName = WinVHName.ShopUI;

    public void ShowWin()
    {
        WinVHSysMgr.Instance.ShowWin(winName);
    }
}
