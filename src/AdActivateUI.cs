/*
 * Shows a panel that offers a rewarded ad. Start wires the two buttons, sets GamingUI.timeSwitch
 * to false and records an ad impression. The ad button checks network reachability, records a
 * click and asks UnityADSMgr to play a rewarded ad, with HandleShowResult as the callback. When
 * the ad finishes, a unit is created from a fixed config id. Its creation callback grants a buff,
 * reactivates the game, resets the wall affect and sets timeSwitch back to true, and the panel
 * then destroys itself. The return button hands control to GamingUI and destroys the panel.
 */
using GS2;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class AdActivateUI : MonoBehaviour
{
    public Button ADBtn;
    public Button ReturnBtn;
    public UIShopMsgHint hint;

    private GameObject SettlementObj;

    // Use this for initialization
    void Start()
    {
        ADBtn.onClick.AddListener(OnAD);
        ReturnBtn.onClick.AddListener(OnReturn);
        // The timer stays paused while the panel is open; in this class, only the creation
        // callbacks below set it back to true.
        GamingUI.Instance.timeSwitch = false;

        SingletonBehaviour<RecordDataMgr>.Instance.ADShow(UnityADType.Resurgence);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Action<GameObject> callback = delegate (GameObject go) {
                    LevelResManager.instance.AddPlayerBuff();
                    GamingUI.Instance.ADActive();
                    ActiveWallHp();
                    // 继续游戏和计时
                    GamingUI.Instance.timeSwitch = true;
                };

                // If the lookup fails the method returns early, so the panel stays open and
                // timeSwitch stays false.
                BaseConfigData cds = SingleBase<ConfigDataManager>.Instance.GetUnitData("39ceca75-8f40-4511-80c4-f79047d26e4e");
                if (cds == null)
                {
                    Debug.LogWarning("找不到 指定的地板单位CD");
                    return;
                }
                // The buff, wall reset and timer restart run in the callback CreateUnit receives,
                // while the panel is destroyed right after the request is made.
                GS2System.CreateUnit(null, cds, 0, callback);
                UnityEngine.Object.Destroy(this.gameObject);
                break;
            // Skipped or failed ads leave the panel open, so the player can try again or return.
            case ShowResult.Skipped:
                break;
            default:
                break;
        }
    }

    public void ShowHind(string msg)
    {
        hint.ShowHind(msg, "#FFFFFF");
    }

    private void OnAD()
    {
        // With no connectivity a hint is shown and no click is recorded.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowHind("无法获取广告");
            return;
        }

        SingletonBehaviour<RecordDataMgr>.Instance.ADClick(UnityADType.Resurgence);
        SingletonBehaviour<UnityADSMgr>.Instance.ShowRewardedAd(HandleShowResult);
    }
    /// <summary>
    /// Same reward path as the Finished case, keyed on the string "Complete"; it also sets
    /// Time.timeScale to 1 and does not destroy the panel.
    /// </summary>
    private void AdBack(string result, string msg)
    {
        if (result == "Complete")
        {
            Action<GameObject> callback = delegate (GameObject go) {
                LevelResManager.instance.AddPlayerBuff();
                GamingUI.Instance.ADActive();
                ActiveWallHp();
                // 继续游戏和计时
                GamingUI.Instance.timeSwitch = true;
                Time.timeScale = 1;
            };

            BaseConfigData cds = SingleBase<ConfigDataManager>.Instance.GetUnitData("39ceca75-8f40-4511-80c4-f79047d26e4e");
            if (cds == null)
            {
                Debug.LogWarning("找不到 指定的地板单位CD");
                return;
            }
            GS2System.CreateUnit(null, cds, 0, callback);
        }
    }

    private void ActiveWallHp()
    {
        // Takes the first unit whose unitPName matches a fixed id, then re-runs its wall affect's
        // AttrVHAffect lookup and grants one second of invincibility.
        Unit wall = new Unit();
        foreach (Unit unit in FieldManager.Instance.units)
        {
            if (unit.unitPName == "3255bde4-b2f4-4113-b5dd-01bf50dc1587")
            {
                wall = unit;
                break;
            }
        }
        AttackRotateWallAffect arwAtt = wall.GetAffect<AttackRotateWallAffect>();
        arwAtt.InitAttrVHAffect();
        arwAtt.InvincibleByTime(1.0f);
    }

    private void OnReturn()
    {
        GamingUI.Instance.OnReturn();
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
