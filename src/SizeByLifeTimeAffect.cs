/*
 * Scales the target in x and y by two curves sampled at the seconds since Initial, with z held at
 * 1; ReturnGo stops the updates and resets the scale to one.
 */
using UnityEngine;
using GS2;

public class SizeByLifeTimeAffect : AffectBase
{
    public AnimationCurve cureX;
    public AnimationCurve cureY;


    private bool canChange = true;


    private float birthTime;
    public override void ReturnGo()
    {

        // canChange guards OnUpdate, so once it is false no further scale is written, even if the
        // handler still runs.
        this.canChange = false;
        SingletonBehaviour<Updater>.Instance.onUpdate -= OnUpdate;
        this.target.transform.localScale = Vector3.one;
        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {

        base.InitialAffectCData(cData);
        var data = cData as SizeByLifeTimeAffectCD;
        if (data == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        this.cureY = data.cureY;
        this.cureX = data.cureX;
    }
    public override void Initial(AffectData msg)
    {
        this.birthTime = Time.time;
        SingletonBehaviour<Updater>.Instance.onUpdate += OnUpdate;
        this.canChange = true;
    }

    void OnUpdate(float dt)
    {
        if (this.canChange == false)
        {
            return;
        }

        // Example: 0.5 s after Initial, with cureX(0.5)=2 and cureY(0.5)=1, the scale becomes
        // (2,1,1).
        var x =  this.cureX.Evaluate(Time.time - this.birthTime);
        var y = this.cureY.Evaluate(Time.time - this.birthTime);

        this.target.transform.localScale = new Vector3(x, y, 1);
    }
}
