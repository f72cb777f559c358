/// <summary>
/// Values of GameGlobal.GameMode (the level row's Mode).
/// </summary>
public static class CommonGameMode
{
    /// <summary>Timed run to the goal: faster is better.</summary>
    public const int SPECIFYTIME = 1;
    /// <summary>Survival: longer is better.</summary>
    public const int ANTINODIMENSIONAL = 2;
    /// <summary>Boss fight.</summary>
    public const int BOSS = 3;
}
