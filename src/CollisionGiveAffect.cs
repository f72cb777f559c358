/*
 * Turns contact with the target into child effects. It subscribes to the target's collision and
 * trigger events, and when another unit touches it and passes the cooldown and collide filter, it
 * creates one effect per configured entry through GS2System.HandleAffect. giveType 0 acts on enter
 * only. Type 1 acts on stay with a per-unit cooldown. Type 2 acts on enter and keeps the created
 * effects per collider, returning them on exit. ReturnGo must remove the same handlers Initial
 * added, so giveType must not change between them.
 */
using GS2;
using System.Collections.Generic;
using UnityEngine;
using System;

public class CollisionGiveAffect : AffectBase 
{

    /// <summary>
    /// 0:  对 接触到的进行赋值  
    /// 1 与 0 的区别是会间隔时间攻击
    /// </summary>
    public int giveType = -1;

    /// <summary>
    /// Filter name passed to CollideFilter.CanCollideFilter to decide which units may trigger.
    /// </summary>
    public string colliderFileterName = string.Empty;

    /// <summary>
    /// True makes the target own every child effect; false gives ownership to the unit that touched
    /// it.
    /// </summary>
    public bool isSelfAffect;

    [SerializeField]
    List<BaseConfigData> affectPnames = new List<BaseConfigData>();
    /// <summary>
    /// Cooldown in seconds between hits on the same unit; consulted only when giveType is 1.
    /// </summary>
    public float invertalTime = 1;
    /// <summary>
    /// Maps a touched unit's unitID to the Time.time of its last accepted hit.
    /// </summary>
    Dictionary<int, float> lastHurtTimeDic = new Dictionary<int, float>();
    

    /// <summary>
    /// Reset to null on every init and passed as is into each child AffectData.
    /// </summary>
    AffectTimes affectTimes;
    public override void InitialAffectCData(AffectConfigData data)
    {
        base.InitialAffectCData(data);
        CollistionGiveAffectCD cd = data as CollistionGiveAffectCD;
        giveType = cd.GiveType;
        colliderFileterName = cd.CollideFliterName;
        isSelfAffect = cd.IsSelf;
        affectTimes = null;
        invertalTime = cd.InvertTimeKey;
        affectPnames = cd.affectNames;
    }

    /// <summary>
    /// Any giveType other than 0, 1 or 2 only logs an error and subscribes nothing.
    /// </summary>
    public override void Initial(AffectData msg)
    {
        if (giveType == 0)
        {
            target.OnCollisionEnterAction += OnCollision;
            target.OnTriggerEnterAction += OnTrigger; 
        }
        else if (giveType == 1)
        {
            target.OnCollisionStayAction += OnCollision;
            target.OnTriggerStayAction += OnTrigger;
        }
        else if (giveType == 2)
        {
            target.OnCollisionEnterAction += OnCollision;
            target.OnTriggerEnterAction += OnTrigger;

            target.OnCollisionExitAction += CollisionExit;
            target.OnTriggerExitAction += OnExit;
        }
        else
            Debug.LogError("giveType is error = " + giveType);
     
        
    }
    public override void ReturnGo()
    {
        if (giveType == 0)
        {
            target.OnCollisionEnterAction -= OnCollision;
            target.OnTriggerEnterAction -= OnTrigger;
        }
        else if (giveType == 1)
        {
            target.OnCollisionStayAction -= OnCollision;
            target.OnTriggerStayAction -= OnTrigger;
        }
        else if (giveType == 2)
        {
            target.OnCollisionEnterAction -= OnCollision;
            target.OnTriggerEnterAction -= OnTrigger;
            target.OnCollisionExitAction -= CollisionExit;
            target.OnTriggerExitAction -= OnExit;
        }
        else
            Debug.LogError("giveType is error = " + giveType);

        // Returns any child effects still tracked for type 2 and forgets all cooldowns, so a
        // pooled instance starts clean.
        ClearAllAffect();
        lastHurtTimeDic.Clear();
        base.ReturnGo();
    }
    public void OnCollision(Collision collision)
    {
        // Collisions are forwarded to the trigger path using the other collider, so both event
        // kinds share one handler.
        OnTrigger(collision.collider);
    }

    /// <summary>
    /// The cooldown is checked before the collide filter.
    /// </summary>
    protected virtual bool CanTrigger(Unit gsu)
    {
        if(InIntervalTime(gsu))
        {
            return false;
        }
        return CollideFilter.CanCollideFilter(colliderFileterName, target,gsu);
    }

    protected virtual void OnTrigger(Collider otherCollider)
    {

        Unit otherTarget = Unit.GetUnitFather(otherCollider.transform);
      
        if (!CanTrigger(otherTarget))
        {
            return;
        }

        GSU hurtTarget = otherTarget;
        response_150102 useBomb = new response_150102 { skillID = 0 };

        // Chooses the owner of the child effects from isSelfAffect.
        int ownerAffect = isSelfAffect ? target.unitID : hurtTarget.unitID;

        for (int i = 0; i < affectPnames.Count;i++)
        {
            // 区分：伤害类添加时，用于计算的属性（攻击力、穿透等）
            //  可以是技能的属性（可重载而成），也可以是自己的属性;  以便前台使用
            AffectBase CountAffect = GS2System.HandleAffect(new AffectData
            {
                affectID = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
                ownerUnitID = ownerAffect,
                lancherID = target.groupID,
                level = SingleBase<OnlyIDSystem>.Instance.GetMaxID(),
                cdName = affectPnames[i],
                affectTimes = affectTimes,
                pos = target.transform.position,
                dir = target.transform.rotation.eulerAngles ,
                
            });


            // For type 1 the unit's timestamp is written once per created effect. With an empty
            // list no timestamp is written, so no cooldown starts.
            if(giveType==1)
                lastHurtTimeDic[otherTarget.unitID] = Time.time;
            else if (giveType == 2)
            {
                // Remembers the created effect with the other collider so OnExit can return it.
                // The self collider is stored as null.
                CollideAffect cf = new CollideAffect(target, null, otherTarget, otherCollider, CountAffect);
                AddCollideAffect(cf);

            }
        }
    }
    void CollisionExit(Collision collision)
    {
        OnExit(collision.collider);
    }

    void OnExit(Collider otherCollider)
    {
        // Every stored entry for this collider is handled, one per call.
        CollideAffect ca = GetCollideAffect(otherCollider);
        if (ca == null)
        {
            
            return;
        }
        // The entry is removed before the recursive call, so each call finds the next match and
        // the recursion ends once none remain.
        ExitCollider(ca);
        ca.ExitCollision();
        OnExit(otherCollider);
    }
    /// <summary>
    /// Only type 1 blocks hits. With invertalTime 1 and a hit at 3.0, a stay at 3.5 is blocked (0.5
    /// &lt; 1) and one at 4.0 passes (1.0 is not &lt; 1).
    /// </summary>
    bool InIntervalTime(Unit hurtTarget)
    {
        if (giveType != 1)
            return false;
        float lastTime = -999;
        // A unit never hit has no entry, so the -999 default is not used and the hit is allowed.
        if (lastHurtTimeDic.TryGetValue(hurtTarget.unitID, out lastTime))
        {
            if(Time.time - lastTime < invertalTime)
            {
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// Child effects tracked for type 2, each paired with the collider that caused it.
    /// </summary>
    List<CollideAffect> affects = new List<CollideAffect>();



    /// <summary>
    /// Returns the first entry whose other collider is this exact collider, or null if there is
    /// none.
    /// </summary>
    public CollideAffect GetCollideAffect(Collider otherCollider)
    {
        for (int i = 0; i < affects.Count; i++)
        {
            if (affects[i].otherCollider == otherCollider)
                return affects[i];
        }
        return null;
    }
    public void AddCollideAffect(CollideAffect ca)
    {
        affects.Add(ca);
    }

    public void ExitCollider(CollideAffect ca)
    {
        // List.Remove uses CollideAffect.Equals, so it removes the first entry whose affect has
        // the same id.
        affects.Remove(ca);
    }
    /// <summary>
    /// Returns every tracked child effect to its target, then empties the list.
    /// </summary>
    public void ClearAllAffect()
    {
        for (int i = 0; i < affects.Count; i++)
            affects[i].ExitCollision();
        affects.Clear();
    }
}
/// <summary>
/// Links one child effect to the units and colliders of the contact that created it.
/// </summary>
public class CollideAffect
{
    public Unit selfUnit;
    public Collider selfCollider;
    public Unit otherUnit;
    public Collider otherCollider;
    public AffectBase affect;

    public CollideAffect(Unit selfU, Collider selfCo, Unit otherU, Collider otherCo, AffectBase aff)
    {
        this.selfUnit = selfU;
        this.selfCollider = selfCo;
        this.otherUnit = otherU;
        this.otherCollider = otherCo;
        this.affect = aff;
    }

    /// <summary>
    /// Hands the effect back to whatever unit it is now on; if it has no target, nothing happens.
    /// </summary>
    public void ExitCollision()
    {
        Unit target = affect.GetTarget();
        if(target!=null)
            target.ReturnGOAff(affect);
    }
    /// <summary>
    /// Two entries are equal when their affects share an id; GetHashCode hashes the same id, so it
    /// stays consistent with Equals.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is CollideAffect))
            return false;
        CollideAffect other = obj as CollideAffect;
        if (affect.ID == other.affect.id)
            return true;
        return false;
    }

    public override int GetHashCode()
    {
        return affect.id.GetHashCode();
    }
}

[Serializable]
public class CollistionGiveAffectCD : AffectConfigData
{
    // 0 进入 ，1 碰撞持续(1s一次)  2  添加与删除 
    public int GiveType = 0;
    /// <summary>
    /// Copied into isSelfAffect.
    /// </summary>
    public bool IsSelf = false;
    public string CollideFliterName = "CollideFliterName";
    public int AffectTimes = 1;
    /// <summary>
    /// Copied into invertalTime, the type 1 cooldown.
    /// </summary>
    public float InvertTimeKey = 1;

    
    /// <summary>
    /// Editor list whose choices come from GetFieldOption_cds.
    /// </summary>
    [CDPanelAttribute(typeof(Battlehub.RTEditor.ListNEditor), "GetFieldOption_cds")]
    public List<BaseConfigData> affectNames = new List<BaseConfigData>();

    public CollistionGiveAffectCD()
    {
        typeName = "CollisionGiveAffect";
    }

    public object GetFieldOption_cds()
    {
        return SelectRTOptionHelp.GetAffectCDs();
    }

}
