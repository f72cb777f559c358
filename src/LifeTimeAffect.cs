/*
 * Removes its target once lifeTime seconds have passed since Initial, which records the start time
 * and subscribes to the shared updater; ReturnGo unsubscribes.
 */
using GS2;
using UnityEngine;

public class LifeTimeAffect : AffectBase 
{
    //็็ๆถ้ด
    [Tooltip("生存时间 单位秒")]
    public float lifeTime = 3;
    public float birthTime = -10;
    public override void ReturnGo()
    {
        SingletonBehaviour<Updater>.Instance.onUpdate -= OnUpdate;
 
        base.ReturnGo();
    }
    
    public override void InitialAffectCData(AffectConfigData cData)
    {

        base.InitialAffectCData(cData);
        var data = cData as LifeTimeAffectCD;
        if (data == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        this.lifeTime = data.lifeTime;
    }
    public override void Initial(AffectData msg)
    {
        SingletonBehaviour<Updater>.Instance.onUpdate += OnUpdate;
        this.birthTime = Time.time;
    }

    private void OnUpdate(float dt)
    {
        // The test is strictly greater: with lifeTime 3 and a start at 10.0, the first tick after
        // 13.0 returns the target.
        if ( Time.time - this.birthTime > this.lifeTime)
        {
            this.target.ReturnGo();
        }
    }
}
