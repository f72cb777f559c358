using UnityEngine;
using GS2;

/// <summary>
/// The player's mover: the joystick's direction times maxSpeed. maxSpeed starts at the config's
/// speed (originalSpeed) and the racket upgrades scale it.
/// </summary>
public class BBBMoveAffect : AffectBase
{
    public float maxSpeed;
    public float originalSpeed;
    private Joystick joystick;

    public override void ReturnGo()
    {
        target.UpdateAction -= OnUpdate;
        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        BBBMoveCD data = cData as BBBMoveCD;
        originalSpeed = data.speed;
        maxSpeed = data.speed;
    }

    public override void Initial(AffectData msg)
    {
        base.Initial(msg);
        target.UpdateAction += OnUpdate;
    }

    void OnUpdate()
    {
        // The joystick unit may be made after the player, so it is looked up until found.
        if (joystick == null)
        {
            Joystick[] found = FindObjectsOfType<Joystick>();
            if (found.Length == 0)
            {
                return;
            }
            joystick = found[0];
        }
        Vector3 dir = new Vector3(joystick.Horizontal, 0, joystick.Vertical);
        target.transform.position += dir * maxSpeed * Time.deltaTime;
    }
}
