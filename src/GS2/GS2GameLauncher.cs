using UnityEngine;

/// <summary>
/// The game's start, on the scene root "Client". isTrack records the player's run, isShowTrack
/// replays a recorded ghost, type picks which track is recorded.
/// </summary>
public class GS2GameLauncher : MonoBehaviour
{
    public static GS2GameLauncher Instance;
    public bool isTrack;
    public bool isShowTrack;
    public TrackType type;
}

public enum TrackType
{
    Common,
    Best,
}
