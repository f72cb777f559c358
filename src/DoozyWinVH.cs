/*
 * Window that shows or hides itself only by switching its own GameObject active.
 */
using UnityEngine;

public class DoozyWinVH : WinVHBase
{
    void Awake()
    {

    }

    public override void HideWin()
    {
        gameObject.SetActive(false);
    }

    public override void ShowWin()
    {
        gameObject.SetActive(true);
    }
}
