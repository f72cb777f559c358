/*
 * On Start, sets the static instance, finds every type derived from IWinSystem in the executing
 * assembly, creates one of each and starts it. ShowWin and HideWin then pass a window name to
 * every system whose WinName matches. Start must run before the other methods, because the list is
 * built there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class WinVHSysMgr : ISystem
{
    public static WinVHSysMgr Instance;
    List<IWinSystem> winSysList;

    public void Destroy()
    {
    }

    public void Start()
    {
        // Instance is set before the window systems are created and started, so their Start can
        // already reach this manager.
        Instance = this;

        InitialWinVH();
    }


    private void InitialWinVH()
    {
        CollectWinVH();
        StartAllSystem();
    }

    private void CollectWinVH()
    {
        List<Type> list = ReflectionUtils2.GetDerivedTypes(typeof(IWinSystem), Assembly.GetExecutingAssembly());
        winSysList = new List<IWinSystem>(list.Count);
        foreach (Type type in list)
        {
            // Each type needs a public parameterless constructor; otherwise
            // Activator.CreateInstance throws.
            var obj = Activator.CreateInstance(type);
            IWinSystem win = obj as IWinSystem;
            winSysList.Add(win);
        }
    }

    private void StartAllSystem()
    {
        foreach (IWinSystem win in winSysList)
        {
            win.Start();
        }
    }

    public void HideAllSystem()
    {
        foreach (IWinSystem win in winSysList)
        {
            win.HideUI();
        }
    }

    public void ShowWin(WinVHName winName)
    {
        // Every system with a matching name is shown, not just the first.
        for (int i = 0; i < winSysList.Count; i++)
        {
            if (winSysList[i].WinName == winName)
            {
                winSysList[i].ShowUI();
            }
        }
    }

    public void HideWin(WinVHName winName)
    {
        for (int i = 0; i < winSysList.Count; i++)
        {
            // As with ShowWin, every system whose name matches is hidden.
            if (winSysList[i].WinName == winName)
            {
                winSysList[i].HideUI();
            }
        }
    }
}
