/*
 * Config for RotateActorAffect; angleSpeed2, in degrees per second on each axis, becomes the
 * affect's angleSpeed.
 */
using GS2;
using System;
using UnityEngine;

[System.Serializable]
public class RotateActorAffectCD : AffectConfigData
{
    [Tooltip("每秒旋转速度")]
    public Vector3 angleSpeed2 = Vector3.zero;
    public RotateActorAffectCD()
    {
        this.angleSpeed2 = Vector3.zero;
        this.typeName = "RotateActorAffect";
    }

}
