/*
 * Hooks a button so that clicking it asks the window manager to hide the window named in winName.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideWinVH : MonoBehaviour
{
    public Button btn;
    public WinVHName winName = WinVHName.ShopUI;

    private void Awake()
    {
        if (btn == null)
        {
            Debug.LogError("btn 没有值 , gameobjectName=" + gameObject.name);
        }
        // The listener is added once, in Awake.
        btn.onClick.AddListener(HideWin);
    }

    public void HideWin()
    {
        WinVHSysMgr.Instance.HideWin(winName);
    }
}
