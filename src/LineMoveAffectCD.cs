/*
 * Config for LineMoveAffect. Starting and maximum speed both default to 12 and acceleration to 0,
 * so by default the object moves at a constant 12 units per second.
 */
using System;
using GS2;
using UnityEngine;

/// <summary>
/// 示例，子弹是 固定的向前运动的。  初始化的时候，为子弹游戏对象增加 一个LineMoveAffect 可移动组件
/// </summary>
[Serializable]
public class LineMoveAffectCD : AffectConfigData
{
    [Tooltip("加速度")]
    public float accelerate;

    [Tooltip("初始速度")]
    public float speed = 12;

    [Tooltip("最大速度")]
    public float maxSpeed = 12;

    public LineMoveAffectCD()
    {
        typeName = "LineMoveAffect";
    }

}
