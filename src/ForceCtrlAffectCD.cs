using UnityEngine;

/// <summary>
/// 力控制人物   rigidbody模式
/// </summary>
public class ForceCtrlAffectCD : AffectConfigData
{
    public int DownForce = 20;

    public int UpForce = 20;

    /// <summary>
    /// 弹性系数  
    /// </summary>
    public float Bounciness = 0.4f;
    //阻力系数
    public float Drag = 0.2f;

    //最大速度
    public float MaxVelocity = 10;

    public ForceCtrlAffectCD()
    {
        typeName = "ForceCtrlAffect";
    }
}
