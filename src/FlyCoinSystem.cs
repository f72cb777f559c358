/*
 * System that stores itself as the static instance on start, loads the fly-coin window the first
 * time Fly is called, and forwards every later request to it.
 */
using UnityEngine;

public class FlyCoinSystem : ISystem
{
    public static FlyCoinSystem Instance;

    private FlyCoinWin win;

    void ISystem.Start()
    {
        Instance = this;
    }

    public void Destroy()
    {
    }

    public void ShowUI()
    {
    }

    public void HideUI()
    {
    }


    public void Fly(int type, Vector3 start, int num)
    {
        if (win == null)
        {
            win = FlyCoinWin.LoadWin();
        }

        win.Fly(type, start, num);
    }
}
