/*
 * Player affect that subscribes OnUpdate to target.UpdateAction in Initial and removes it in
 * ReturnGo before the base ReturnGo runs.
 */
using GS2;
using UnityEngine;

public class PlayerBuffAffect : AffectBase
{
    bool isCanMove;

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        // A config of the wrong type is only logged, and setup carries on.
        if (!(cData is PlayerBuffCD))
        {
            Debug.LogError(" configData 类型不对");
        }
    }

    public override void ReturnGo()
    {
        target.UpdateAction -= OnUpdate;
        base.ReturnGo();
    }

    public override void Initial(AffectData msg)
    {
        base.Initial(msg);
        target.UpdateAction += OnUpdate;
    }

    void OnUpdate()
    {
    }
}
