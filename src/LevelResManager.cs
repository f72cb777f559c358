/*
 * Builds and tears down a level's scene units through GS2System and FieldManager, and sets the
 * player unit's size, speed and HP from RacketItemDataManagerCsv tables. LoadLevelMap creates the
 * floor, springs, player and joystick units from fixed config ids. Later methods find those units
 * again by scanning FieldManager's units for a matching unitPName. The stat methods turn
 * GamePlayerInfo levels into table rows and apply them through PlayerModelCtrl and the unit's
 * affects, with UsingPreItemID picking one 10% change. DestroyScene returns the floor, player and
 * joystick units and every recorded spring, then empties springList so the next load starts clean.
 */
using System;
using System.Collections.Generic;
using GS2;
using GS2.Tables;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LevelResManager
{
    /// <summary>
    /// Backing field for the lazily created singleton. Because it is public, code can also set it
    /// directly, and instance only creates a new manager while it is null.
    /// </summary>
    public static LevelResManager inst;
    public static LevelResManager instance
    {
        get { return inst ?? (inst = new LevelResManager()); }
    }

    /// <summary>
    /// Holds units spawned by LoadSpringByPos callbacks. Springs loaded twice without a
    /// DestroyScene in between all stay in this list.
    /// </summary>
    List<GS2.Unit> springList = new List<GS2.Unit>();

    /// <summary>
    /// Creation order is floor first, then springs, player and joystick.
    /// </summary>
    public void LoadLevelMap()
    {
        LoadFloor();
        LoadAllSprings();
        LoadPlayer();
        LoadJoystick();
    }
    public RandomPlace GetRandomPlace()
    {
        // Looks for a unit created from the same config id as LoadFloor and returns the
        // RandomPlace on its child named RandomBombTrans. Returns null when FieldManager holds no
        // such unit.
        var list = SingletonBehaviour<FieldManager>.Instance.units;
        foreach (var v in list)
        {
            if (v.unitPName == "3255bde4-b2f4-4113-b5dd-01bf50dc1587")
            {
                return v.actor.transform.Find("RandomBombTrans").GetComponent<RandomPlace>();
            }
        }
        return null;
    }
    /// <summary>
    /// 获取角色位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPlayerPos()
    {
        // The player is matched by the config id LoadPlayer creates from. Returns Vector3.zero if
        // none is found, so callers cannot tell a missing player from one standing at the origin.
        var list = SingletonBehaviour<FieldManager>.Instance.units;
        foreach (var v in list)
        {
            if (v.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                return v.actor.transform.position;
            }
        }
        return Vector3.zero;
    }
    /// <summary>
    /// 获取player游戏对象
    /// </summary>
    /// <returns></returns>
    public GameObject GetPlayerActor()
    {
        // Uses the same lookup as GetPlayerPos, but returns null when no player unit exists.
        var list = SingletonBehaviour<FieldManager>.Instance.units;
        foreach (var v in list)
        {

            if (v.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                return v.actor.gameObject;
            }
        }
        return null;
    }
    public void ActivateSubassembly()
    {
            // Runs for every unit made from the floor config id. Each child under the optional
            // RollBall, Bucket and Turret containers is started, so every RollBall child must
            // carry RollBallCtrl and every Bucket child must carry a Bucket component.
            var list = SingletonBehaviour<FieldManager>.Instance.units;
            foreach (var v in list)
            {
                if (v.unitPName == "3255bde4-b2f4-4113-b5dd-01bf50dc1587")
                {
                    if (v.actor.transform.Find("RollBall"))
                    {
                        foreach (Transform t in v.actor.transform.Find("RollBall").transform)
                        {
                            t.GetComponent<RollBallCtrl>().ActiveBall();
                        }
                    }

                    if (v.actor.transform.Find("Bucket"))
                    {
                        foreach (Transform t in v.actor.transform.Find("Bucket").transform)
                        {
                            t.GetComponent<Bucket>().ActiveBucket();
                        }
                    }


                    if (v.actor.transform.Find("Turret"))
                    {
                        foreach (Transform t in v.actor.transform.Find("Turret").transform)
                        {
                            t.gameObject.SetActive(true);
                        }
                    }

                }

            }
    }
    public void DeActivateSubassembly()
    {
        
            // Mirrors ActivateSubassembly: RollBall and Bucket children are reset and Turret
            // children are deactivated, so the two calls can alternate.
            var list = SingletonBehaviour<FieldManager>.Instance.units;
            foreach (var v in list)
            {
                if (v.unitPName == "3255bde4-b2f4-4113-b5dd-01bf50dc1587")
                {
                    if (v.actor.transform.Find("RollBall"))
                    {
                        foreach (Transform t in v.actor.transform.Find("RollBall").transform)
                        {
                            t.GetComponent<RollBallCtrl>().Reset();
                        }
                    }
                    if (v.actor.transform.Find("Bucket"))
                    {
                        foreach (Transform t in v.actor.transform.Find("Bucket").transform)
                        {
                            t.GetComponent<Bucket>().Reset();
                        }
                    }
                    if (v.actor.transform.Find("Turret"))
                    {
                        foreach (Transform t in v.actor.transform.Find("Turret").transform)
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
            }
    }

    /// <summary>
    /// 增加Buff
    /// </summary>
    public void AddPlayerBuff()
    {
        var list = SingletonBehaviour<FieldManager>.Instance.units;
        foreach (var v in list)
        {
            if (v.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                // Table rows are indexed by level minus one, so GamePlayerInfo levels are expected
                // to start at 1; level 1 reads row 0.
                var width = RacketItemDataManagerCsv.instance.Type3Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectWidth-1].Width;
                var length = RacketItemDataManagerCsv.instance.Type5Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectLength - 1].Length;
                // Only one pre-item applies. Id 2 narrows the width and id 3 shortens the length,
                // id 1 (below) raises the speed, and any other id leaves the table values
                // unchanged.
                if(SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 2)
                {
                    //这个道具_+弹射器长度-10%
                    width *= 0.9f;
                }else if(SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 3)
                {
                    length *= 0.9f;
                }
                v.actor.transform.GetComponent<PlayerModelCtrl>().ScaleWidth(width);
                v.actor.transform.GetComponent<PlayerModelCtrl>().ScaleLength(length);
                // Both scalings are applied before RetKnifeTowards is called.
                v.actor.transform.GetComponent<PlayerModelCtrl>().RetKnifeTowards();
                var speedAffect = v.GetAffect<BBBMoveAffect>();
                var speed = RacketItemDataManagerCsv.instance.Type4Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectSpeed - 1].Speed;
                if (SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 1)
                {
                    //这个道具_弹力球速度峰值+10%
                    speed *= 1.1f;
                }
                // Speed is derived from originalSpeed, not the current maxSpeed, so repeated calls
                // don't compound. For example, originalSpeed 10 with table speed 1.2 and item 1
                // gives 10 × 1.32 = 13.2.
                speedAffect.maxSpeed = speedAffect.originalSpeed * (speed);

                var hpAffect = v.GetAffect<AttrVHAffect>();
                // HP is reset to full: both max and current take the row's MaxHp, with the floor
                // at 0.
                hpAffect.max = RacketItemDataManagerCsv.instance.Type1Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectHpLevel - 1].MaxHp;
                hpAffect.min = 0;
                hpAffect.cur = RacketItemDataManagerCsv.instance.Type1Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectHpLevel - 1].MaxHp;
            }
        }
    }
    /// <summary>
    /// 看广告引起的Buff提升
    /// </summary>
    public void SpeicalAd()
    {
        var list = SingletonBehaviour<FieldManager>.Instance.units;
        foreach (var v in list)
        {
            if (v.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                // Each stat reads the row ten above the normal one, clamped to the last row. For
                // example, EffectWidth 5 gives index 14, which becomes 11 in a 12-row table. HP is
                // left untouched here, unlike in AddPlayerBuff.
                var temp = SingletonBehaviour<GamePlayerInfo>.Instance.EffectWidth - 1 + 10;
                temp = temp >= RacketItemDataManagerCsv.instance.Type3Datalist.Count-1 ? RacketItemDataManagerCsv.instance.Type3Datalist.Count - 1: temp;
                var width = RacketItemDataManagerCsv.instance.Type3Datalist[temp].Width;
                var temp1 = SingletonBehaviour<GamePlayerInfo>.Instance.EffectLength - 1 + 10;
                temp1 = temp1 >= RacketItemDataManagerCsv.instance.Type5Datalist.Count-1 ? RacketItemDataManagerCsv.instance.Type5Datalist.Count - 1 : temp1;
                var length = RacketItemDataManagerCsv.instance.Type5Datalist[temp1].Length;
                if (SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 2)
                {
                    //这个道具_+弹射器长度-10%
                    width *= 0.9f;
                }
                else if (SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 3)
                {
                    length *= 0.9f;
                }
                v.actor.transform.GetComponent<PlayerModelCtrl>().ScaleWidth(width);
                v.actor.transform.GetComponent<PlayerModelCtrl>().ScaleLength(length);
                v.actor.transform.GetComponent<PlayerModelCtrl>().RetKnifeTowards();
                var speedAffect = v.GetAffect<BBBMoveAffect>();
                var temp2 = SingletonBehaviour<GamePlayerInfo>.Instance.EffectSpeed - 1 + 10;
                temp2 = temp2 >= RacketItemDataManagerCsv.instance.Type4Datalist.Count - 1 ? RacketItemDataManagerCsv.instance.Type4Datalist.Count - 1 : temp2;
                var speed = RacketItemDataManagerCsv.instance.Type4Datalist[temp2].Speed;
                if (SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 1)
                {
                    //这个道具_弹力球速度峰值+10%
                    speed *= 1.1f;
                }
                // Uses the same formula as AddPlayerBuff, so calling AddPlayerBuff afterwards puts
                // back the normal size and speed.
                speedAffect.maxSpeed = speedAffect.originalSpeed * (speed);
            }
        }
    }
    /// <summary>
    /// 加载地板
    /// </summary>
    public void LoadFloor()
    {
        Action<GameObject> callBack = (go) =>
        {
        };
        // The cast gives access to modelName. The floor model is then taken from the current
        // level's LevelDataName before the unit is created.
        var unit = (UnitConfigData)SingleBase<ConfigDataManager>.Instance.GetUnitData("3255bde4-b2f4-4113-b5dd-01bf50dc1587");
        if (unit == null)
        {
            Debug.LogWarning("找不到 指定的地板单位CD");
            return;
        }
        unit.modelName = LevelDataMgr.instance.GetCurentLevelCsvData().LevelDataName;
        GS2System.CreateUnit(null, unit, 0, callBack);
    }
    /// <summary>
    /// 角色
    /// </summary>
    public void LoadPlayer()
    {
        // Sizes the new player with the same width and length rules as AddPlayerBuff; speed and HP
        // are left to AddPlayerBuff.
        Action<GameObject> callBack = (go) =>
        {
            var width = RacketItemDataManagerCsv.instance.Type3Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectWidth-1].Width;
            var length = RacketItemDataManagerCsv.instance.Type5Datalist[SingletonBehaviour<GamePlayerInfo>.Instance.EffectLength - 1].Length;
            if (SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 2)
            {
                width *= 0.9f;
            }
            else if (SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID == 3)
            {
                length *= 0.9f;
            }
            // Size is applied to the actor of the created unit, reached through the Unit component
            // on the returned GameObject.
            go.GetComponent<GS2.Unit>().actor.transform.GetComponent<PlayerModelCtrl>().ScaleWidth(width);
            go.GetComponent<GS2.Unit>().actor.transform.GetComponent<PlayerModelCtrl>().ScaleLength(length);
        };
        var unit = SingleBase<ConfigDataManager>.Instance.GetUnitData("39ceca75-8f40-4511-80c4-f79047d26e4e");
        if (unit == null)
        {
            Debug.LogWarning("找不到 指定的地板单位CD");
            return;
        }
        GS2System.CreateUnit(null, unit, 0, callBack);
    }
    /// <summary>
    /// 宇宙飞碟
    /// </summary>
    public void LoadJoystick()
    {
        Action<GameObject> callBack = (go) =>
        {
        };
        var unit = SingleBase<ConfigDataManager>.Instance.GetUnitData("dbe96ef9-27bd-4e50-9472-6e783dd31d04");
        if (unit == null)
        {
            Debug.LogWarning("找不到 指定的地板单位CD");
            return;
        }
        GS2System.CreateUnit(null, unit, 0, callBack);
    }
    /// <summary>
    /// 加载弹簧
    /// </summary>
    public void LoadAllSprings()
    {
        List<Vector3> posList = new List<Vector3>();
        List<Vector3> rotateList = new List<Vector3>();
        // Positions and rotations are paired by index, so rotateList needs at least as many
        // entries as posList.
        LevelDataMgr.instance.GetCurrentLevelSpringPosAndRotateList(out posList,out rotateList);
        for (int i = 0; i < posList.Count; i++)
        {
            LoadSpringByPos(posList[i],rotateList[i]);
        }
    }

    void LoadSpringByPos(Vector3 pos,Vector3 rotate)
    {
        // Places the spawned spring and records its Unit so that DestroyScene can return it.
        Action<GameObject> callBack = (go) =>
        {
            go.transform.position = pos;
            go.transform.eulerAngles = rotate;
            springList.Add(go.transform.GetComponent<GS2.Unit>());
        };

        var unit = SingleBase<ConfigDataManager>.Instance.GetUnitData("bcdcce96-c825-49b2-b6fa-330bdb5e0e7a");
        if (unit == null)
        {
            Debug.LogWarning("找不到 指定的地板单位CD");
            return;
        }
        GS2System.CreateUnit(null, unit, 0, callBack);
    }


    /// <summary>
    /// 销毁场景
    /// </summary>
    public void DestroyScene()
    {
        // Unity null check on the FieldManager singleton. Without it nothing is returned, and
        // springList keeps its units.
        if (!SingletonBehaviour<FieldManager>.Instance){
            Debug.LogError("FieldManager.Instance is null -------------------");
            return;
        }
        var list = SingletonBehaviour<FieldManager>.Instance.units;
        // Each search stops at its first match, so only one floor, one player and one joystick
        // unit are returned, even if more share an id.
        foreach (var v in list)
        {
            if (v.unitPName == "3255bde4-b2f4-4113-b5dd-01bf50dc1587")
            {
                v.ReturnGo();
                break;
            }
        }
        foreach (var v in list)
        {
            if (v.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                v.ReturnGo();
                break;
            }
        }
        foreach (var v in list)
        {
            if (v.unitPName == "dbe96ef9-27bd-4e50-9472-6e783dd31d04")
            {
                v.ReturnGo();
                break;
            }
        }
        // Springs come from springList rather than from a name search.
        foreach (var v in springList)
        {
            v.ReturnGo();
        }
        // Clearing stops a later DestroyScene from returning the same spring units again.
        springList.Clear();
    }
    
}
