/*
 * Config for AttackRotateWallAffect; angle and distance are copied into the affect when it is set
 * up.
 */
using UnityEngine;

public class AttackRotateWallCD : AffectConfigData
{
    public float angle = 45;
    public float distance = 5;

    public AttackRotateWallCD()
    {
        typeName = "AttackRotateWallAffect";
    }
}
