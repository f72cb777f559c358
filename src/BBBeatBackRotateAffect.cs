/*
 * Temporary spin affect. UpdateSpeed adds a linearly interpolated angular speed to the caller's
 * value until the duration elapses, then the affect returns itself to the target. Initial returns
 * any affect of the same type that GetAffet finds on the target.
 */
using UnityEngine;
using GS2;

public class BBBeatBackRotateAffect : AffectBase
{
    private float time = 1;
    private uint _weight = 0;       // 权重
    private float startSpeed;       // 开始自传速度
    private float endSpeed;         // 结束自传速度
    private float startTime;        // 开始时间
    public uint weight
    { 
        get { return _weight; }
        set { _weight = value; } }

    public void UpdateSpeed(ref float angleSpeed)   // 角速度
    {
        // Once expired, the affect returns itself and leaves angleSpeed unchanged.
        if (isOld())           // 如果时间到，
        {
            target.ReturnGOAff(this);       // 做一次销毁
            return;
        }
        angleSpeed = angleSpeed + GetOffSpeed();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        // startTime is taken here, so the interpolation clock starts when the config is loaded.
        BBBeatBackRotateCD data = selfCData as BBBeatBackRotateCD;
        startSpeed = data.startSpeed;
        endSpeed = data.endSpeed;
        time = data.time;
        startTime = Time.time;
    }

    public override void Initial(AffectData msg)
    {
        base.Initial(msg);
        AffectBase affect = target.GetAffet(this.GetType());
        if(affect != null)
        {
            target.ReturnGOAff(affect);
        }
    }

    float GetOffSpeed()
    {
        // For example, with startSpeed 500, endSpeed 0 and time 0.5, at 0.25 s per is 0.5 and the
        // added speed is 250.
        float per = (Time.time - startTime) / time;     // 总时间所占的比例
        return startSpeed + (endSpeed - startSpeed) * per;
    }

    bool isOld()
    {
        if (Time.time - startTime > time)
        {
            return true;
        }
        return false;
    }
}
