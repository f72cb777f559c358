/*
 * Drives the level-complete screen. Start grades the run time against the level's CSV thresholds
 * for the current game mode and submits the time when it is fast enough. A chain of coroutines and
 * vp_Timer delays then animates the clear time, the grade, the coin counters and the win-streak
 * slider. The grade methods set shared fields (rataGo, RateChange, pingji, resultGold) that the
 * later animation steps read, so grading must finish before PlayRateAni runs. The scroll
 * coroutines write each displayed amount back into resultGold, and OnGet adds that string to the
 * player's gold before loading the main menu and destroying this screen. The get and double
 * buttons stay locked until OnBack runs.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine.Advertisements;
using GameHttps;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Vector3 = UnityEngine.Vector3;

public class SuccessUI : MonoBehaviour
{
    /// 单例
    static SuccessUI instance;

    /// 游戏评级
    public GameObject AObj;
    public GameObject BObj;

    public Text ClearTimeText;
    public Button DoubleGetBtn;
    public Button GetBtn;

    public Button HomeBtn;

    bool isDoubleGet;
    /// <summary>
    /// Grade number set by the grade methods: B is 1, A 2, S 3 and SS 4 (mode 3 also gives 4 for
    /// SSS). RateCal's pass promotion can raise it to 5. It is sent as "star" in UpdateLevelRank
    /// and passed to LevelFinnish.
    /// </summary>
    int pingji = 0;

    /// <summary>
    /// Amount as a string in the BigIntegerUnitCsv format. It starts as the grade's gold entry,
    /// then ScrollNumEffect and MultipleRewardBack overwrite it with each displayed value, so OnGet
    /// banks whatever the counter last showed.
    /// </summary>
    public string resultGold;

    public Text ResultText;
    public BigInteger RewardNum;

    public Image GoldImg = null;
    public Text RewardNumText = null;
    public Animation RewardNumTextAni = null;


    private RectTransform rewardTf;
    public GameObject SObj;
    public GameObject SSObj;
    public GameObject SSSObj;

    public SuccessUISlotSlider successUiSlotSlider = null;
    /// <summary>
    /// Number of wins that fills the slot slider; at 3, each finished level adds a third.
    /// </summary>
    public int sliderNum = 3;

    float timeSpend;

    /// <summary>
    /// Grade object chosen by the grade methods and animated by PlayRateAni.
    /// </summary>
    GameObject rataGo;

    Animation rateAni;
    AnimationClip aniClip;

    SoundHelp RewardNumTextSound;

    /// <summary>
    /// Previous best time, read in Start before updateRecordAni may overwrite the stored value.
    /// </summary>
    double lastTime;
    GameObject newbestGo;

    public GameObject LevelCoinObj;
    public GameObject ExtraCoinObj;

    public GameObject BtoA;
    public GameObject AtoS;
    public GameObject StoSS;
    public GameObject SStoSSS;

    /// <summary>
    /// Transition object that RateChangeEffect shows when the level is passed; the grade methods
    /// set it alongside rataGo.
    /// </summary>
    GameObject RateChange;

    /// <summary>
    /// Grade gold, parsed when the rating animation ends; jiesuan adds the extra reward to it.
    /// </summary>
    BigInteger levelCoin;


    /// 击杀病毒数
    public Transform KillVirusTrans;
    public Text KillVirusText1;
    public Text KillVirusText2;
    public Button LuckyButton;

    TriggerMgr triggerMgr;

    /// 触发器插槽左边
    public GameObject LeftObj;
    /// 触发器插槽右边
    public GameObject RightObj;

    public Transform EffectTrans;

    /// <summary>
    /// GameOverUI单例
    /// </summary>
    public static SuccessUI Instance
    {
        get
        {
            return GetInstance();
        }
    }
    static SuccessUI GetInstance()
    {
        // Unity's overloaded bool test is false for a destroyed object, so a reference left over
        // after this screen is destroyed yields null.
        if (instance)
        {
            return instance;
        }
        else
        {
            return null;
        }
    }

    #region 初始化


    // Use this for initialization
    private void Awake()
    {
        // Unity's == also treats a destroyed instance as null, which lets a new screen replace it.
        // A duplicate returns early, so its buttons get no listeners.
        if (instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        instance = this;
        // These child names must exist under this object, or Find returns null and the following
        // lookups throw.
        newbestGo = transform.Find("newbest").gameObject;
        RewardNumTextAni = transform.Find("RewardNum").GetComponent<Animation>();

        GetBtn.onClick.AddListener(OnGet);
        DoubleGetBtn.onClick.AddListener(DoubleGet);
        rewardTf = transform.Find("RewardNum").GetComponent<RectTransform>();

        successUiSlotSlider = transform.Find("SlotSlider").GetComponent<SuccessUISlotSlider>();

        RewardNumTextSound = transform.Find("RewardNum").GetComponent<SoundHelp>();

        LuckyButton.onClick.AddListener(OnLucky);
    }

    void DoubleGet()
    {
        isDoubleGet = true;
        // Passes Finished straight to AdsBack, so pressing the button goes directly to
        // DoubleReward, which triples the reward.
        AdsBack(ShowResult.Finished);
    }

    void AdBack(string result, string msg)
    {
        if (result == "Complete")
        {
            DoubleReward();
        }
    }

    /// <summary>
    /// Skipped or failed results clear isDoubleGet, so a later OnBack re-enables the double button.
    /// </summary>
    void AdsBack(ShowResult obj)
    {
        switch (obj)
        {
            case ShowResult.Finished:     //The ad was successfully shown.
                Debug.Log("The ad was successfully shown.");
                DoubleReward();
                break;
            case ShowResult.Skipped:      //The ad was skipped before reaching the end.
                isDoubleGet = false;
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:       //The ad failed to be shown.
                isDoubleGet = false;
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void OnGet()
    {
        GamePlayerInfo.Instance.PlayerDeadPos = Vector3.zero;
        GamingUI.Instance.DestoryGamingUI();

        // When a new level has just been opened and the highest playable level is the first of its
        // chapter (OrderId 1), chapters 2 and 3 switch the current level to that chapter's first
        // test level before loading MainUI. The outer else branches load MainUI and open level
        // selection directly.
        if (GameGlobal.isOpenNewLevel)
        {
            if (LevelDataManagerCsv.instance.GetLevelDataList()[GamePlayerInfo.Instance.PlayerMaxCanPlayLevel].OrderId == 1)
            {
                switch (LevelDataManagerCsv.instance.GetLevelDataList()[GamePlayerInfo.Instance.PlayerMaxCanPlayLevel].Chapter)
                {
                    case 2:
                        GameGlobal.CurrentLevelID = LevelDataManagerCsv.instance.TestLevel2List[0].ID;
                        GS2Runner.LoadPrefab("MainUI", obj =>
                        {
                            GameObject.Instantiate(obj);
                            if (MainUI.Instance)
                            {
                                MainUI.Instance.LoadSelectLevelUI();
                            }
                        });
                        break;
                    case 3:
                        GameGlobal.CurrentLevelID = LevelDataManagerCsv.instance.TestLevel3List[0].ID;
                        GS2Runner.LoadPrefab("MainUI", obj =>
                        {
                            GameObject.Instantiate(obj);
                            if (MainUI.Instance)
                            {
                                MainUI.Instance.LoadSelectLevelUI();
                            }
                        });
                        break;
                    default:
                        break;
                }
            }
            else
            {
                GS2Runner.LoadPrefab("MainUI", obj =>
                {
                    GameObject.Instantiate(obj);
                    if (MainUI.Instance)
                    {
                        MainUI.Instance.LoadSelectLevelUI();
                    }
                });
            }
        }
        else
        {
            GS2Runner.LoadPrefab("MainUI", obj =>
            {
                GameObject.Instantiate(obj);
                if (MainUI.Instance)
                {
                    MainUI.Instance.LoadSelectLevelUI();
                }
            });
        }

        Debug.Log("领奖之前的金币:" + GamePlayerInfo.Instance.Gold);
        // Gold is stored as a string, so both amounts go through Str2Big, are added as BigInteger
        // and written back with Big2Str. resultGold holds the last counter value, such as the
        // grade gold plus the extra reward, or a multiple of it.
        BigInteger big = BigIntegerUnitCsv.instance.Str2Big(GamePlayerInfo.Instance.Gold);
        big += BigIntegerUnitCsv.instance.Str2Big(resultGold);
        GamePlayerInfo.Instance.Gold = BigIntegerUnitCsv.instance.Big2Str(big);
        Debug.Log("领奖之后的金币:" + GamePlayerInfo.Instance.Gold);

        // Destroying this object fires OnDisable, which restores the camera effects.
        Destroy(this.gameObject);
    }

    void ActiveWallHp()
    {
        // Falls back to a fresh Unit when no unit in FieldManager matches the name; GetAffect is
        // then called on whichever unit was chosen.
        GS2.Unit wallUnit = new GS2.Unit();
        foreach (var item in FieldManager.Instance.units)
        {
            if (item.unitPName == "3255bde4-b2f4-4113-b5dd-01bf50dc1587")
            {
                wallUnit = item;
                break;
            }
        }
        wallUnit.GetAffect<AttackRotateWallAffect>();
    }


    public void SetNumText(string str)
    {
        RewardNumText.text = str;
    }

    #endregion

    private void Start()
    {
        LevelResManager.instance.DeActivateSubassembly();
        GameObject go = GameObject.Find("Cube(Clone)");
        if (go)
        {
            Destroy(go);
        }
        GamingUI.Instance.StopHeartBeatSound();
        GameGlobal.DeadLevel = 0;
        GameGlobal.DeadNum = 0;

        // Both reward buttons stay locked until OnBack runs, after the slider tween or after a
        // multiplier count finishes.
        isDoubleGet = false;
        GetBtn.interactable = false;
        DoubleGetBtn.interactable = false;
        timeSpend = GamingUI.Instance.timeSpend;
        // Draws the stored win count before jiesuan adds this win.
        successUiSlotSlider.ShowDataProgress(sliderNum);

        // Grading must come first: it sets pingji, which UpdateLevelRank below sends, and rataGo,
        // which PlayRateAni needs. Modes 1 and 3 treat a lower time as better and mode 2 a higher
        // one; any other mode leaves rataGo unset.
        if (GameGlobal.GameMode == 1)
        {
            RateCal(LevelDataMgr.instance.GetCurentLevelCsvData().TimeRates, LevelDataMgr.instance.GetCurentLevelCsvData().GoldRates);
        }
        else if (GameGlobal.GameMode == 2)
        {
            RateCalMode2(LevelDataMgr.instance.GetCurentLevelCsvData().TimeRates, LevelDataMgr.instance.GetCurentLevelCsvData().GoldRates);
        }
        else if (GameGlobal.GameMode == 3)
        {
            RateCalMode3(LevelDataMgr.instance.GetCurentLevelCsvData().TimeRates, LevelDataMgr.instance.GetCurentLevelCsvData().GoldRates);
        }

        // Level ID 0 reads its best time and ranked-time threshold from level 1, and updateRecordAni
        // saves its best time under 1 too.
        if (GameGlobal.CurrentLevelID == 0)
        {
            lastTime = GamePlayerInfo.Instance.GetLastTimeToLevel(1);
            if (timeSpend <= double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[1].RankedTime))
            {
                UpdateLevelRank();
            }

        }
        else
        {
            lastTime = GamePlayerInfo.Instance.GetLastTimeToLevel(GameGlobal.CurrentLevelID);
            // A run is posted to the leaderboard only when its time is at or below the level's
            // RankedTime, e.g. 42.5 against "45".
            if (timeSpend <= double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[GameGlobal.CurrentLevelID].RankedTime))
            {
                UpdateLevelRank();
            }

        }


        // Starts the animation chain: time count-up, record check, grade animation, coin counters,
        // then the slider.
        StartCoroutine(ShowTime(timeSpend));

        SetKillVirusText();

        // Logged with the grade already computed above.
        RecordDataMgr.Instance.LevelFinnish(pingji.ToString(), timeSpend.ToString());
    }

    /// <summary>
    /// 显示时间
    /// </summary>
    /// <param name="f"></param>
    /// <returns></returns>
    IEnumerator ShowTime(float f)
    {
        ClearTimeText.text = "00:00:00";
        // The display advances in 25 equal steps about 0.015 s apart and clamps to f. With f of 0
        // the loop is skipped and the chain moves straight on.
        float addTime = f / 25;
        float tmp = 0;
        while (tmp < f)
        {
            tmp += addTime;
            if (tmp >= f)
            {
                tmp = f;
            }

            int hour = (int)tmp / 3600;
            int min = (int)(tmp - hour * 3600) / 60;
            int second = (int)(tmp - hour * 3600 - min * 60);
            int ms = (int)((tmp - (int)tmp) * 1000);
            // Shows minutes, seconds and hundredths; e.g. 75.5 s gives min 1, second 15, ms 500
            // and the text "01'15'50".
            ClearTimeText.text = string.Format("{0:D2}'{1:D2}'{2:D2}", min, second, ms / 10);
            yield return new WaitForSeconds(0.015f);
        }

        // Record check first, then the grade animation after 0.2 s.
        updateRecordAni();
        yield return new WaitForSeconds(0.2f);
        PlayRateAni();

        RecordDataMgr.Instance.ADShow(UnityADType.Double);
    }

    /// <summary>
    /// 判断本局是否刷新关卡记录
    /// </summary>
    private void updateRecordAni()
    {
        // A time strictly faster than the stored best sets SuccessTimeChange to 1, shows the
        // new-best badge and saves the time; an equal time counts as no record.
        if (timeSpend < lastTime)
        {
            //播放刷新记录动画
            GamePlayerInfo.Instance.SuccessTimeChange = 1;
            newbestGo.SetActive(true);
            if (GameGlobal.CurrentLevelID == 0)
            {
                GamePlayerInfo.Instance.SetLastTimeToLevel(1, timeSpend);
            }
            else
            {
                GamePlayerInfo.Instance.SetLastTimeToLevel(GameGlobal.CurrentLevelID, timeSpend);
            }
        }
        else
        {
            GamePlayerInfo.Instance.SuccessTimeChange = 0;
        }
    }

    public void IsTrigger(bool isbool)
    {
        // Lets other code mark the reward as already multiplied, which keeps the double button off
        // in OnBack.
        isDoubleGet = isbool;
    }


    void OnBack()
    {
        // Called when the slider tween ends and when a multiplied count finishes. The double
        // button comes back only if no multiplier has been applied yet.
        GetBtn.interactable = true;
        if (isDoubleGet)
        {
            DoubleGetBtn.interactable = false;
        }
        else
        {
            DoubleGetBtn.interactable = true;
        }
    }

    #region 评级系统

    /// <summary>
    /// Parses ascending time thresholds and gold amounts from comma lists, which need at least five
    /// entries or the indexing throws. A lower time wins a better grade, and each band runs from
    /// its lower bound inclusive to its upper bound exclusive. E.g. TimeRates "30,45,60,90,120"
    /// with 50 s gives S, pingji 3 and the third gold entry. S and better also record the level in
    /// the player's grade lists.
    /// </summary>
    public void RateCalMode3(string timeRate, string goldRate)
    {
        string[] tmpRate = timeRate.Split(',');
        float s1 = float.Parse(tmpRate[0]);
        float s2 = float.Parse(tmpRate[1]);
        float s3 = float.Parse(tmpRate[2]);
        float s4 = float.Parse(tmpRate[3]);
        float s5 = float.Parse(tmpRate[4]);

        string[] tmpGold = goldRate.Split(',');
        string g1 = tmpGold[0];
        string g2 = tmpGold[1];
        string g3 = tmpGold[2];
        string g4 = tmpGold[3];
        string g5 = tmpGold[4];

        if (timeSpend < s1)
        {
            rataGo = SSSObj;
            this.pingji = 4;
            resultGold = g1;
            RateChange = SStoSSS;

            GamePlayerInfo.Instance.AddSSSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
        }
        else if (timeSpend < s2 && timeSpend >= s1)
        {
            rataGo = SSObj;
            this.pingji = 4;
            resultGold = g2;
            RateChange = StoSS;

            GamePlayerInfo.Instance.AddSSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
        }
        else if (timeSpend < s3 && timeSpend >= s2)
        {
            rataGo = SObj;
            this.pingji = 3;
            RewardNumText.text = g3;
            resultGold = g3;
            RateChange = AtoS;

            GamePlayerInfo.Instance.AddSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
        }
        else if (timeSpend < s4 && timeSpend >= s3)
        {
            rataGo = AObj;
            this.pingji = 2;
            resultGold = g4;
            RateChange = BtoA;
        }
        else if (timeSpend >= s4)
        {
            rataGo = BObj;
            this.pingji = 1;
            resultGold = g5;
        }
    }

    /// <summary>
    /// Reads both lists back to front, so s1 is the last threshold and a higher value is better;
    /// each band is exclusive below and inclusive above. E.g. "10,20,30,40,50" with 35 gives s2 40
    /// and s3 30, hence S, pingji 3 and the third gold entry; anything at or below 20 (s4) is B.
    /// </summary>
    public void RateCalMode2(string timeRate, string goldRate)
    {
        string[] tmpRate = timeRate.Split(',');
        float s1 = float.Parse(tmpRate[4]);
        float s2 = float.Parse(tmpRate[3]);
        float s3 = float.Parse(tmpRate[2]);
        float s4 = float.Parse(tmpRate[1]);
        float s5 = float.Parse(tmpRate[0]);

        string[] tmpGold = goldRate.Split(',');
        string g1 = tmpGold[4];
        string g2 = tmpGold[3];
        string g3 = tmpGold[2];
        string g4 = tmpGold[1];
        string g5 = tmpGold[0];

        if (timeSpend > s1)
        {
            rataGo = SSObj;
            this.pingji = 4;
            resultGold = g2;
            RateChange = SStoSSS;

            GamePlayerInfo.Instance.AddSSSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
        }
        else if (timeSpend > s2 && timeSpend <= s1)
        {
            rataGo = SSObj;
            this.pingji = 4;
            resultGold = g2;
            RateChange = StoSS;

            GamePlayerInfo.Instance.AddSSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
        }
        else if (timeSpend > s3 && timeSpend <= s2)
        {
            rataGo = SObj;
            this.pingji = 3;
            RewardNumText.text = g3;
            resultGold = g3;
            RateChange = AtoS;

            GamePlayerInfo.Instance.AddSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
        }
        else if (timeSpend > s4 && timeSpend <= s3)
        {
            rataGo = AObj;
            this.pingji = 2;
            resultGold = g4;
            RateChange = BtoA;
        }
        else if (timeSpend <= s4)
        {
            rataGo = BObj;
            this.pingji = 1;
            resultGold = g5;
        }
    }

    /// <summary>
    /// Grades like RateCalMode3, except that the two fastest bands both yield SS with the second
    /// gold entry. When GamingUI reports isPass, the grade then rises one step: S (3) becomes 4
    /// with the second gold entry and the StoSS transition, and SS becomes 5 with the first entry.
    /// </summary>
    public void RateCal(string timeRate, string goldRate)
    {
        string[] tmpRate = timeRate.Split(',');
        float s1 = float.Parse(tmpRate[0]);
        float s2 = float.Parse(tmpRate[1]);
        float s3 = float.Parse(tmpRate[2]);
        float s4 = float.Parse(tmpRate[3]);
        float s5 = float.Parse(tmpRate[4]);

        string[] tmpGold = goldRate.Split(',');
        string g1 = tmpGold[0];
        string g2 = tmpGold[1];
        string g3 = tmpGold[2];
        string g4 = tmpGold[3];
        string g5 = tmpGold[4];

        if (timeSpend < s1)
        {
            rataGo = SSObj;
            this.pingji = 4;
            resultGold = g2;
            RateChange = SStoSSS;
        }
        else if (timeSpend < s2 && timeSpend >= s1)
        {
            rataGo = SSObj;
            this.pingji = 4;
            resultGold = g2;
            RateChange = StoSS;
        }
        else if (timeSpend < s3 && timeSpend >= s2)
        {
            rataGo = SObj;
            this.pingji = 3;
            RewardNumText.text = g3;
            resultGold = g3;
            RateChange = AtoS;
        }
        else if (timeSpend < s4 && timeSpend >= s3)
        {
            rataGo = AObj;
            this.pingji = 2;
            resultGold = g4;
            RateChange = BtoA;
        }
        else if (timeSpend >= s4)
        {
            rataGo = BObj;
            this.pingji = 1;
            resultGold = g5;
        }

        if (GamingUI.Instance.isPass)
        {
            switch (pingji)
            {
                case 1:
                    rataGo = BObj;
                    pingji = 2;
                    resultGold = g4;
                    RateChange = BtoA;
                    break;
                case 2:
                    rataGo = AObj;
                    pingji = 3;
                    resultGold = g3;
                    RateChange = AtoS;
                    GamePlayerInfo.Instance.AddSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
                    break;
                case 3:
                    rataGo = SObj;
                    pingji = 4;
                    resultGold = g2;
                    RateChange = StoSS;
                    GamePlayerInfo.Instance.AddSSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
                    break;
                case 4:
                    rataGo = SSObj;
                    pingji = 5;
                    resultGold = g1;
                    RateChange = SStoSSS;
                    GamePlayerInfo.Instance.AddSSSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
                    break;
            }
        }
        else
        {
            // Without the pass bonus, only S and SS runs are added to the grade lists here; B and
            // A add nothing.
            switch (pingji)
            {
                case 3:
                    GamePlayerInfo.Instance.AddSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
                    break;
                case 4:
                    GamePlayerInfo.Instance.AddSSLevelToList(LevelDataMgr.instance.GetCurentLevelCsvData().ID);
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// 播放评级动画
    /// </summary>
    public void PlayRateAni()
    {
        // Requires a grade method to have set rataGo. The grade object's default clip plays first,
        // and everything else waits for its length.
        rateAni = rataGo.GetComponent<Animation>();
        rataGo.SetActive(true);

        aniClip = rateAni.clip;
        rateAni.Play(aniClip.name);

        vp_Timer.In(aniClip.length, () =>
        {
            /// 播放跳动特效
            LevelCoinObj.transform.GetChild(0).GetComponent<Text>().text = resultGold;
            // The level label shows the grade gold and the extra label the global level reward;
            // jiesuan later scrolls their sum.
            ExtraCoinObj.transform.GetChild(0).GetComponent<Text>().text = BigIntegerUnitCsv.instance.Big2Str(GameGlobal.LevelGoldReward);
            levelCoin = BigIntegerUnitCsv.instance.Str2Big(resultGold);

            if (GameGlobal.GameMode == 1)
            {
                KillVirusTrans.gameObject.SetActive(true);
            }
            else
            {
                KillVirusTrans.gameObject.SetActive(false);
            }


            if (GameGlobal.GameMode == 1)
            {
                // The kill counter appears and counts up only in mode 1.
                StartCoroutine(ScrollKillNumEffect(0, GameGlobal.BoomNum));
            }

            // Waits another second before the pass transition or the payout.
            vp_Timer.In(1f, RateChangeEffect);
        });
    }

    /// <summary>
    /// 播放评级切换动画
    /// </summary>
    void RateChangeEffect()
    {
        // A passed level swaps the grade object for its transition object and waits one more
        // second; otherwise the payout starts at once.
        if (GamingUI.Instance.isPass)
        {
            rataGo.gameObject.SetActive(false);

            RateChange.SetActive(true);

            vp_Timer.In(1, jiesuan);
        }
        else
        {
            jiesuan();
        }

    }

    void jiesuan()
    {
        vp_Timer.In(0.2f, () =>
        {
            // The total shown is the grade gold plus GameGlobal.LevelGoldReward, counted up from
            // 0; ScrollNumEffect writes it into resultGold.
            BigInteger big = levelCoin + GameGlobal.LevelGoldReward;
            GoldImg.gameObject.SetActive(true);
            RewardNumText.gameObject.SetActive(true);
            StartCoroutine(ScrollNumEffect(0, big));

            /// 在这等待2秒接收奖励
            vp_Timer.In(2f, () =>
            {
                // Two seconds after the count starts, the slider adds this win, receiving
                // MultipleReward and OnBack as callbacks; it calls OnBack when its fill tween
                // ends.
                successUiSlotSlider.UpDataProgress(sliderNum, MultipleReward, OnBack);

            });

        });
    }

    /// <summary>
    /// 双倍奖励回调
    /// </summary>
    void DoubleReward()
    {
        // Fixed triple multiplier. The count starts from the current resultGold, which after
        // jiesuan already includes the extra reward.
        GetBtn.interactable = false;
        DoubleGetBtn.interactable = false;
        BigInteger big = BigIntegerUnitCsv.instance.Str2Big(resultGold);
        StartCoroutine(MultipleRewardBack(big, 3));
    }

    /// <summary>
    /// 多倍奖励
    /// </summary>
    void MultipleReward(int multiple)
    {
        // Callback given to TriggerMgr.StartAllRotate; it sets isDoubleGet so the double button
        // stays off afterwards.
        isDoubleGet = true;
        GetBtn.interactable = false;
        DoubleGetBtn.interactable = false;

        BigInteger big = BigIntegerUnitCsv.instance.Str2Big(resultGold);
        StartCoroutine(MultipleRewardBack(big, multiple));
    }

    /// <summary>
    /// 原始奖励
    /// </summary>
    /// <param name="big"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    IEnumerator ScrollNumEffect(BigInteger big, BigInteger endValue)
    {
        /// 播放音效
        RewardNumTextSound.PlaySound();
        float timer = 0.0f;
        BigInteger startInt = big;
        BigInteger endInt = endValue;
        // Integer division splits the gap into about 50 steps of 0.02 s, at least 1 each. E.g. 0
        // to 120 rises by 2 over 60 iterations. An end not above the start skips the loop and
        // leaves resultGold unchanged.
        BigInteger addint = (endInt - startInt) / 50;
        if (addint <= 0)
        {
            addint = 1;
        }

        while (startInt < endInt)
        {
            timer += 0.02f;
            startInt += addint;
            if (startInt >= endInt)
            {
                startInt = endInt;
            }
            resultGold = BigIntegerUnitCsv.instance.Big2Str(startInt);

            RewardNumText.text = resultGold;
            // The timer adds 0.02 per step, so the label pulses about every fifth step rather than
            // on each one.
            if (timer >= 0.1f)
            {
                PlayGoldAni();
                timer = 0;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// 击杀病毒数奖励动画
    /// </summary>
    /// <param name="big"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    IEnumerator ScrollKillNumEffect(BigInteger big, int endValue)
    {
        /// 播放音效
        RewardNumTextSound.PlaySound();
        float timer = 0.0f;
        BigInteger startInt = big;
        int endInt = endValue;
        // Uses 100 steps (minimum 1), stops one short of the end, then writes the exact count.
        // E.g. 30 kills shows 1 to 29 one at a time, then "30"; 0 kills skips straight to "0".
        BigInteger addint = (endInt - startInt) / 100;
        if (addint <= 0)
        {
            addint = 1;
        }

        while (startInt < endInt - 1)
        {
            timer += 0.07f;
            startInt += addint;
            string startStr = BigIntegerUnitCsv.instance.Big2Str(startInt);
            if (startInt >= endInt)
            {
                startInt = endInt;
            }

            KillVirusText1.text = startStr;
            if (timer >= 0.1f)
            {
                PlayGoldAni();
                timer = 0;
            }
            yield return new WaitForSeconds(0.01f);
        }

        KillVirusText1.text = GameGlobal.BoomNum.ToString();

        // Passing turns both halves of the kill counter green.
        if (GamingUI.Instance.isPass)
        {
            KillVirusText1.color = Color.green;
            KillVirusText2.color = Color.green;
        }
    }

    /// <summary>
    /// 多倍奖励返回
    /// </summary>
    /// <param name="big"></param>
    /// <param name="multiple"></param>
    /// <returns></returns>
    IEnumerator MultipleRewardBack(BigInteger big, int multiple)
    {
        /// 播放音效
        RewardNumTextSound.PlaySound();
        float timer = 0.0f;
        BigInteger startInt = big;
        // Counts from big to big times multiple in about 50 steps; e.g. 100 with multiple 3 rises
        // by 4 until 300. A multiple of 1 or less leaves the amount unchanged and goes straight to
        // OnBack.
        BigInteger endInt = big * multiple;
        BigInteger addint = (endInt - startInt) / 50;
        if (addint <= 0)
        {
            addint = 1;
        }

        while (startInt < endInt)
        {
            timer += 0.02f;
            startInt += addint;
            if (startInt >= endInt)
            {
                startInt = endInt;
            }
            resultGold = BigIntegerUnitCsv.instance.Big2Str(startInt);

            RewardNumText.text = resultGold;
            if (timer >= 0.1f)
            {
                PlayGoldAni();
                timer = 0;
            }

            yield return new WaitForSeconds(0.02f);
        }
        OnBack();
    }

    void PlayGoldAni()
    {
        // Scales to 1.2 over 0.1 s and yoyos back to the starting scale, a pulse of about 0.2 s.
        rewardTf.DOScale(Vector3.one * 1.2f, 0.1f).SetEase(Ease.InOutBack).SetLoops(2, LoopType.Yoyo);
    }

    #endregion

    #region 提交关卡成绩到服务器
    /// <summary>
    /// 提交成绩
    /// </summary>
    void UpdateLevelRank()
    {
        // pingji must already be set by a grade method. Level 0 is posted as level 1, which
        // matches where its best time is stored.
        UpRankData data = new UpRankData();
        data.token = GameGlobal.token;
        if (GameGlobal.CurrentLevelID == 0)
        {
            data.message.Add("levelId", 1);
        }
        else
        {
            data.message.Add("levelId", GameGlobal.CurrentLevelID);
        }

        data.message.Add("time", timeSpend);
        data.message.Add("star", pingji);
        // The response goes to the string overload below.
        Https.Instance.HttpsPost(data, UpdateLevelRank);
    }


    void UpdateLevelRank(string obj)
    {
        // The response is read as LoginData; only a negative errCode is acted on, by logging err.
        LoginData uidData = JsonConvert.DeserializeObject<LoginData>(obj);
        if (uidData.errCode < 0)
        {
            Debug.LogError(uidData.err);
        }
    }
    #endregion

    private void OnEnable()
    {
        if (Camera.main)
        {
            // Depth of field and bloom are off while this screen is shown; OnDisable turns them
            // back on only when the player's EffectSwitch is 1.
            Camera.main.GetComponent<DepthOfFieldDeprecated>().enabled = false;
            Camera.main.GetComponent<FastMobileBloom>().enabled = false;
        }
    }

    private void OnDisable()
    {
        //恢复后处理
        if (GamePlayerInfo.Instance.EffectSwitch == 1)
        {
            if (Camera.main)
            {
                Camera.main.GetComponent<DepthOfFieldDeprecated>().enabled = true;
                Camera.main.GetComponent<FastMobileBloom>().enabled = true;
            }
        }
    }

    private void OnLucky()
    {
        // Locks the lucky button so the trigger starts only once. The TriggerMgr is created on
        // first use and reused, its result goes to MultipleReward, and the double button is
        // hidden.
        LuckyButton.interactable = false;

        if (triggerMgr == null)
        {
            triggerMgr = new TriggerMgr();
        }
        triggerMgr.ShowUI();
        triggerMgr.StartAllRotate(MultipleReward);
        DoubleGetBtn.gameObject.SetActive(false);

        RecordDataMgr.Instance.ADShow(UnityADType.Slot);
    }

    // 根据数据设置图片上标记的位置 离0为0 离1为总长度
    public void SetEffectTransPos(float f)
    {
        // E.g. f of 0.25 puts the marker a quarter of the way from the left slot to the right one.
        // The slider calls this every LateUpdate with its fill amount.
        Vector3 dir = RightObj.transform.position - LeftObj.transform.position;
        EffectTrans.position = LeftObj.transform.position + (dir * f);
        EffectTrans.gameObject.SetActive(true);
    }


    void SetKillVirusText()
    {
        // Shows the count before the mode 1 scroll, e.g. "12" and "/30" for the level's NeedNum.
        KillVirusText1.text = GameGlobal.BoomNum.ToString();
        KillVirusText2.text = "/" + LevelDataMgr.instance.GetCurentLevelCsvData().NeedNum;
    }

}
