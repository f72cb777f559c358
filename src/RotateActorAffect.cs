/*
 * Spins the target's actor by angleSpeed degrees per second on each updater tick, from Initial
 * until ReturnGo unsubscribes.
 */
using GS2;
using UnityEngine;

public class RotateActorAffect : AffectBase 
{
    [Tooltip("单位秒")]
    public Vector3 angleSpeed = new Vector3();

    public override void ReturnGo()
    {
        SingletonBehaviour<Updater>.Instance.onUpdate -= OnUpdate;
 
        base.ReturnGo();
    }
    
    public override void InitialAffectCData(AffectConfigData cData)
    {

        base.InitialAffectCData(cData);
        var data = cData as RotateActorAffectCD;
        if (data == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        this.angleSpeed = data.angleSpeed2;
    }
    public override void Initial(AffectData msg)
    {
        SingletonBehaviour<Updater>.Instance.onUpdate += OnUpdate;
    }

    private void OnUpdate(float dt)
    {
        if (this.target!=null &&this.target.actor != null)
        {
            // Pre-multiplying turns the actor about world axes; with angleSpeed (0,90,0) and a
            // 0.02 s frame, it turns 1.8 degrees about world y.
            this.target.actor.transform.rotation = Quaternion.Euler(this.angleSpeed * Time.deltaTime) * this.target.actor.transform.rotation;
        }
    }
}
