/*
 * Spins the target about the world up axis by setting its Rigidbody's angular velocity on every
 * target update. Initial subscribes OnUpdate to the target's UpdateAction and finds or adds a
 * Rigidbody. Each tick first gathers a speed from any BBBeatBackRotateAffect on the target; a
 * nonzero value overrides the normal spin. Otherwise the spin is PlayerAngleSpeed when that is
 * nonzero, else the configured speed.
 */
using GS2;
using UnityEngine;


/// <summary>
/// 这个add在给  obj上增加Rigidbody 组件
/// </summary>
public class UnitRotateAffect : AffectBase
{
    [SerializeField]
    public float angleSpeed;

    /// <summary>
    /// Keeps the configured speed apart from angleSpeed, which gets overwritten, so the config
    /// value returns once PlayerAngleSpeed is 0 again.
    /// </summary>
    private float cdAngleSpeed;

    private Rigidbody rigi;
    public override void ReturnGo()
    {
        base.ReturnGo();
        target.UpdateAction -= OnUpdate;
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        var tmp = cData as UnitRotateCD;
        if (tmp == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        angleSpeed = tmp.angleSpeed;
        cdAngleSpeed = tmp.angleSpeed;
    }
    public override void Initial(AffectData msg)
    {
        base.Initial(msg);
        target.UpdateAction += OnUpdate;
        rigi = target.gameObject.GetComponent<Rigidbody>();
        if (rigi == null)
        {
            rigi = target.gameObject.AddComponent<Rigidbody>();
        }
    }
    private void OnUpdate()
    {
        float buff = GetRottateBuff();
        if (buff != 0)
        {
            // Angular velocity is in radians per second, so a speed of 90 asks for about 14.3
            // turns per second.
            rigi.angularVelocity = Vector3.up * buff;
        }
        else
        {
            if (GamePlayerInfo.Instance.PlayerAngleSpeed != 0)
            {
                angleSpeed = GamePlayerInfo.Instance.PlayerAngleSpeed;
            }
            else
            {
                angleSpeed = cdAngleSpeed;
            }
            if (rigi)
            {
                rigi.angularVelocity = Vector3.up * angleSpeed;
            }
        }
    }

    private float GetRottateBuff()
    {
        float v = 0f;
        // Each buff gets v by ref in list order and may change it; with no such buff v stays 0 and
        // the normal spin applies.
        for (int i = 0; i < target.affs.Count; i++)
        {
            var buff = target.affs[i] as BBBeatBackRotateAffect;
            if (buff != null)
            {
                buff.UpdateSpeed(ref v);
            }
        }
        return v;
    }
}
