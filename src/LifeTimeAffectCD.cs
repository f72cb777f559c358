/*
 * Config for LifeTimeAffect; its lifeTime in seconds is copied into the affect.
 */
using GS2;
using System;
using UnityEngine;

[System.Serializable]
public class LifeTimeAffectCD : AffectConfigData
{
    //็็ๆถ้ด
    [Tooltip("生存时间 单位秒")]
    public float lifeTime = 3;
    public LifeTimeAffectCD()
    {
        this.typeName = "LifeTimeAffect";
    }
}
