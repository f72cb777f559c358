using System.Numerics;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Session state shared by the screens; not saved.
/// </summary>
public static class GameGlobal
{
    /// <summary>CommonGameMode value of the level being played.</summary>
    public static int GameMode;
    /// <summary>Level ID chosen in level select; 0 = none chosen yet.</summary>
    public static int CurrentLevelID;
    /// <summary>Chapter whose music plays; 0 = no music started yet.</summary>
    public static int CurrentChapter;
    /// <summary>Set when a clear unlocks the next level; level select then opens on it.</summary>
    public static bool isOpenNewLevel;
    public static int VoiceType;
    public static int PlayerPerfectNum;
    public static Vector3 CurrentLevelPlayerAngular;
    public static BigInteger LevelGoldReward;
    /// <summary>Kills in the current run.</summary>
    public static int BoomNum;
    public static int DeadLevel;
    public static int DeadNum;
    public static bool isUpName;
    public static string nickName;
    /// <summary>Rank-server session token.</summary>
    public static string token;
}
