using UnityEngine;

/// <summary>
/// Config for BeatBackMoveAffect: a push whose speed goes from speed to endSpeed over time seconds.
/// </summary>
public class BeatBackMoveCD : AffectConfigData
{
    public Vector3 speed;
    public Vector3 endSpeed;
    public float time = 0.1f;

    public BeatBackMoveCD()
    {
        typeName = "BeatBackMoveAffect";
    }
}
