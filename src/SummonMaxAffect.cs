/*
 * Caps how many units of the target's group may be in play by vetoing firing. It counts units that
 * enter with the same groupID as the target and removes them when they exit. ICanFire, which
 * ShooterCommonAffect checks, answers false once the count reaches maxNum. Only units that enter
 * after Initial subscribes are counted.
 */
using GS2;
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SummonMaxAffect: AffectBase, ICanFire
{
    public const string SummonMax = "SummonMax";
    public const string UnitName = "UnitName";

    [SerializeField]
    public float startTime;
    private int maxNum = 3;
    List<Unit> ships = new List<Unit>();

    public override AffectReplaceType GetRelaceType()
    {
        return AffectReplaceType.OnlyOne;
    }

    public override void ReturnGo()
    {
        this.ships.Clear();
        BattleEventCenter.BeforeUnitExit -= OnUnitExit;
        BattleEventCenter.OnUnitEnter -= OnUnitEnter;
        base.ReturnGo();
    }

    public override void InitialAffectCData(AffectConfigData data)
    {
        base.InitialAffectCData(data);
        SummonMaxAffectCD dataCD = data as SummonMaxAffectCD;
        if (dataCD == null)
        {
            UnityEngine.Debug.LogError(" configData 类型不对");
        }
        // Max is a float in config and is truncated, so 3.9 becomes 3.
        this.maxNum = (int)dataCD.Max;
    }

    public override void Initial(AffectData msg)
    {
        // Sets the affect name to SummonMaxAffect at run time.
        this.affectName = "SummonMaxAffect";
        this.startTime = Time.time;
        BattleEventCenter.BeforeUnitExit+=OnUnitExit;
        BattleEventCenter.OnUnitEnter += OnUnitEnter;
    }

    public bool ICanFire()
    {
        // Example: with maxNum 3, three counted units return false; after one exits the list holds
        // two and firing resumes.
        if (this.maxNum <= this.ships.Count)
        {

            return false;
        }

        return true;
    }

    void OnUnitEnter(Unit unit)
    {
        if (unit.groupID != this.target.groupID)
        {
            return;
        }

        this.ships.Add(unit);
    }

    public void OnUnitExit(Unit unit)
    {
        this.ships.Remove(unit);
    }
}
