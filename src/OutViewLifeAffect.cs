/*
 * Removes its target once it drifts more than outDistance world units past any side of the main
 * camera's view. On each updater tick it projects the viewport corners to the target's depth and
 * compares the target's x and y against that rectangle; ReturnGo unsubscribes.
 */
using GS2;
using UnityEngine;

public class OutViewLifeAffect : AffectBase
{
    [Tooltip("离开屏幕距离")]
    public float outDistance;
    public override void ReturnGo()
    {
        SingletonBehaviour<Updater>.Instance.onUpdate -= OnUpdate;

        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {

        base.InitialAffectCData(cData);
        var data = cData as OutViewLifeAffectCD;
        if (data == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        this.outDistance = data.outScreenDis;
    }
    public override void Initial(AffectData msg)
    {
        SingletonBehaviour<Updater>.Instance.onUpdate += OnUpdate;
    }

    private void OnUpdate(float dt)
    {
        Transform target1 = Camera.main.transform;
        // The z difference between target and camera is used as the viewport depth, so the corner
        // points lie at the target's depth.
        float distance = this.target.transform.position.z - target1.position.z;
        Vector3 min = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
        Vector3 max = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, distance));

        // Example: with outDistance 2 and the left edge at x -10, a target at x -12.5 is returned,
        // but one at -11 is kept.
        if (min.x - this.target.transform.position.x > this.outDistance)
        {
            this.target.ReturnGo();
        }
        if (min.y - this.target.transform.position.y > this.outDistance)
        {
            this.target.ReturnGo();
        }
        if (this.target.transform.position.x - max.x > this.outDistance)
        {
            this.target.ReturnGo();
        }
        if (this.target.transform.position.y - max.y > this.outDistance)
        {
            this.target.ReturnGo();
        }
    }
}
