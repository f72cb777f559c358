/*
 * Config for OutViewLifeAffect; outScreenDis becomes the affect's outDistance margin.
 */
using GS2;
using System;
using UnityEngine;

//็ฆปๅผ
[System.Serializable]
public class OutViewLifeAffectCD : AffectConfigData
{
    public float outScreenDis;
    public OutViewLifeAffectCD()
    {
        this.typeName = "OutViewLifeAffect";
    }
}
