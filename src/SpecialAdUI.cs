/*
 * Shows a panel offering a free trial of the player's strongest effect in exchange for a rewarded
 * ad. Start wires the two buttons, computes the level to display, sets GamingUI.timeSwitch to
 * false and records the ad impression. The ad button records a click and shows the rewarded ad. A
 * finished ad creates a unit from config data, and that unit's callback applies the reward, sets
 * timeSwitch back to true, resets GameGlobal.DeadNum and activates the wall unit. The return
 * button hands control back to GamingUI and removes the panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class SpecialAdUI : MonoBehaviour
{

    public Button AdBtn;
    public Button ReturnBtn;
    public Text LevelText;

    void Start()
    {
        AdBtn.onClick.AddListener(OnAD);
        ReturnBtn.onClick.AddListener(OnReturn);

        int effectHpLevel = SingletonBehaviour<GamePlayerInfo>.Instance.EffectHpLevel;
        int effectRecover = SingletonBehaviour<GamePlayerInfo>.Instance.EffectRecover;
        int effectWidth = SingletonBehaviour<GamePlayerInfo>.Instance.EffectWidth;
        int effectSpeed = SingletonBehaviour<GamePlayerInfo>.Instance.EffectSpeed;
        int effectLength = SingletonBehaviour<GamePlayerInfo>.Instance.EffectLength;

        List<int> listEffect = new List<int>();
        listEffect.Add(effectHpLevel);
        listEffect.Add(effectRecover);
        listEffect.Add(effectWidth);
        listEffect.Add(effectSpeed);
        listEffect.Add(effectLength);

        int maxLevel = 0;
        for (int i = 0; i < listEffect.Count; i++)
        {
            if (listEffect[i] >= maxLevel)
            {
                maxLevel = listEffect[i];
            }
        }
        int vip = 0;
        // vip is the first index holding the highest level; for example, levels 3,5,5,2,1 give a
        // maximum of 5 and vip 1.
        for (int i = 0; i < listEffect.Count; i++)
        {
            if (listEffect[i] == maxLevel)
            {
                vip = i;
                break;
            }
        }

        int sendLevel = 0;
        switch (vip+1)
        {
            case 1: sendLevel = effectHpLevel; break;
            case 2: sendLevel = effectRecover; break;
            case 3: sendLevel = effectWidth; break;
            case 4: sendLevel = effectSpeed; break;
            case 5: sendLevel = effectLength; break;
        }
        // The offered level is that effect's level plus 5; in the example above the text shows 10.
        sendLevel = sendLevel + 5;

        LevelText.text = sendLevel + "级免费试用";
        GamingUI.Instance.timeSwitch = false;

        SingletonBehaviour<RecordDataMgr>.Instance.ADShow(UnityADType.SpecialResurgence);
    }

    public UIShopMsgHint hint;
    public void ShowHind(string msg)
    {
        hint.ShowHind(msg, "#FFFFFF");
    }

    private void OnAD()
    {

        // When offline, a hint is shown and the method returns before the click is recorded or an
        // ad is requested.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowHind("无法获取广告");
            return;
        }

        SingletonBehaviour<RecordDataMgr>.Instance.ADClick(UnityADType.SpecialResurgence);
        SingletonBehaviour<UnityADSMgr>.Instance.ShowRewardedAd(this.HandleShowResult);
    }


    /// <summary>
    /// A reward path keyed on a "Complete" result string. Besides the same reward as
    /// HandleShowResult, it restores Time.timeScale to 1, and it does not destroy the panel.
    /// </summary>
    private void AdBack(string result, string msg)
    {
        if (result == "Complete")
        {
            System.Action<GameObject> tempAction = (go) =>
            {
                LevelResManager.instance.SpeicalAd();
                GamingUI.Instance.ADActive();

                ActiveWallHp();
                GamingUI.Instance.timeSwitch = true;

                GameGlobal.DeadNum = 0;
                Time.timeScale = 1;
            };
            BaseConfigData wall = SingleBase<ConfigDataManager>.Instance.GetUnitData("39ceca75-8f40-4511-80c4-f79047d26e4e");
            if (wall == null)
            {
                Debug.LogWarning("找不到 指定的地板单位CD");
                return;
            }
            GS2System.CreateUnit(null, wall, 0, tempAction);
        }

    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                #region**********
                //玩家结算处理
                System.Action<GameObject> tempAction = (go) =>
                {
                    LevelResManager.instance.SpeicalAd();
                    GamingUI.Instance.ADActive();
                    ActiveWallHp();
                    GamingUI.Instance.timeSwitch = true;

                    GameGlobal.DeadNum = 0;
                };
                // If the configured unit is missing, the method returns early and the panel stays
                // open.
                BaseConfigData wall = SingleBase<ConfigDataManager>.Instance.GetUnitData("39ceca75-8f40-4511-80c4-f79047d26e4e");
                if (wall == null)
                {
                    Debug.LogWarning("找不到 指定的地板单位CD");
                    return;
                }
                GS2System.CreateUnit(null, wall, 0, tempAction);
                // The panel is destroyed right after unit creation is requested; the reward itself
                // runs in the creation callback.
                Destroy(gameObject);
                #endregion


                break;
            case ShowResult.Skipped:
            // Skipped or failed ads give no reward and leave the panel open.
            case ShowResult.Failed:
                break;
        }
    }

    /// <summary>
    /// 激活血墙操作
    /// </summary>
    private void ActiveWallHp()
    {
        // Picks the first field unit with the given unitPName and refreshes its
        // AttackRotateWallAffect.
        GS2.Unit tempUnit = new GS2.Unit();

        foreach (GS2.Unit unitTemp in SingletonBehaviour<FieldManager>.Instance.units)
        {
            if (unitTemp.unitPName == "3255bde4-b2f4-4113-b5dd-01bf50dc1587")
            {
                tempUnit = unitTemp;
                break;
            }
        }
        AttackRotateWallAffect tempAffect = tempUnit.GetAffect<AttackRotateWallAffect>();
        tempAffect.InitAttrVHAffect();
        tempAffect.InvincibleByTime(1);
    }

    /// <summary>
    /// Returns through GamingUI and removes this panel without showing an ad.
    /// </summary>
    void OnReturn()
    {
        GamingUI.Instance.OnReturn();
        Destroy(gameObject);
    }
}
