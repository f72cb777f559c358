/*
 * Config for SizeByLifeTimeAffect; its two curves, hidden from the inspector, are assigned to the
 * affect by reference.
 */
using GS2;
using System;
using UnityEngine;

[System.Serializable]
public class SizeByLifeTimeAffectCD : AffectConfigData
{
    [HideInInspector]
    public AnimationCurve cureX;
    [HideInInspector]
    public AnimationCurve cureY;
    public SizeByLifeTimeAffectCD()
    {
        this.typeName = "SizeByLifeTimeAffect";
    }

    
}
