/// <summary>
/// A window with a name: WinVHSysMgr creates one of each, starts it, and shows or hides it by name.
/// Kept apart from ISystem so the launcher does not create window systems a second time.
/// </summary>
public interface IWinSystem
{
    WinVHName WinName { get; }
    void Start();
    void ShowUI();
    void HideUI();
}
