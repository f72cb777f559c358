using GS2;
using System;
using UnityEngine;


[Serializable]
public class SummonMaxAffectCD : AffectConfigData
{
    /// <summary>
    /// Range applies only in the inspector; the default matches the affect's own limit of 3.
    /// </summary>
    [Range(1,100)]
    public float Max = 3;
    public SummonMaxAffectCD()
    {
        this.typeName = "SummonMaxAffect";
    }
}
