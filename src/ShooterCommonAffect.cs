/*
 * Makes its target spawn bullet units on a timer while firing is switched on. By fireType, Initial
 * listens to player attack start and end events, switches firing on at once, or listens to the
 * target's ShooterFire event; it always subscribes to the updater, and ReturnGo removes all these
 * handlers. A tick fires when firing is on and CanFire clears the first-shot delay, the cooldown
 * and every ICanFire affect on the target. Fire spawns bulletNum units over the angle list, plus a
 * pooled particle at the spawn point.
 */
using GS2;
using UnityEngine;
using System.Collections.Generic;
using System;
using PathologicalGames;

public class ShooterCommonAffect : AffectBase
{
    /// <summary>
    /// This offset is added to the target's world position for both the bullets and the particle,
    /// and is not rotated with the target.
    /// </summary>
    public Vector3 offsetPos = Vector3.zero;

    [Tooltip("发射数量")]
    public int bulletNum = 1;
    [Tooltip("发射角度")]
    public int[] angles = new int[] {};

    [Tooltip("子弹单位的UnitCD名称")]
    public UnitConfigData bulletUnitCD;

    [Tooltip("首次发射延迟")]
    public float firstDelay = 1;

    [Tooltip("发射CD")]
    public float fireCD = 1;

    [Tooltip("发射音效")]
    public string soundName;

    [Tooltip("开火方式，0永远不开火，1玩家攻击开火，2 一直攻击")]
    public FireTypeGS2 fireType = FireTypeGS2.PlayerFire;

    /// <summary>
    /// Together with startFireTime, it makes the first shot after each attack start wait firstDelay
    /// instead of fireCD.
    /// </summary>
    bool isFirstFire = true;
    /// <summary>
    /// The value is very negative so the cooldown check passes on the first shot.
    /// </summary>
    float lastFireTime = -999f;
    bool isFireState = false;
    float startFireTime = -999f;


    /// <summary>
    /// This buffer is reused for CanFire's affect query and cleared before each use.
    /// </summary>
    List<AffectBase> affsTmp = new List<AffectBase>();


    public override void ReturnGo()
    {
        SingletonBehaviour<Updater>.Instance.onUpdate -= OnUpdate;
        SingleBase<GS2Event>.Instance.playerAttackStartEvent -= PlayerAttackStart;
        SingleBase<GS2Event>.Instance.playerAttackEndEvent -= PlayerAttackEnd;
        this.target._handleAction -= PlayerAutoAttack;
        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData cData)
    {

        base.InitialAffectCData(cData);
        var data = cData as ShooterCommonAffectCD;
        if (data == null)
        {
            Debug.LogError(" configData 类型不对"); 
        }
        this.bulletUnitCD = data.bulletUnit;
        this.offsetPos = data.offsetPos;
        this.soundName = data.fireEffect;
        this.bulletNum = data.bulletNum;
        // branchs is copied into an array; an empty list fires straight ahead.
        this.angles = data.branchs.Count > 0 ? data.branchs.ToArray() : new int[] { 0 };
        this.firstDelay = data.firstDelay;
        this.fireCD = data.fireCD;
        this.fireType = data.fireType;
    }
    public override void Initial(AffectData msg)
    {
        SingletonBehaviour<Updater>.Instance.onUpdate += OnUpdate;
        if (this.fireType == FireTypeGS2.PlayerFire)
        {
            SingleBase<GS2Event>.Instance.playerAttackStartEvent += PlayerAttackStart;
            SingleBase<GS2Event>.Instance.playerAttackEndEvent += PlayerAttackEnd;
        }
        else if (this.fireType == FireTypeGS2.Allways)
        {
            this.PlayerAttackStart();
        }else if (this.fireType == FireTypeGS2.Auto)
        {
            this.target._handleAction += PlayerAutoAttack;
        }
    }

    private void Fire()
    {
        
        for (int i = 0; i < this.bulletNum; i++)
        {
            this.lastFireTime = Time.time;
            this.isFirstFire = false;
            // Angles are picked in turn: with bulletNum 5 and angles {-15,0,15}, the bullets turn
            // -15, 0, 15, -15 and 0 degrees about y from the target's facing.
            var q = this.target.transform.rotation * Quaternion.Euler(0, this.angles[i % this.angles.Length], 0);
            GS2System.CreateUnit(new UnitState()
            {
                unitID =
                SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
                ownerUnitID = 0,
                pName = this.bulletUnitCD,
                pos = this.target.transform.position + this.offsetPos,
                dir = q.eulerAngles,
                groupID = this.target.groupID,
                teamID = this.target.teamID,
            }, this.CallbackUnit, this.target);
        }

        // The pool hands the particle back through this callback; a null result spawns nothing.
        Action<GameObject> getFun = (go) =>
        {
            if (go != null)
            {
                go.GetComponent<DelayActor>().Initial(null, this.target.transform.position + this.offsetPos, true);
            }   
        };
        // The pool key is the GS2Particle folder plus soundName, which holds the config's
        // fireEffect.
        string file = "GS2Particle" + "/" + this.soundName;

        ItemPoolManager.Instance.GetItem(file, getFun);
    }

    void CallbackUnit(GSU unit)
    {
        ;
    }

    /// <summary>
    /// Only ShooterFire events with exactly one argument are handled; that argument must be a bool,
    /// where true starts firing and false stops it.
    /// </summary>
    private void PlayerAutoAttack(GS2UnitEventType eventType ,object[] isFire)
    {
        if (eventType == GS2UnitEventType.ShooterFire && isFire.Length ==1)
        {
            if ((bool)isFire[0]==true)
            {
                PlayerAttackStart();
            }
            else
            {
                PlayerAttackEnd();
            }
        }
    }
    private void PlayerAttackStart()
    {
        this.isFireState = true;
        this.isFirstFire = true;
        this.startFireTime = Time.time;
    }
    private void PlayerAttackEnd()
    {
        this.isFireState = false;
    }

    void OnUpdate(float dt)
    {
        if (this.isFireState && this.CanFire())
        {
            this.Fire();
        }
    }
    public bool CanFire()
    {
        // Example: with firstDelay 1 and an attack starting at t=5, there is no shot before t=6,
        // and after that shots are at least fireCD apart.
        if (this.isFirstFire && Time.time - this.startFireTime < this.firstDelay)
        {
            return false;
        }
        if (Time.time - this.lastFireTime < fireCD)
        {
            return false;
        }

        //ๅคๆญๆฏๅฆ่ฝๅผ็ซ็buff
        this.affsTmp.Clear();
        this.target.GetAffet(typeof(ICanFire), this.affsTmp, false);
        // Any single ICanFire affect that returns false, such as the summon cap, blocks the shot.
        for (int i = 0; i < this.affsTmp.Count; i++)
        {
            var canFireAffect = this.affsTmp[i] as ICanFire;
            if (canFireAffect.ICanFire() == false)
            {
                return false;
            }
        }

        return true;
    }
}
