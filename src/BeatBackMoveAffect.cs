using UnityEngine;
using GS2;

/// <summary>
/// Pushes its unit with a speed running linearly from speed to endSpeed over time seconds, then
/// removes itself. A new push replaces an older one.
/// </summary>
public class BeatBackMoveAffect : AffectBase
{
    private Vector3 speed;
    private Vector3 endSpeed;
    private float time = 0.1f;
    private float startTime;

    public override void ReturnGo()
    {
        target.UpdateAction -= OnUpdate;
        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        BeatBackMoveCD data = cData as BeatBackMoveCD;
        speed = data.speed;
        endSpeed = data.endSpeed;
        time = data.time;
        startTime = Time.time;
    }

    public override void Initial(AffectData msg)
    {
        base.Initial(msg);
        AffectBase older = target.GetAffet(GetType());
        if (older != null)
        {
            target.ReturnGOAff(older);
        }
        target.UpdateAction += OnUpdate;
    }

    void OnUpdate()
    {
        float per = (Time.time - startTime) / time;
        if (per > 1)
        {
            target.ReturnGOAff(this);
            return;
        }
        target.transform.position += (speed + (endSpeed - speed) * per) * Time.deltaTime;
    }
}
