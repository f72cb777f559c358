/*
 * Moves the target in a straight line on each update and exposes its velocity through IMover, so
 * other affects can read and replace it. Initial subscribes OnUpdate to the Updater and starts at
 * speed along the target's forward. Each tick moves the target by the velocity, adds accelerate to
 * the velocity's length and clamps it to maxSpeed. ReturnGo unsubscribes.
 */
using GS2;
using UnityEngine;

/// <summary>
/// 直线 移动脚本
/// </summary>
public class LineMoveAffect : AffectBase, IMover
{
    /// <summary>
    /// 基础移动速度
    /// </summary>
    [Tooltip("基础移动速度")]
    public float speed;

    /// <summary>
    /// 加速度，可以为负
    /// </summary>
    [Tooltip("加速度，可以为负")]
    public float accelerate;

    /// <summary>
    /// 最大移动速度， 速度的绝对值
    /// </summary>
    [Tooltip("最大移动速度， 速度的绝对值")]
    public float maxSpeed;

    // 当前速度，带方向
    private Vector3 curSpeed = Vector3.zero;

    // 速度方向
    private Vector3 speedDir = Vector3.right;

    public override void ReturnGo()
    {
        SingletonBehaviour<Updater>.Instance.onUpdate -= OnUpdate;
        base.ReturnGo();
    }

    public Vector3 speedMover { get => curSpeed; set => curSpeed = value; }
    public float maxMover { get => maxSpeed; set => maxSpeed = value; }
    public Vector3 dirMover { get; set; }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        var tmp = cData as LineMoveAffectCD;
        if (tmp == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        speed = tmp.speed;
        accelerate = tmp.accelerate;
        // Stored as a positive length because ClampMagnitude takes a length.
        maxSpeed = Mathf.Abs(tmp.maxSpeed);
    }
    public override void Initial(AffectData msg)
    {
        SingletonBehaviour<Updater>.Instance.onUpdate += OnUpdate;
        curSpeed = target.transform.forward * speed;
    }

    private void OnUpdate(float dt)
    {
        // Uses Time.deltaTime rather than the dt passed in.
        target.transform.position += curSpeed * Time.deltaTime;

        // Acceleration changes only the length and keeps the direction: with speed 12, accelerate
        // 6 and max 12, a 0.5 s tick gives 15, which is clamped back to 12. A negative accelerate
        // that drives the length below zero flips the direction, and a zero vector stays zero.
        curSpeed = curSpeed.normalized * (curSpeed.magnitude + accelerate * Time.deltaTime);

        curSpeed = Vector3.ClampMagnitude(curSpeed, maxSpeed);
    }

    /// <summary>
    /// 锁速度 
    /// </summary>
    public bool SetSpeed(Vector3 speed)
    {
        // Replaces the velocity outright, clamped to maxSpeed, and always reports success;
        // ReflectMoveAffect bounces the target through this.
        speedDir = speed.normalized;
        curSpeed = speed;
        curSpeed = Vector3.ClampMagnitude(curSpeed, maxSpeed);
        return true;
    }

    public Vector3 GetSpeed()
    {
        return curSpeed;
    }
}
