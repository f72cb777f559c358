/*
 * Runs the in-level HUD: player HP bar and heart display, the elapsed-time clock with its rank
 * progress bar, perfect/combo gold readouts, the eliminate counter, boss HP and the
 * pause/return/restart menu. Start reads the current level's CSV row, finds the player unit and
 * its AttrVHAffect, and lays out the rank tags. PlayAni then plays a pre-start animation, and an
 * unscaled tween's completion calls Test, which starts the clock unless a one-time tutorial has to
 * close first. Each frame, Update advances timeSpend and the pulse icons, FixedUpdate maps
 * timeSpend onto the progress bar against the thresholds sss..b, and LateUpdate copies the
 * affect's current HP into curHp. ReSetData and OnRestart return this shared state to level-start
 * values; pause sets Time.timeScale to 0, and the resume, return and restart paths set it back to
 * 1.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using DG.Tweening;
using Tables;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Vector3 = UnityEngine.Vector3;

public class GamingUI : MonoBehaviour
{
    public Image HpImg;
    public Text HpText;
    /// <summary>
    /// Denominator of the HP bar; SetData, Start and ReSetData all write it, and LateUpdate
    /// compares curHp against half of it.
    /// </summary>
    [HideInInspector]public int totalHp;
    [HideInInspector]public int curHp;
    /// <summary>
    /// Seconds on the level clock; grows in Update only while timeSwitch is true, can be shifted by
    /// AddTimeSpend, and drives the progress bar in FixedUpdate.
    /// </summary>
    [HideInInspector]public float timeSpend;
    public Button PauseBtn;
    public Button ContinueBtn;
    public Button ReturnBtn;
    public Button RestartBtn;
    public Button SettingBtn;
    
    public GameObject SSSLight;
    public GameObject SSLight;
    public GameObject SLight;
    public GameObject ALight;
    public GameObject BLight;
    
    public Transform Trans;
    public Text TipsText;
    public Text CountTimeText;
    public GameObject ItemObj;
    public Text RateText;
    public Animation ani;
    public Animation perfectAni;
    /// <summary>
    /// Gates the clock in Update; Test turns it on once the level actually starts, while OnRestart
    /// and a boss kill turn it off.
    /// </summary>
    public bool timeSwitch = false;
    public SoundHelp BeforeStartSound;
    public Animation HitAni;
    public VoiceMgr voiceMgr;
    /// <summary>
    /// One instance per scene; Awake destroys any later copy so Instance keeps pointing at the
    /// first.
    /// </summary>
    private static GamingUI instance;
    public static GamingUI Instance
    {
        get { return GetInstance(); }
    }
    public UIShopMsgHint hint;
    /// <summary>
    /// Ten bar segments built by InitStateUI; index 0 has full height and each following one is 0.1
    /// shorter.
    /// </summary>
    private List<GameObject> ItemList = new List<GameObject>();
    private AttrVHAffect ava;
    /// <summary>
    /// Rank time thresholds parsed from the level's TimeRates; in SPECIFYTIME and BOSS mode `a` is
    /// the full length of the bar, and in ANTINODIMENSIONAL mode `sss` is.
    /// </summary>
    private float sss;
    private float ss;
    private float s;
    private float a;
    private float b;
    public Image ProgressBar;
    private bool isNeedUpdate = true;
    /// <summary>
    /// Lets only one segment countdown run at a time; the countdown sets it back to true when it
    /// finishes, and ReSetData does too.
    /// </summary>
    private bool isCanRate = true;
    private int num;
    private float fLevelTime;
    private bool isCanCount;
    public GameObject HeartBeatObj;
    public GameObject PulseNormal;
    public GameObject PulseFast;
    public GameObject PulseStop;
    /// <summary>
    /// Set by PlayAni the first time a tutorial level is played, so that Test opens the tutorial
    /// instead of starting play.
    /// </summary>
    private bool isTutor = false;
    /// <summary>
    /// Progress-bar color tween; it is killed before a new one starts or the base color is reset,
    /// so an old tween can't keep overwriting the color.
    /// </summary>
    private Tween tColor;

    static GamingUI GetInstance()
    {
        // UnityEngine.Object's bool conversion is also false for a destroyed object, so callers
        // get null once the HUD has been destroyed.
        if (instance)
        {
            return instance;
        }
        return null;
    }

    // Use this for initialization
        private void Awake()
        {
            // A second HUD destroys itself immediately and returns before touching instance, so
            // the first one stays registered.
            if (instance != null)
            {
                DestroyImmediate(this.gameObject);
                return;
            }
            instance = this;
        }

    public void PlayHitAni()
    {
        HitAni.Play("hit");
    }
    
     public void ShowHind(string msg)
         {
             // Every hint shown through this method uses the same fixed color string.
             hint.ShowHind(msg, "#FFFFFF");
         }


        public void SetPauseBtnActive(bool isActive)
        {
        }

        public void HideTipsText()
        {
            TipsText.gameObject.SetActive(false);
        }

        public void ShowTipsText()
        {
            TipsText.gameObject.SetActive(true);
        }


    private void InitStateUI()
    {
        // Counting i down from 10 gives the first list entry a y scale of 1.0 and the last 0.1;
        // for example, i=3 yields 0.3.
        for (int i = 10; i >= 1; i--)
        {
            GameObject go = Instantiate(ItemObj);
            go.gameObject.SetActive(true);
            go.transform.position = Vector3.zero;
           
            go.transform.localScale = new Vector3(1, 0.1f * i, 1);
            // Passing false keeps the clone's local transform, so the clones take the template
            // parent's layout; the template itself is hidden afterwards.
            go.transform.SetParent(ItemObj.transform.parent, false);
            ItemList.Add(go);
        }
        ItemObj.SetActive(false);
        
        // TimeRates must hold at least five comma-separated numbers, or indexing throws; in these
        // modes they are read in order as sss, ss, s, a, b.
        if (GameGlobal.GameMode == CommonGameMode.SPECIFYTIME || GameGlobal.GameMode == CommonGameMode.BOSS)
        {
            string[] rateArray = LevelDataMgr.instance.GetCurentLevelCsvData().TimeRates.Split(',');
            sss = float.Parse(rateArray[0]);
            ss = float.Parse(rateArray[1]);
            s = float.Parse(rateArray[2]);
            a = float.Parse(rateArray[3]);
            b = float.Parse(rateArray[4]);
            return;
        }
        // This mode reads the same list reversed, so "10,20,30,40,50" gives sss=50 and b=10; modes
        // not handled here leave all five at 0.
        if (GameGlobal.GameMode == CommonGameMode.ANTINODIMENSIONAL)
        {
            string[] rateArray = LevelDataMgr.instance.GetCurentLevelCsvData().TimeRates.Split(',');
            sss = float.Parse(rateArray[4]);
            ss = float.Parse(rateArray[3]);
            s = float.Parse(rateArray[2]);
            a = float.Parse(rateArray[1]);
            b = float.Parse(rateArray[0]);
        }
    }

    void HideAllGreenBar()
    {
        foreach (var item in ItemList)
        {
            // Child 0 of each segment is the indicator that these helpers toggle.
            item.transform.GetChild(0).gameObject.SetActive(false);
        }
    }


    void ShowAllGreenBar()
    {
        foreach (var item in ItemList)
        {
            item.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The effect position is refreshed on every physics step, before the mode checks, so it moves
    /// in all modes.
    /// </summary>
    void FixedUpdate()
    {
        UpdateEffect();
        float rate;

        if (GameGlobal.GameMode == CommonGameMode.SPECIFYTIME || GameGlobal.GameMode == CommonGameMode.BOSS)
        {
            // The bar drains as time passes: with a=60 and timeSpend=15, fillAmount is
            // 1-0.25=0.75, and Image clamps it to 0 once the time passes a.
            rate = timeSpend / a;
            ProgressBar.fillAmount = 1 - rate;
            return;
        }

        if (GameGlobal.GameMode == CommonGameMode.ANTINODIMENSIONAL)
        {
            // The bar fills upward from origin 0 toward sss: with sss=50 and timeSpend=25 it shows
            // half full.
            rate = timeSpend / sss;
            ProgressBar.fillOrigin = 0;
            ProgressBar.fillAmount = rate;
        }
    }

    void ChangeRateState(float time1, float time2)
    {
        if (isCanRate)
        {
            vp_Timer.CancelAll("ChangeRateByTime");
            isCanRate = false;
            ShowAllGreenBar();
            num = 0;
            fLevelTime = (time2 - time1) / 10;
            vp_Timer.In(fLevelTime, ChangeRateByTime, -1);
           
        }
    }


    void ChangeRateByTime()
    {
        for (int i = 0; i < 10; i++)
        {
            if (i <= num)
            {
                ItemList[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                ItemList[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        num++;
        if (num >= 10)
        {
            vp_Timer.CancelAll("ChangeRateByTime");
            isCanRate = true;
        }
    }

    private void OnDisable()
    {
        vp_Timer.CancelAll("ChangeRateByTime");
    }

    /// <summary>
    /// The two ends of the progress bar in world space; each rank tag sits at a fraction of the
    /// distance between them.
    /// </summary>
    public UnityEngine.Transform ProgressLeft;

    public UnityEngine.Transform ProgressRight;
    public UnityEngine.Transform SSSTag;
    public UnityEngine.Transform SSTag;
    public UnityEngine.Transform STag;
    public UnityEngine.Transform ATag;
    public HeartHpUI Hhu;
    public UnityEngine.UI.Button FullHpAdBtn;

    private void Start()
    {
        // Only boss levels show the direction arrow and the boss HP bar.
        if (GameGlobal.GameMode == CommonGameMode.BOSS)
        {
            ArrowImg.gameObject.SetActive(true);
            BossHpTrans.gameObject.SetActive(true);

        }

        else
        {
            ArrowImg.gameObject.SetActive(false);
            BossHpTrans.gameObject.SetActive(false);
        }

        // Boss HP is loaded for every mode; DecBossHp divides by BossMaxHP to get the bar fill.
        BossMaxHP = BossHp = LevelDataMgr.instance.GetCurentLevelCsvData().BossHp;

        BossName.text = LevelDataMgr.instance.GetCurentLevelCsvData().BossName;

        // The voice depends on the fractional part of seconds since startup modulo 2: Time.time
        // 5.3 gives 1.3 > 1 and so WOMAN, while 4.7 gives 0.7 and so MAN.
        if (Time.time % 2 > 1)
        {
            GameGlobal.VoiceType = CommonCareerVoiceType.WOMAN;
        }
        else
        {
            GameGlobal.VoiceType = CommonCareerVoiceType.MAN;
        }

        if (GameGlobal.VoiceType == CommonCareerVoiceType.WOMAN)
        {
            voiceMgr.PlayerSoundStartGameWoman();
        }
        else if (GameGlobal.VoiceType == CommonCareerVoiceType.MAN)
        {
            voiceMgr.PlayerSoundStartGameMan();
        }


        InitEliminateNum();
        PlayAni();
        // InitStateUI has to run before the tag layout below, because it fills in the sss..a
        // thresholds the layout divides by.
        InitStateUI();
        GameGlobal.PlayerPerfectNum = 0;

        GS2.Unit player = new GS2.Unit();
        // Takes the first field unit whose unitPName equals the fixed identifier; if none matches,
        // player keeps the freshly constructed Unit.
        foreach (var t in SingletonBehaviour<FieldManager>.Instance.units)
        {
            if (t.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                player = t;
                break;
            }
        }

        ava = player.GetAffect<AttrVHAffect>();
        if (ava)
        {
            // Both HP fields start at the affect's current value, so the HP bar starts full.
            totalHp = curHp = (int) ava.cur;
        }

        Hhu.Init((int) ava.max);
        // Saved so that OnRestart can turn the player back to the level's starting facing.
        GameGlobal.CurrentLevelPlayerAngular = player.transform.eulerAngles;
        PauseBtn.onClick.AddListener(OnPause);
        ContinueBtn.onClick.AddListener(OnContinue);
        ReturnBtn.onClick.AddListener(OnReturn);
        RestartBtn.onClick.AddListener(OnRestart);
        FullHpAdBtn.onClick.AddListener(OnFullHpAd);
        
        // Pulses the ad button between scale 1 and 1.05 every 0.5 s; a loop count of -1 with Yoyo
        // repeats it forever.
        FullHpAdBtn.transform.DOScale(Vector3.one * 1.05f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        
        Vector3 childDis = ProgressRight.position - ProgressLeft.position;
            
        if (GameGlobal.GameMode == CommonGameMode.SPECIFYTIME)
        {
            // Each tag is placed at its threshold divided by the full length: with a=60 and ss=30,
            // SSTag lands halfway along the bar.
            SSSTag.transform.position = ProgressLeft.position +  childDis * ( sss / a);
            SSSTag.gameObject.SetActive(false);
            SSTag.transform.position = ProgressLeft.position + childDis * ( ss / a);
            STag.transform.position = ProgressLeft.position + childDis * ( s / a);
            ATag.transform.position = ProgressRight.position ;
        }

        else if (GameGlobal.GameMode == CommonGameMode.ANTINODIMENSIONAL)
        {
            SSSTag.gameObject.SetActive(true);
            // The full length here is sss, so with sss=50 and a=20, ATag sits 0.4 of the way along
            // and SSSTag at the right end.
            SSTag.transform.position = ProgressLeft.position + childDis * ( ss / sss);
            STag.transform.position = ProgressLeft.position + childDis * ( s / sss);
            ATag.transform.position = ProgressLeft.position + childDis * ( a / sss);
            SSSTag.transform.position = ProgressRight.position ;
            EliminateNumText.gameObject.SetActive(false);
        }
        else if (GameGlobal.GameMode == CommonGameMode.BOSS)
        {
            SSSTag.transform.position = ProgressLeft.position +  childDis * ( sss / a);
            SSTag.transform.position = ProgressLeft.position + childDis * ( ss / a);
            STag.transform.position = ProgressLeft.position + childDis * ( s / a);
            ATag.transform.position = ProgressRight.position ;
            
            EliminateNumText.gameObject.SetActive(false);
            
        }
    }

    /// <summary>
    /// Resumes after an ad: it unfreezes time, closes the menu, re-finds the player, and refills
    /// both the display and the affect to the last stored totalHp.
    /// </summary>
    public void ADActive()
    {
        Time.timeScale = 1;
        Trans.gameObject.SetActive(false);
        GS2.Unit player = new GS2.Unit();
        foreach (var t in SingletonBehaviour<FieldManager>.Instance.units)
        {
            if (t.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                player = t;
                break;
            }
        }

        ava = player.GetAffect<AttrVHAffect>();
        Hhu.Init((int) ava.max);
        SetData(totalHp);
        ava.cur = totalHp;
    }

    public void OnContinue()
    {
        Time.timeScale = 1;
        Trans.gameObject.SetActive(false);
    }

    public void OnReturn()
    {
        // Order matters: subassemblies are deactivated and time is unfrozen before this HUD is
        // destroyed, and MainUI then loads asynchronously.
        LevelResManager.instance.DeActivateSubassembly();
        //清除箭头指向
        SingletonBehaviour<GamePlayerInfo>.Instance.PlayerDeadPos = Vector3.zero;
        Time.timeScale = 1;
        Trans.gameObject.SetActive(false);
        ReSetData();
        DestoryGamingUI();
        
        GS2Runner.LoadPrefab("MainUI", (obj) =>
        {
            Instantiate(obj);
            // Runs when the prefab has loaded; the level selection opens only if the new MainUI
            // has registered its instance.
            if (MainUI.Instance)
            {
                MainUI.Instance.LoadSelectLevelUI();
            }
        });
        
    }

    public void Restart()
    {
        // ReSetData reloads totalHp from the racket table, and SetData then shows that value as
        // full while ava.cur is set to match.
        ReSetData();
        Time.timeScale = 1;
        Trans.gameObject.SetActive(false);
        SetData(totalHp);
        ava.cur = totalHp;
    }

    public void OnRestart()
    {
        LevelResManager.instance.DeActivateSubassembly();
        InitEliminateNum();
        ReSetData();
        timeSwitch = false;
        Time.timeScale = 1;
        Trans.gameObject.SetActive(false);
        SetData(totalHp);
        ava.cur = totalHp;
        // Stops the clock, then replays the start sequence 0.02 s later through vp_Timer instead
        // of in the same call.
        vp_Timer.In(0.02f, PlayAni);
        ava.GetTarget().transform.eulerAngles = GameGlobal.CurrentLevelPlayerAngular;
    }
    ///设置按钮开启设置界面	
    void OnSetting()
    {
        GS2Runner.LoadPrefab("SettingUI", (obj) => { Instantiate(obj); });
    }

    void OnPause()
    {
        // Freezes Time.deltaTime, which stops the clock in Update and the scaled tweens; PlayAni's
        // unscaled tween is not affected.
        Time.timeScale = 0;
        Trans.gameObject.SetActive(true);
    }

    public void SetData(int hp)
    {
        // Treats hp as both current and maximum, so the bar is drawn full.
        curHp = hp;
        totalHp = hp;
        HpImg.fillAmount = 1;
        HpText.text = curHp + "/" + totalHp;
    }

    public void DecHp(int dHp)
    {
        // HP is clamped at 0: curHp 3 with dHp 5 goes to -2 and is then set to 0, showing
        // "0/total"; LateUpdate replaces curHp with ava.cur on the next frame when an affect
        // exists.
        if (curHp <= 0)
        {
            curHp = 0;
        }
        else
        {
            curHp -= dHp;
        }

        if (curHp <= 0)
        {
            curHp = 0;
        }


        float rate = (float) curHp / totalHp;
        HpImg.fillAmount = rate;
        HpText.text = curHp + "/" + totalHp;
    }

    public void HideUI()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowUI()
    {
        this.gameObject.SetActive(true);
    }

    public void AddTimeSpend(float fTime)
    {
        // Shifts the clock, and with it the progress bar and rank tags; a negative value winds it
        // back.
        timeSpend += fTime;
    }

    public void ReSetData()// reset
    {
        if (GameGlobal.GameMode == CommonGameMode.BOSS)
        {
            // On boss levels the spawn place is reset and re-initialized, and boss HP and its bar
            // are restored.
            GetCurrentRandomPlace().ReSet();
            GetCurrentRandomPlace().Init();
            BossMaxHP = BossHp = LevelDataMgr.instance.GetCurentLevelCsvData().BossHp;
            BossHpImg.fillAmount = 1;
        }

        // GameObject.Find returns only one active object with this name, so only one such clone is
        // removed per call.
        var tempProjectile = GameObject.Find("Cube(Clone)");
        if (tempProjectile)
        {
            Destroy(tempProjectile);
        }

        HeartBeatObj.SetActive(false);
        StopHeartBeatSound();
        HidePerfectAni();

        // Every ComboBall is shown again and its collider re-enabled, so it can be hit in the new
        // run.
        ComboBall[] comboBalls = FindObjectsOfType<ComboBall>();
        for (int i = 0; i < comboBalls.Length; i++)
        {
            ComboBall tempBall = comboBalls[i];
            tempBall.RenderShow();
            tempBall.transform.GetComponent<SphereCollider>().enabled = true;
        }


        CountTimeText.text = string.Format("{0:D2}'{1:D2}'{2:D2}", 0, 0, 0);

        // The tween is killed before the base color is set; otherwise it would keep overwriting
        // that color.
        if (tColor != null)
        {
            tColor.Kill();
        }

        ProgressBar.color = new Color(1,208.0f/255,38.0f/255);

        SingletonBehaviour<GamePlayerInfo>.Instance.PlayerAngleSpeed = 0f;

        SSSLight.gameObject.SetActive(false);
        SSLight.gameObject.SetActive(false);
        SLight.gameObject.SetActive(false);
        ALight.gameObject.SetActive(false);
        BLight.gameObject.SetActive(false);
        isNeedUpdate = true;
        isCanRate = true;
        num = 0;
        fLevelTime = 0;
        // Drops any segment countdown still pending from the previous run.
        vp_Timer.CancelAll("ChangeRateByTime");
        isCanCount = false;
        timeSpend = 0;

        GS2.Unit player = new GS2.Unit();
        foreach (var t in SingletonBehaviour<FieldManager>.Instance.units)
        {
            if (t.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                player = t;
                break;
            }
        }

        ava = player.GetAffect<AttrVHAffect>();
        if (ava)
        {
            // Moves the player back to the level's start position, but only if the affect was
            // found.
            ava.GetTarget().transform.position = LevelDataMgr.instance.GetCurrentLevelStartPos();
        }

        // The table is indexed from zero while EffectHpLevel starts at 1, so level 1 reads entry
        // 0; a level of 0 would throw.
        totalHp = curHp = RacketItemDataManagerCsv.instance.Type1Datalist[
            SingletonBehaviour<GamePlayerInfo>.Instance.EffectHpLevel - 1].MaxHp;
        if (Hhu && ava)
        {
            Hhu.Init((int) ava.max);
        }

    }

    public void StartCount()
    {
        isCanCount = true;
    }

    public void StopCount()
    {
        isCanCount = false;
    }

    public void DestoryGamingUI()
    {
        Destroy(this.gameObject);
    }

    public void StopHeartBeatSound()
    {
        HeartBeatObj.transform.GetComponent<SoundAutoHelp>().StopSound();
    }

    public void TimeColorToRed()
    {
        // Flashes the clock red for half a second, then a vp_Timer callback sets it to cyan.
        CountTimeText.color = Color.red;
        vp_Timer.In(0.5f, TimeColorToNormal);
    }

    public void TimeColorToNormal()
    {
        CountTimeText.color = Color.cyan;
    }

    private void Update()
    {
        // The clock stops once a success screen exists or while timeSwitch is off.
        if (SuccessUI.Instance)
        {
            return;
        }
        if (!timeSwitch)
        {
            return;
        }

        timeSpend += Time.deltaTime;
        // Splits the seconds: 75.437 gives hour 0, m 1, s 15 and ms 437, shown as 01'15'43 with
        // hundredths; hours are only subtracted and never displayed.
        var hour = (int) timeSpend / 3600;
        int m = ((int) timeSpend - hour * 3600) / 60;
        int s = (int) timeSpend - (hour * 3600 + m * 60);
        var ms = (int) ((this.timeSpend - (int) timeSpend) * 1000);

        CountTimeText.text = string.Format("{0:D2}'{1:D2}'{2:D2}", m, s, ms / 10);

        // The pulse icons follow curHp: above 1 is normal, exactly 1 is fast with the heartbeat
        // object on, and 0 or below is stopped.
        if (curHp > 1)
        {
            PulseNormal.gameObject.SetActive(true);
            PulseFast.gameObject.SetActive(false);
            PulseStop.gameObject.SetActive(false);
            HeartBeatObj.gameObject.SetActive(false);
            return;
        }

        if (curHp <= 1 && curHp > 0)
        {
            HeartBeatObj.gameObject.SetActive(true);
            PulseNormal.gameObject.SetActive(false);
            PulseFast.gameObject.SetActive(true);
            PulseStop.gameObject.SetActive(false);
            return;
        }

        PulseNormal.gameObject.SetActive(false);
        PulseFast.gameObject.SetActive(false);
        PulseStop.gameObject.SetActive(true);
        HeartBeatObj.gameObject.SetActive(false);
    }

    public void PlayAni()
    {
        BeforeStartSound.PlaySound();
        // The joystick is hidden by scaling it to zero; Test later restores the scale of the
        // Game3D child instead.
        var gameTwo = GameObject.Find("VariableJoystickAss(Clone)");
        if (gameTwo)
        {
            gameTwo.transform.localScale = Vector3.zero;
        }

        PauseBtn.interactable = false;
        Time.timeScale = 1;

        // The intro animation runs in a coroutine that ignores time scale, so it still plays if
        // time was frozen.
        StartCoroutine(IgnoreTimeScaleAnimation.Play(ani, "beforeStart"));

        // A zero-strength shake with SetUpdate(true) works as a two-second unscaled timer; when it
        // completes, Test runs.
        var tempTween = transform.DOShakePosition(2f, Vector3.zero).SetUpdate(true);
        tempTween.OnComplete(Test);
        // Levels 1, 5 and 10 each mark their tutorial flag on first play and set isTutor, so the
        // tutorial is shown only once.
        if (LevelDataMgr.instance.GetCurentLevelCsvData().ID == 1)
        {
            if (SingletonBehaviour<GamePlayerInfo>.Instance.Tutorial1 == 0)
            {
                SingletonBehaviour<GamePlayerInfo>.Instance.Tutorial1 = 1;
                    isTutor = true;
            }
        }else if (LevelDataMgr.instance.GetCurentLevelCsvData().ID == 5)
        {
            if (SingletonBehaviour<GamePlayerInfo>.Instance.Tutorial2 == 0)
            {
                SingletonBehaviour<GamePlayerInfo>.Instance.Tutorial2 = 1;
                isTutor = true;
            }
        }
        else if (LevelDataMgr.instance.GetCurentLevelCsvData().ID == 10)
        {
            if (SingletonBehaviour<GamePlayerInfo>.Instance.Tutorial3 == 0)
            {
                SingletonBehaviour<GamePlayerInfo>.Instance.Tutorial3 = 1;
                isTutor = true;
            }
        }
    }

    private void TutorialCallBack()
    {
        // Clears isTutor and calls Test again, so the level starts once the tutorial closes.
        isTutor = false;
        Test();
    }

    void Test()
    {
        // Loads the tutorial prefab for the current level, subscribes its close callback, and
        // returns without starting play.
        if (isTutor)
        {
            if (LevelDataMgr.instance.GetCurentLevelCsvData().ID == 1)
            {
                GS2Runner.LoadPrefab("TutorialUI1", (obj) =>
                {
                    GameObject tempUI = Instantiate(obj);
                    tempUI.GetComponent<TutorialUI>().CloseCallBack += TutorialCallBack;
                });
            }else if (LevelDataMgr.instance.GetCurentLevelCsvData().ID == 5)
            {
                GS2Runner.LoadPrefab("TutorialUI2", (obj) =>
                {
                    GameObject tempUI = Instantiate(obj);
                    tempUI.GetComponent<TutorialUI>().CloseCallBack += TutorialCallBack;
                });
            }
            else if (LevelDataMgr.instance.GetCurentLevelCsvData().ID == 10)
            {
                GS2Runner.LoadPrefab("TutorialUI3", (obj) =>
                {
                    GameObject tempUI = Instantiate(obj);
                    tempUI.GetComponent<TutorialUI>().CloseCallBack += TutorialCallBack;
                });
            }
            return;
        }
        ShowPerfectAni();
        LevelResManager.instance.AddPlayerBuff();
        if (GS2GameLauncher.Instance.isTrack)
        {
            ava.GetTarget().actor.GetComponent<TrackRecord>().enabled = true;
            ava.GetTarget().actor.GetComponent<TrackRecord>().ResetList();
        }
        
        // From here on play has started: the clock runs, combo balls are reset, gold reward is
        // zeroed and pause is enabled again.
        timeSwitch = true;
        ComboBall[] comboBalls = FindObjectsOfType<ComboBall>();
        for (int i = 0; i < comboBalls.Length; i++)
        {
            ComboBall tempBall = comboBalls[i];
            tempBall.RenderShow();
            tempBall.transform.GetComponent<SphereCollider>().enabled = true;
        }

        GameGlobal.LevelGoldReward = 0;
        var game3D = GameObject.Find("Game3D");
        if (game3D)
        {
            game3D.transform.GetChild(0).localScale = Vector3.one;
        }
        PauseBtn.interactable = true;
        Time.timeScale = 1;

        if (GS2GameLauncher.Instance.isShowTrack)
        {
            GS2Runner.LoadPrefab("Cube", (obj) => { Instantiate(obj); });
        }

        Vector3 childDis = ProgressRight.position - ProgressLeft.position;
        
        if (GameGlobal.GameMode == CommonGameMode.SPECIFYTIME)
        {
            if (tColor != null)
            {
                tColor.Kill();
            }
            ProgressBar.color = new Color(1,208.0f/255,38.0f/255);
            // The bar color moves from the start color to the end color over `a` seconds;
            // ANTINODIMENSIONAL runs the same two colors in reverse.
            tColor = ProgressBar.DOColor(new Color(1,40.0f/255,55.0f/255), a);
            SSSTag.transform.position = ProgressLeft.position +  childDis * ( sss / a);
            SSSTag.gameObject.SetActive(false);
            SSTag.transform.position = ProgressLeft.position + childDis * ( ss / a);
            STag.transform.position = ProgressLeft.position + childDis * ( s / a);
            ATag.transform.position = ProgressRight.position ;
        }
        else if(GameGlobal.GameMode == CommonGameMode.BOSS)
        {
            if (tColor != null)
            {
                tColor.Kill();
            }
            ProgressBar.color = new Color(1,208.0f/255,38.0f/255);
            tColor = ProgressBar.DOColor(new Color(1,40.0f/255,55.0f/255), a);
            SSSTag.transform.position = ProgressLeft.position +  childDis * ( sss / a);
            SSTag.transform.position = ProgressLeft.position + childDis * ( ss / a);
            STag.transform.position = ProgressLeft.position + childDis * ( s / a);
            ATag.transform.position = ProgressRight.position ;
        }
        else if (GameGlobal.GameMode == CommonGameMode.ANTINODIMENSIONAL)
        {
            if (tColor != null)
            {
                tColor.Kill();
            }
            ProgressBar.color = new Color(1,40.0f/255,55.0f/255);
            tColor = ProgressBar.DOColor(new Color(1,208.0f/255,38.0f/255), a);
            SSSTag.gameObject.SetActive(true);
            SSTag.transform.position = ProgressLeft.position + childDis * ( ss / sss);
            STag.transform.position = ProgressLeft.position + childDis * ( s / sss);
            ATag.transform.position = ProgressLeft.position + childDis * ( a / sss);
            SSSTag.transform.position = ProgressRight.position ;
            EliminateNumText.gameObject.SetActive(false);
        }
        
        // Resets the eliminate counter and BoomNum before the level's subassemblies are activated.
        InitEliminateNum();
        GameGlobal.BoomNum = 0;
        LevelResManager.instance.ActivateSubassembly();
    }

    public void OnFullHpAd()
    {
        // Calls the result handler directly with Finished, so pressing the button refills the
        // player's HP.
        HandleShowResult(ShowResult.Finished);
    }

    void AdBack(string result, string msg)
    {
        if (result == "Complete")
        {
            GS2.Unit player = new GS2.Unit();
            foreach (var t in SingletonBehaviour<FieldManager>.Instance.units)
            {
                if (t.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
                {
                    player = t;
                    break;
                }
            }

            ava = player.GetAffect<AttrVHAffect>();
            ava.cur = ava.max;
            Hhu.Init((int) ava.max);
        }
    }

    //广告后回调
    private void HandleShowResult(ShowResult result)
    {
        // Only Finished refills the affect to max and re-initializes the heart display; every
        // other result does nothing.
        switch (result)
        {
            case ShowResult.Finished:
                GS2.Unit player = new GS2.Unit();
                foreach (var t in SingletonBehaviour<FieldManager>.Instance.units)
                {
                    if (t.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
                    {
                        player = t;
                        break;
                    }
                }

                ava = player.GetAffect<AttrVHAffect>();
                ava.cur = ava.max;
                Hhu.Init((int) ava.max);
                break;
            default:
                break;
        }
    }

    public void PlayPerfectShow()
    {
        // The level's gold string is indexed by CurrentLevelID, parsed to BigInteger and added to
        // the reward, while the text shows the raw string.
        BigInteger perfectGold = BigIntegerUnitCsv.instance.Str2Big(LevelDataManagerCsv.instance
            .GetLevelDataList()[GameGlobal.CurrentLevelID].GoldVaue);
        GoldBuff.text = "+" + LevelDataManagerCsv.instance
            .GetLevelDataList()[GameGlobal.CurrentLevelID].GoldVaue;
        GameGlobal.LevelGoldReward += perfectGold;
        ComboNum.gameObject.SetActive(false);
        ComboNum_Glow.gameObject.SetActive(false);
        perfectAni.Play("perfect_show");
        ShowEffectObj.gameObject.SetActive(true);
    }

    public void PlayPerfectAdd()
    {
        // The rate is scaled by 1000 to an int, so the BigInteger arithmetic works on whole
        // numbers: rate 1.25 and gold 400 give 400*1250/1000=500, and fractions below 0.001 are
        // dropped.
        int tempRate = (int) (ModelManager.Instance.getModel<rateModel>("rate", GameGlobal.CurrentLevelID).rate * 1000);
        var bigV = (BigIntegerUnitCsv.instance.Str2Big(LevelDataManagerCsv.instance
            .GetLevelDataList()[GameGlobal.CurrentLevelID].GoldVaue) * (BigInteger) tempRate) / (BigInteger) 1000;
        GoldBuff.text = "+" + BigIntegerUnitCsv.instance.Big2Str(bigV);
        GameGlobal.LevelGoldReward += bigV;
        ComboNum.text = (GameGlobal.PlayerPerfectNum + 1).ToString();
        // Both combo texts are shown only when PlayerPerfectNum is 0.
        ComboNum.gameObject.SetActive(GameGlobal.PlayerPerfectNum == 0);
        ComboNum_Glow.text = GameGlobal.PlayerPerfectNum.ToString();
        ComboNum_Glow.gameObject.SetActive(GameGlobal.PlayerPerfectNum == 0);
        perfectAni.Play("perfect_add");
        AddEffectObj.gameObject.SetActive(true);
        vp_Timer.CancelAll("Disappear");
    }

    public void PlayPerfecDisappear()
    {
        // The disappear animation is skipped while perfect_add is playing so it isn't cut off;
        // PlayForceDisappear does not check this.
        if (perfectAni.IsPlaying("perfect_add"))
        {
            return;
        }

        perfectAni.Play("perfect_disappear");
    }

    public void PlayForceDisappear()
    {
        perfectAni.Play("perfect_disappear");
    }

    public void HidePerfectAni()

    {
        PerfectTransRoot.gameObject.SetActive(false);
    }

    public void ShowPerfectAni()
    {
        PerfectTransRoot.gameObject.SetActive(true);
    }

    public void DecHeartHp(int curHp)
    {
        // The parameter shadows the curHp field; only the heart display is changed.
        Hhu.DecHp(curHp);
    }

    public UnityEngine.Transform PerfectTransRoot;
    public UnityEngine.Transform PerfectProgressTrans;
    public UnityEngine.UI.Image PerfectProgressBarImg;
    /// <summary>
    /// PerfectDuration and leftTime define the combo window: leftTime counts down in LateUpdate,
    /// and the window is open while it is above 0.
    /// </summary>
    public float PerfectDuration;
    public float leftTime;
    public UnityEngine.UI.Text ComboNum;
    public UnityEngine.UI.Text ComboNum_Glow;
    public UnityEngine.GameObject ShowEffectObj;
    public UnityEngine.GameObject AddEffectObj;
    public UnityEngine.UI.Text GoldBuff;

    public UnityEngine.UI.Text EliminateNumText;
    public bool isPass = false;
    Color eliminateColor; // the counter's color before the pass turned it green

    void LateUpdate()
    {
        if (ava)
        {
            // The affect is the source of truth for HP; DecHp and SetData values last only until
            // this frame.
            curHp = (int) ava.cur;
        }


        // Integer division sets the threshold: totalHp 5 gives 2, so the ad button appears at 2 HP
        // or less, and ADShow is called on every such frame.
        if (curHp <= totalHp / 2)
        {
            FullHpAdBtn.gameObject.SetActive(true);
            SingletonBehaviour<RecordDataMgr>.Instance.ADShow(UnityADType.FullHp);
        }
        else
        {
            FullHpAdBtn.gameObject.SetActive(false);
        }

        {
            float rate = (float) curHp / totalHp;
            HpImg.fillAmount = rate;
            HpText.text = curHp + "/" + totalHp;
        }

        // Counts the window down and fills the bar as a fraction of PerfectDuration; the progress
        // object shows only while time remains.
        if (leftTime >= 0)
        {
            leftTime -= Time.deltaTime;
            float rate = leftTime / PerfectDuration;
            PerfectProgressBarImg.fillAmount = rate;
        }

        if (leftTime > 0)
        {
            PerfectProgressTrans.gameObject.SetActive(true);
        }
        else
        {
            PerfectProgressTrans.gameObject.SetActive(false);
        }
    }

    public bool CheckIsCombo()
    {
        return leftTime > 0;
    }

    public void StartProgressByTime(float time)
    {
        // Restarts the combo window: with time 3, the bar starts full and empties over three
        // seconds.
        PerfectDuration = time;
        leftTime = time;
    }

    private void InitEliminateNum()
    {
        // The pre-pass color is restored only after a pass, so the green never carries into the
        // next run.
        if (isPass)
            EliminateNumText.color = eliminateColor;
        isPass = false;
        EliminateNumText.text = "消灭病毒数:  "  + 0 + "/"  +
            LevelDataMgr.instance.GetCurentLevelCsvData().NeedNum;
    }

    public void RefreshEliminateNum()
    {
        int needNum = LevelDataMgr.instance.GetCurentLevelCsvData().NeedNum;
        
        // Equality means the animation and green color trigger once, at the moment the count
        // reaches NeedNum, and not on later increments.
        if (GameGlobal.BoomNum == needNum)
        {
                GameObject go  = EliminateNumText.transform.GetComponent<Animation>().gameObject;
                go.GetComponent<Animation>().Play("Condition");
                eliminateColor = EliminateNumText.color;
                EliminateNumText.color = Color.green;
                isPass = true;
        }
        EliminateNumText.text = "消灭病毒数:  "  + GameGlobal.BoomNum + "/"  +
            LevelDataMgr.instance.GetCurentLevelCsvData().NeedNum;
        
        
    }

    public UnityEngine.GameObject LeftObj;
    public UnityEngine.GameObject RightObj;
    public UnityEngine.Transform EffectTrans;

    public void SetEffectTransPos(float f)
    {
        // Places the effect by linear interpolation from LeftObj to RightObj: f=0 is the left end
        // and f=1 the right end.
        Vector3 LRDix = RightObj.transform.position - LeftObj.transform.position;
        EffectTrans.position = LeftObj.transform.position + LRDix * f;
        EffectTrans.gameObject.SetActive(true);
    }

    public void UpdateEffect()
    {
        // Passing 1-fill moves the effect rightward as the combo bar drains: fill 0.25 puts it
        // 0.75 of the way along.
        SetEffectTransPos(1- PerfectProgressBarImg.fillAmount);
    }

    public UnityEngine.UI.Image BossHpImg;

    public UnityEngine.UI.Text BossName;
    public UnityEngine.Transform BossHpTrans;
    /// <summary>
    /// These defaults are overwritten in Start and ReSetData from the level's BossHp.
    /// </summary>
    float BossHp = 5;
    float BossMaxHP = 5;

    public void DecBossHp()
    {
        // Each hit removes 1: with a maximum of 5, two hits leave 3/5, so a fill of 0.6.
        BossHp -= 1;
        BossHpImg.fillAmount = BossHp / BossMaxHP;
        if (BossHp <= 0)
        {
            
            // At zero HP the clock and pause button stop, the boss found by name plays its death
            // animation and loses its collider, and the explosion is scheduled 0.6 s later.
            timeSwitch = false;
            PauseBtn.interactable = false ;
            var tempBoss = GameObject.Find("boss_001").transform;
            tempBoss.GetComponent<Animation>().Play("boss_die");
            vp_Timer.In(0.6f, PlayBomb);
            tempBoss.GetComponent<MeshCollider>().enabled = false;
            bossV3 = tempBoss.position;
        }
    }

    Vector3 bossV3;

    void PlayBomb()
    {
        // Spawns the explosion at the stored boss position, removes it after one second, and
        // schedules the success screen one second later.
        GS2Runner.LoadPrefab("Bossbomb", (ooo) =>
        {
            GameObject bzb = Instantiate(ooo);
            bzb.transform.position = bossV3 ;
            Destroy(bzb, 1);
        });
        vp_Timer.In(1, LoadSuccessUI);
    }

    void LoadSuccessUI()
    {
        // The success screen is loaded only if none exists yet.
        if (GameObject.Find("UISuccess(Clone)")==null)
        {
            GS2Runner.LoadPrefab("UISuccess", (obj) =>
            {
                // The next level unlocks only when this is the highest unlocked level and that
                // level is below 50, so the value never exceeds 50.
                if (LevelDataMgr.instance.GetCurentLevelCsvData().ID ==
                    SingletonBehaviour<GamePlayerInfo>.Instance.PlayerMaxCanPlayLevel &&
                    SingletonBehaviour<GamePlayerInfo>.Instance.PlayerMaxCanPlayLevel < 50)
                {
                    SingletonBehaviour<GamePlayerInfo>.Instance.PlayerMaxCanPlayLevel += 1;
                    GameGlobal.isOpenNewLevel = true;
                }
                Instantiate(obj);
            });
        }
    }

    public RandomPlace GetCurrentRandomPlace()
    {
        return LevelResManager.instance.GetRandomPlace();
    }

    public UnityEngine.UI.Image ArrowImg;

    public void SetArrowRotate(float angular, Vector3 v3, float distance)
    {
        // Only the z rotation changes, so the arrow points at `angular` degrees.
        ArrowImg.transform.localEulerAngles = new Vector3(ArrowImg.transform.localEulerAngles.x, ArrowImg.transform.localEulerAngles.y, angular);
        // The arrow is placed 400 units along its own rotated right axis from a fixed point, so it
        // circles that point as it turns; it is hidden within distance 3.
        ArrowImg.transform.position = new Vector3(540, 1124, 0) + ArrowImg.transform.right * 400;
        if (distance <= 3)
        {
            ArrowImg.gameObject.SetActive(false);
        }
        else
        {
            ArrowImg.gameObject.SetActive(true);
        }
    }

}
