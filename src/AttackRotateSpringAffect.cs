/*
 * Affect that knocks back a unit carrying a UnitRotateAffect when that unit touches the affect's
 * target. Initial subscribes OnCollision to the target's collision-enter event and ReturnGo
 * unsubscribes it, so the two calls must pair. On such a hit (floor contacts are ignored) it
 * queues a linear knockback and a spin through GS2System.HandleAffect and flips the knife
 * direction and the stored player angular speed. It then shakes the camera and plays the target's
 * sound and spring animation. The first hit also opens a tutorial that sets timeScale to 0 until
 * its close callback restores 1.
 */
using UnityEngine;
using DG.Tweening;
using GS2;

public class AttackRotateSpringAffect : AffectBase
{
    public override void ReturnGo()
    {
        target.OnCollisionEnterAction -= OnCollision;
        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
    }

    public override void Initial(AffectData msg)
    {
        target.OnCollisionEnterAction += OnCollision;
    }
    void TutorialCallBack()
    {
        Time.timeScale = 1;
    }

    void OnCollision(Collision col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Floor"))  // 根据层名 取层， 碰到地板返回
        {
            return;
        }

        UnitRotateAffect urAff = null;
        if (!GetPlayerBBB(col.gameObject, ref urAff))
        {
            return;
        }
        // Tutorial4 is set before the prefab loads, so the tutorial opens at most once even if
        // more hits arrive while it is loading.
        if (SingletonBehaviour<GamePlayerInfo>.Instance.Tutorial4 == 0)
        {
            SingletonBehaviour<GamePlayerInfo>.Instance.Tutorial4 = 1;
            GS2Runner.LoadPrefab("TutorialUI4", delegate (GameObject oo)
            {
                GameObject ooo=UnityEngine.Object.Instantiate(oo);
                ooo.GetComponent<TutorialUI>().CloseCallBack += TutorialCallBack;
                Time.timeScale = 0;
            });
        }
        Rigidbody rb = urAff.GetTarget().gameObject.GetComponent<Rigidbody>();

        // The knockback points from the contact point toward the colliding object's centre, at
        // speed 4, easing to zero over 0.12 s.
        Vector3 dir = col.gameObject.transform.position - col.contacts[0].point;
        BeatBackMoveCD cdMove = new BeatBackMoveCD();
        cdMove.speed = dir.normalized * 4;
        cdMove.endSpeed = Vector3.zero;
        cdMove.time = 0.12f;
        AffectData beatMsgMove = new AffectData()
        {
            affectID = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
            ownerUnitID = urAff.GetTarget().unitID,
            lancherID = target.groupID,
            level = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
            cdName = cdMove,
            affectTimes = null,
            pos = target.transform.position,
            dir = target.transform.rotation.eulerAngles,
        };
        GS2System.HandleAffect(beatMsgMove);

        //旋转弹开
        Vector3 normal = col.contacts[0].normal;
        // The contact offset is flattened onto the XZ plane, and the sign of the cross product's y
        // picks the spin direction. For example, normal (1,0,0) and offset (0,0,1) give y = -1, so
        // the spin is -500 for 0.06 s.
        Vector3 point = col.contacts[0].point - col.gameObject.transform.position;
        point = new Vector3(point.x, 0, point.z);
        Vector3 resultVector = Vector3.Cross(normal, point);
        BBBeatBackRotateCD cdRotate = new BBBeatBackRotateCD();
        cdRotate.time = 0.5f;
        if (resultVector.y >= 0)
        {
            cdRotate.startSpeed = 500;
            cdRotate.endSpeed = 500;
            cdRotate.time = 0.06f;
        }
        else
        {
            cdRotate.startSpeed = -500;
            cdRotate.endSpeed = -500;
            cdRotate.time = 0.06f;
        }

        AffectData beatMsgRotate = new AffectData()
        {
            affectID = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
            ownerUnitID = urAff.GetTarget().unitID,
            lancherID = target.groupID,
            level = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
            cdName = cdRotate,
            affectTimes = null,
            pos = target.transform.position,
            dir = target.transform.rotation.eulerAngles,
        };
        GS2System.HandleAffect(beatMsgRotate);

        col.transform.GetComponent<Unit>().actor.transform.GetComponent<PlayerModelCtrl>().Knifereverse();

        {
            // A zero angular speed is seeded with -1.04719 (about -π/3); any other value is
            // negated, reversing the rotation.
            if (SingletonBehaviour<GamePlayerInfo>.Instance.PlayerAngleSpeed == 0)
            {
                SingletonBehaviour<GamePlayerInfo>.Instance.PlayerAngleSpeed = -1.04719f;
            }
            else
            {
                SingletonBehaviour<GamePlayerInfo>.Instance.PlayerAngleSpeed = -SingletonBehaviour<GamePlayerInfo>.Instance.PlayerAngleSpeed;
            }
        }

        GS2Runner.Instance.MainCamera.DOShakePosition(0.07f, new Vector3(0.15f, 0.15f, 0.15f), 10, 90);
        target.actor.transform.GetComponent<SoundHelp>().PlaySound();
        target.actor.transform.GetChild(0).GetComponent<Animator>().Play("spring001");
    }

    /// <summary>
    /// Returns false if the object has no Unit or that Unit has no UnitRotateAffect; on true, aff
    /// holds the affect.
    /// </summary>
    bool GetPlayerBBB(GameObject go, ref UnitRotateAffect aff)
    {
        Unit unit = go.GetComponent<Unit>();
        if (unit == null)
        {
            return false;
        }

        aff = unit.GetAffet(typeof(UnitRotateAffect)) as UnitRotateAffect;
        if (aff == null)
        {
            return false;
        }
        return true;
    }
}
