/*
 * Keeps a health pool on a unit and regenerates it over time. InitialAffectCData sets max and cur
 * from a table row chosen by the player's health level, takes the attribute name from config, and
 * schedules AddHp on vp_Timer. AddHp raises the pool by one point and updates the HUD. ChangeHP is
 * the single entry point for changes: it records the death pose at zero or below, caps at max, and
 * raises the IAttrVH event. AttrVHHelp lets other effects find a unit's pools by attribute name.
 */
using GS2;
using System.Collections.Generic;
using UnityEngine;
using System;


public class AttrVHAffect :AffectBase,IAttrVH 
{
    /// <summary>
    /// Name that AttrVHHelp.GetAffects compares against, so effects naming the same attribute reach
    /// this pool.
    /// </summary>
    [SerializeField]
    string nameAttr;

    [SerializeField]
    public float max;
    [SerializeField]
    public float min;
    [SerializeField]
    public float cur;
    /// <summary>
    /// Backing delegate for the explicit IAttrVH.ChangeAction event; ChangeHP invokes it after each
    /// change.
    /// </summary>
    Action<float,IAttrVH> changeAction;

    /// <summary>
    /// Cancels the AddHp timers before the base return, so a returned instance stops regenerating.
    /// </summary>
    public override void ReturnGo()
    {
        vp_Timer.CancelAll("AddHp");
        base.ReturnGo();
    }
    public override void InitialAffectCData(AffectConfigData cData)
    {
        base.InitialAffectCData(cData);
        AttrVHCD cd = cData as AttrVHCD;
        if (cd == null)
        {
            Debug.LogError(" configData 类型不对");
        }

        // The row index is the level minus one, so level 1 reads the first row; max and cur both
        // start at that MaxHp, a full pool.
        max = (RacketItemDataManagerCsv.instance.Type1Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectHpLevel - 1].MaxHp);
        min = 0;
        cur = (RacketItemDataManagerCsv.instance.Type1Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectHpLevel - 1].MaxHp);


        nameAttr = cd.nameAttr;



        float interval = RacketItemDataManagerCsv.instance.Type2Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectRecover - 1].RecoveryInterval;
        // With pre-item 4 the regeneration interval is halved, e.g. 2 seconds becomes 1.
        if (SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 4)
        {
            interval = interval / 2;
        }
        vp_Timer.In(interval, AddHp, -1);
    }

    void AddHp()
    {
        ChangeHP(1);
        if (GamingUI.Instance)
        {
            GamingUI.Instance.Hhu.AddHp((int)cur);
        }
    }
    /// <summary>
    /// Negative counts damage and positive counts heal. Only the top is clamped, so cur can stay
    /// below min. Listeners receive the requested count rather than the applied change: with cur 89
    /// and max 90, ChangeHP(5) leaves cur at 90 but reports 5.
    /// </summary>
    public void ChangeHP(float count)
    {
        cur += count;

        if (cur <= 0)
        {
            SingletonBehaviour<GamePlayerInfo>.Instance.PlayerDeadPos = target.transform.position;
            SingletonBehaviour<GamePlayerInfo>.Instance.PlayerDeadeAngles = this.transform.transform.eulerAngles;
        }

        if (cur > max)
        {
            cur = max;
        }
        if (changeAction != null)
        {
            changeAction(count, this);
        }

       
    }

    event Action<float, IAttrVH> IAttrVH.ChangeAction
    {
        add
        {
            this.changeAction += value;
        }

        remove
        {
            this.changeAction -= value;
        }
    }

    public string AttrRangeName()
    {
        return nameAttr;
    }


}
public class AttrVHCD : AffectConfigData
{

    public string nameAttr;
    public float min;
    public float max=90;
    public float cur=90;
    public AttrVHCD()
    {
        typeName = "AttrVHAffect";
    }
}
public class AttrVHHelp
{
    /// <summary>
    /// 找出相应的属性
    /// </summary>
    public static void GetAffects(Unit unit, ICaAttr ca, List<AffectBase> affs)
    {
        string attrType = ca.GetNameAttr();
        GetAffects(unit, attrType,affs);
       
    }

    /// <summary>
    /// Collects the unit's IAttrVH effects into affs, then drops those with another attribute name.
    /// It walks backwards so RemoveAt does not skip the element after a removed one.
    /// </summary>
    public static void GetAffects(Unit unit,string nameAttr,List<AffectBase> affs)
    {
        unit.GetAffet(typeof(IAttrVH), affs, false);

        for (int i = affs.Count - 1; i >= 0; i--)
        {
            if ((affs[i] as IAttrVH).AttrRangeName() != nameAttr)
            {
                affs.RemoveAt(i);
            }

        }
    }




}
