/*
 * Spin config read by BBBeatBackRotateAffect: duration, start and end angular speed, and the
 * affect type name.
 */
using UnityEngine;

public class BBBeatBackRotateCD : AffectConfigData
{
    public float time = 0.3f;
    public float startSpeed = 1;
    public float endSpeed;

    public BBBeatBackRotateCD()
    {
        typeName = "BBBeatBackRotateAffect";
    }
}
