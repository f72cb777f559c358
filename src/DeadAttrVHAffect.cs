/*
 * Watches one named attribute node on the target unit and runs the death handling when a change
 * leaves the node's current value at or below its minimum. The handling is an optional die voice,
 * then a follow-up UI chosen by GameGlobal.GameMode, then ReturnGo on the target.
 * InitialAffectCData must run before Initial, because Initial looks up the node by the nameAttr
 * copied from the config.
 */
using System.Collections.Generic;
using GS2 ;
using UnityEngine;

public class DeadAttrVHAffect : AffectBase
{
    [SerializeField]
    private string nameAttr;
    /// <summary>
    /// Buffer that AttrVHHelp.GetAffects fills; Initial clears it first so nodes from an earlier
    /// initialisation are not kept.
    /// </summary>
    private List<AffectBase> affs = new List<AffectBase>();
    public override void InitialAffectCData(AffectConfigData cData)
    {

        base.InitialAffectCData(cData);
        var tmp = cData as DeadAttrVHAffectCD;
        if(tmp == null)
        {
            Debug.LogError(" configData 类型不对");
        }
        nameAttr = tmp.nameAttr;
    }
    public override void Initial(AffectData msg)
    {
        base.Initial(msg);
        affs.Clear();
        AttrVHHelp.GetAffects(target, nameAttr, affs);//获取的指定单位的属性节点
     
        // The break after the first subscription means only affs[0] gets OnAttrChange; with an
        // empty list nothing is subscribed and the death handling never runs.
        for (int i = 0; i < affs.Count; i++)// 遍历属性组件数据
        {
            (affs[i] as IAttrVH).ChangeAction += OnAttrChange;

            break;
        }
    }

    /// <summary>
    /// 属性 发生变化的回调
    /// </summary>
    private void OnAttrChange(float count, IAttrVH attr)
    {
        var temAttr = attr as AttrVHAffect;
        // The test reads the node's state after the change, so any call that finds cur at or below
        // min triggers it, e.g. min 0 with cur 0 or -5.
        if (temAttr.min >= temAttr.cur)
        {
            if(GamingUI.Instance)
            {
                // Plays a die voice only when GamingUI exists and VoiceType is 1 or 2; VoiceMgr
                // then applies its own random chance.
                if(GameGlobal.VoiceType == 1)
                {
                     GamingUI.Instance.voiceMgr.PlayerSoundDieWoman();
                }else if(GameGlobal.VoiceType == 2)
                {
                    GamingUI.Instance.voiceMgr.PlayerSoundDieMan();
                }
            }
            
            // In GameMode 1, deaths are counted per level: dying on the level stored in DeadLevel
            // adds one, dying on another level restarts the count at 1. Example: two deaths on the
            // same level give DeadNum 2 and load AdActivateUI; a third gives 3 and loads
            // SpecialAdUI.
            if(GameGlobal.GameMode == 1)
            {
                if(GameGlobal.DeadLevel == LevelDataMgr.instance.GetCurentLevelCsvData().ID)
                {
                    GameGlobal.DeadNum += 1;
                }else
                {
                    GameGlobal.DeadLevel = LevelDataMgr.instance.GetCurentLevelCsvData().ID;
                    GameGlobal.DeadNum = 1;
                }
            
            
                if(GameGlobal.DeadNum < 3)
                {
                    GS2Runner.LoadPrefab("AdActivateUI",(GameObject obj) =>{
                        GameObject uiSuccess = GameObject.Instantiate(obj);
                    });
                }else
                {
                    GS2Runner.LoadPrefab("SpecialAdUI",(GameObject obj) =>{
                        GameObject uiSuccess = GameObject.Instantiate(obj);
                    });
                }
            }else if(GameGlobal.GameMode == 2)
            {
                LoadSuccessUI();
            }else if(GameGlobal.GameMode == 3)
            {
                GamingUI.Instance.GetCurrentRandomPlace().ReSet();
                GamingUI.Instance.GetCurrentRandomPlace().Init();
                GS2Runner.LoadPrefab("AdActivateUI",(GameObject obj) =>{
                    GameObject uiSuccess = GameObject.Instantiate(obj);
                });
            }

            // Runs once the prefab loads have been requested; the Instantiate calls happen inside
            // the load callbacks.
            target.ReturnGo();
        }
    }

    private void LoadSuccessUI()
    {
        GS2Runner.LoadPrefab("UISuccess",(GameObject obj) =>{
            // Unlocks the next level only when the finished level is the highest playable one and
            // that value is below 50, so replaying an older level or being at 50 changes nothing;
            // the flag is set before the success UI is created.
            if(LevelDataMgr.instance.GetCurentLevelCsvData().ID == GamePlayerInfo.Instance.PlayerMaxCanPlayLevel && GamePlayerInfo.Instance.PlayerMaxCanPlayLevel < 50)
            {
                GamePlayerInfo.Instance.PlayerMaxCanPlayLevel++;
                GameGlobal.isOpenNewLevel = true;
            }
           GameObject uiSuccess = GameObject.Instantiate(obj);
        });
    }
}
