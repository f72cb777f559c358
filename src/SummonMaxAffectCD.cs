using GS2;
using System;
using UnityEngine;


[Serializable]
public class SummonMaxAffectCD : AffectConfigData
{
    /// <summary>
    /// Range applies only in the inspector; the default of 0 is outside it and would block all
    /// firing.
    /// </summary>
    [Range(1,100)]
    public float Max = 0;
    public SummonMaxAffectCD()
    {
        this.typeName = "SummonMaxAffect";
    }
}
