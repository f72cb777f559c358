/*
 * Owns the tip window: it registers itself as the instance when constructed, and loads the window
 * on demand through LoadUI or AddMsg. Show, hide and destroy do nothing while no window is loaded.
 */
using UnityEngine;

public class TipCCSystem : ISystem
{
    public static TipCCSystem Instance { get; protected set; }

    public TipCCWindow ui;

    /// <summary>
    /// Instance is set when the object is constructed rather than in Start, so it is reachable as
    /// soon as the system exists.
    /// </summary>
    public TipCCSystem()
    {
        Instance = this;
    }

    public void Start()
    {
        
    }

    public void Destroy()
    {
        if(ui != null)
        {
            GameObject.Destroy(ui.gameObject);
        }
    }

    public void ShowUI()
    {
        if(ui != null)
        {
            ui.ShowActive();
        }
    }

    public void HideUI()
    {
        if(ui != null)
        {
            ui.HideActive();
        }
    }

    public void LoadUI()
    {
        if(ui == null)
        {
            ui = TipCCWindow.LoadWindow();
        }
    }

    public void Refresh()
    {
        if(ui == null)
        {

        }
    }

    public void AddMsg(Vector3 pos, string text)
    {
        if(ui == null)
        {
            // Loads the window on the first message, so callers don't need to call LoadUI first.
            LoadUI();
        }
        ui.AddMsg(pos, text);
    }
}
