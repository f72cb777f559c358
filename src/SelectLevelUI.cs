/*
 * Drives the level-select screen. On Start it wires every button and toggle, builds one name item
 * and one circle marker per level of the current chapter, and loads the four stored boost counts.
 * It then points the page view and list frame at either the highest playable level or the current
 * level. Boost counts are kept as a JSON array of four ints in GamePlayerInfo.PreItemDataNumList,
 * indexed by boost ID minus one. The toggles set UsingPreItemID, the add buttons open a purchase
 * panel paid for with diamonds or a rewarded ad, and StartGame spends one unit of the chosen
 * boost. Changing level disables Start, swaps the scene on timers and enables Start again
 * afterwards.
 */
using DG.Tweening;
using GS2Module;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

public class SelectLevelUI : MonoBehaviour
{
    public Button StartBtn;
    public Button MoreBtn;

    public Text LevelNameText;
    public Transform ChapterTrans;
    public Transform LevelScrollUIRoot;

    public Text ItemMoveNumText;
    public Text ItemWidthNumText;
    public Text ItemLengthNumText;
    public Text ItemHpCDNumText;

    public Toggle ItemMoveTog;
    public Toggle ItemWidthTog;
    public Toggle ItemLengthTog;
    public Toggle ItemHpCDTog;

    public Button ItemMoveAddBtn;
    public Button ItemWidthAddBtn;
    public Button ItemLengthAddBtn;
    public Button ItemHpCDAddBtn;

    public Button RechargeBtn;
    public ListFrame LF;

    public Text glodText;
    public Text diamondText;

    Animation ani;
    public Animation blackAni;

    public GameObject PrePropObj;
    public Button PrePropBtn;
    public Image PrePropImg;
    public Text PrePropInfoText;

    public Button ProPropBlackBgBtn;

    public PageView pageView;

    public Transform PrePropLockTrans;

    /// <summary>
    /// Returns the object stored in Awake. It is null until some SelectLevelUI has woken, and the
    /// most recent one to wake replaces any earlier one.
    /// </summary>
    public static SelectLevelUI Instance
    {
        get
        {
            return GetInstance();
        }
    }

    static SelectLevelUI instance;

    private static SelectLevelUI GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The second child of this transform must carry an Animation, because PlayAni plays
        // "levelChange" on it.
        ani = transform.GetChild(1).GetComponent<Animation>();

        glodText.text = GamePlayerInfo.Instance.Gold;
        diamondText.text = GamePlayerInfo.Instance.Diamond;

        StartBtn.onClick.AddListener(OnStart);
        MoreBtn.onClick.AddListener(OnMore);

        ItemMoveTog.onValueChanged.AddListener(OnMoveTog);
        ItemWidthTog.onValueChanged.AddListener(OnWidthTog);
        ItemLengthTog.onValueChanged.AddListener(OnLengthTog);
        ItemHpCDTog.onValueChanged.AddListener(OnHpCDTog);

        ItemMoveAddBtn.onClick.AddListener(OnMoveBtn);
        ItemWidthAddBtn.onClick.AddListener(OnWidthBtn);
        ItemLengthAddBtn.onClick.AddListener(OnLengthBtn);
        ItemHpCDAddBtn.onClick.AddListener(OnHpCDBtn);

        RechargeBtn.onClick.AddListener(OnRecharge);

        PrePropBtn.onClick.AddListener(OnPreProp);
        ProPropBlackBgBtn.onClick.AddListener(OnPrePropBg);

        // 更新 LevelDataMgr的数据
        string levelDataName = LevelDataMgr.instance.GetCurentLevelCsvData().LevelDataName;
        // This must run before InitLevelNameUI and InitCircleItem, since both read the current
        // chapter list from LevelDataMgr.
        LevelDataMgr.instance.SetCurrentLevelDataByLevelName(levelDataName);

        InitLevelNameUI();
        // This creates the stored count array when it is missing, so that RefreshItem can index
        // four slots.
        InitPreItemNumData();

        InitBuyUI();

        InitCircleItem();

        // 寻找最后通过的关卡 的下一个关卡 进入
        if (GameGlobal.isOpenNewLevel)
        {
            // The level list is indexed directly with a level ID, and that entry's OrderId is what
            // the page view receives. Both a newly opened level and a current level ID of 0 fall
            // back to PlayerMaxCanPlayLevel.
            pageView.InitLevelByMaxLevelId(LevelDataManagerCsv.instance.GetLevelDataList()[GamePlayerInfo.Instance.PlayerMaxCanPlayLevel].OrderId);
        }
        else
        {
            if (GameGlobal.CurrentLevelID == 0)
            {
                pageView.InitLevelByMaxLevelId(LevelDataManagerCsv.instance.GetLevelDataList()[GamePlayerInfo.Instance.PlayerMaxCanPlayLevel].OrderId);
            }
            else
            {
                pageView.InitLevelByMaxLevelId(LevelDataManagerCsv.instance.GetLevelDataList()[GameGlobal.CurrentLevelID].OrderId);
            }
        }
        if (GameGlobal.CurrentLevelID == 0)
        {
            LF.GetListFarme(GamePlayerInfo.Instance.PlayerMaxCanPlayLevel);
        }
        else
        {
            LF.GetListFarme(GameGlobal.CurrentLevelID);
        }

        // This second call asks for the same level as the one above, with the same fallback for an
        // ID of 0.
        LF.GetListFarme(GameGlobal.CurrentLevelID == 0 ? GamePlayerInfo.Instance.PlayerMaxCanPlayLevel : GameGlobal.CurrentLevelID);

        // Clears any boost chosen on an earlier visit. A toggle turning on, or the ad reward, sets
        // it again.
        GamePlayerInfo.Instance.UsingPreItemID = 0;
    }

    public void UpdateGoldAndDiamond()
    {
        glodText.text = GamePlayerInfo.Instance.Gold;
        diamondText.text = GamePlayerInfo.Instance.Diamond;
    }

    /// <summary>
    /// 初始化关卡名字UI
    /// </summary>
    public List<GameObject> LevelNameObjList = new List<GameObject>();
    /// <summary>
    /// 圆
    /// </summary>
    List<GameObject> CircleObjList = new List<GameObject>();

    /// <summary>
    /// Instantiates one LevelUIItem per level in the current chapter and labels it
    /// ChapterName-OrderId, so OrderId 3 in a chapter named A gives "A-3". Each item is kept in
    /// LevelNameObjList so ClearUIObjList can destroy it.
    /// </summary>
    void InitLevelNameUI()
    {
        foreach (LevelDataCsv data in
            LevelDataMgr.instance.GetCurrentChapterDataList())
        {
            GameObject item = GameObject.Instantiate(GS2Runner.LoadRes<GameObject>("AssetLib/LevelUIItem/LevelUIItem.prefab"));
            item.transform.SetParent(LevelScrollUIRoot);

            string name = data.ChapterName + "-" + data.OrderId;
            item.GetComponent<LevelUIItem>().SetData(name);

            LevelNameObjList.Add(item);
        }
    }
    void OnPrePropBg()
    {
        PrePropObj.SetActive(false);
    }
    void OnPreProp()
    {
        PrePropObj.SetActive(true);
    }
    private void OnRecharge()
    {
        // The recharge panel opens only when the system language is one of the three Chinese
        // values. In any other language the button does nothing.
        string systemLanguage = Application.systemLanguage.ToString();
        if (systemLanguage.CompareTo("ChineseSimplified") == 0
             || systemLanguage.CompareTo("ChineseTraditional") == 0
             || systemLanguage.CompareTo("Chinese") == 0)    // Chinese
        {
            GS2Runner.LoadPrefab("RechargeUI", obj =>
            {
                GameObject.Instantiate(obj);
            });
        }
    }

    /// <summary>
    /// All four toggle handlers work alike: they hide the pre-prop popup and, when turned on, set
    /// boost ID 1 move, 2 width, 3 length or 4 HP interval and refresh the icon. Turning a toggle
    /// off leaves UsingPreItemID as it was.
    /// </summary>
    private void OnHpCDTog(bool arg0)
    {
        PrePropObj.SetActive(false);
        if (arg0)
        {
            GamePlayerInfo.Instance.UsingPreItemID = 4;
            SetPrePropImg();
        }

    }

    private void OnLengthTog(bool arg0)
    {
        PrePropObj.SetActive(false);
        if (arg0)
        {
            GamePlayerInfo.Instance.UsingPreItemID = 3;
            SetPrePropImg();
        }
    }

    private void OnWidthTog(bool arg0)
    {
        PrePropObj.SetActive(false);
        if (arg0)
        {
            GamePlayerInfo.Instance.UsingPreItemID = 2;
            SetPrePropImg();
        }
    }

    private void OnMoveTog(bool arg0)
    {
        PrePropObj.SetActive(false);
        if (arg0)
        {
            GamePlayerInfo.Instance.UsingPreItemID = 1;
            SetPrePropImg();
        }
    }

    private void OnMoveBtn()
    {
        OnClickAddBtnById(1);
    }

    private void OnWidthBtn()
    {
        OnClickAddBtnById(2);
    }

    private void OnLengthBtn()
    {
        OnClickAddBtnById(3);
    }

    private void OnHpCDBtn()
    {
        OnClickAddBtnById(4);
    }
    // 当前购买道具ID
    int currentBuyItemID = 0;
    void OnClickAddBtnById(int id)
    {
        // OnDiamond and ADRewardCallBack use currentBuyItemID - 1 as the slot in the count array,
        // so it must stay between 1 and 4.
        currentBuyItemID = id;
        PrePropObj.SetActive(false);
        BuyUITrans.gameObject.SetActive(true);
        SetBuyUIInfo();
        RecordDataMgr.Instance.ADShow(UnityADType.PreProp);
    }
    void RefreshItem()
    {
        //判断是否解锁，解锁后才可以看到预制道具，解锁条件设置通关前6关
        if (GamePlayerInfo.Instance.PlayerMaxCanPlayLevel >= 6)
        {
            PrePropLockTrans.gameObject.SetActive(false);
        }
        else
        {
            PrePropLockTrans.gameObject.SetActive(true);
        }
        // The array is deserialized again on each refresh and must hold at least four entries, or
        // numList[i] throws.
        List<int> numList = JsonConvert.DeserializeObject<List<int>>(GamePlayerInfo.Instance.PreItemDataNumList);
        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    ItemMoveNumText.text = numList[i].ToString();
                    break;
                case 1:
                    ItemWidthNumText.text = numList[i].ToString();
                    break;
                case 2:
                    ItemLengthNumText.text = numList[i].ToString();
                    break;
                case 3:
                    ItemHpCDNumText.text = numList[i].ToString();
                    break;
                default:
                    break;
            }
        }
        // Each add button's parent shows only when that boost's count text is exactly "0", so
        // buying is offered only for boosts the player has none of.
        ItemMoveAddBtn.transform.parent.gameObject.SetActive(ItemMoveNumText.text == 0.ToString());
        ItemWidthAddBtn.transform.parent.gameObject.SetActive(ItemWidthNumText.text == 0.ToString());
        ItemLengthAddBtn.transform.parent.gameObject.SetActive(ItemLengthNumText.text == 0.ToString());
        ItemHpCDAddBtn.transform.parent.gameObject.SetActive(ItemHpCDNumText.text == 0.ToString());
    }
    /// <summary>
    /// 第一次启动游戏时初始化道具数量，有保存后直接读档
    /// </summary>
    void InitPreItemNumData()
    {
        // Counts reset to four zeros when the stored string is empty or the PlayerPrefs key is
        // absent. Otherwise the saved array is kept and only displayed.
        if (GamePlayerInfo.Instance.PreItemDataNumList == "" || !PlayerPrefs.HasKey("Player.PreItemDataList"))
        {
            ItemMoveNumText.text =
            ItemWidthNumText.text =
            ItemLengthNumText.text =
            ItemHpCDNumText.text = 0 + "";

            List<int> numList = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                numList.Add(0);
            }
            string numListJson = JsonConvert.SerializeObject(numList);
            GamePlayerInfo.Instance.PreItemDataNumList = numListJson;
        }
        RefreshItem();
    }

    /// <summary>
    /// Adds num (default -1) to one slot and clamps the result at zero. For example, [0,2,0,0] with
    /// index 0 and -1 stays [0,2,0,0], and with index 1 and +3 becomes [0,5,0,0]. An empty stored
    /// string leaves everything unchanged. The texts are not updated here, so callers run
    /// RefreshItem.
    /// </summary>
    void ModifyPreItemNumData(int index, int num = -1)
    {
        if (GamePlayerInfo.Instance.PreItemDataNumList != "")
        {
            List<int> numList = JsonConvert.DeserializeObject<List<int>>(GamePlayerInfo.Instance.PreItemDataNumList);
            numList[index] += num;
            if (numList[index] < 0)
            {
                numList[index] = 0;
            }
            GamePlayerInfo.Instance.PreItemDataNumList = JsonConvert.SerializeObject(numList);
        }
    }
    private void OnMore()
    {
        ChapterTrans.gameObject.SetActive(true);
    }

    private void OnStart()
    {
        // The two shrink animations get 0.5 s to play before StartGame runs.
        MainUI.Instance.PlayShrinkAni();
        MainFrameUI.Instance.PlayShrinkAni();
        vp_Timer.In(0.5f, () =>
        {
            StartGame();
        });
    }

    private void StartGame()
    {
        //当手动选关后设置为false，继续游戏关卡
        GameGlobal.isOpenNewLevel = false;

        //重置角度
        GamePlayerInfo.Instance.PlayerAngleSpeed = 0;

        // If several toggles are on, only the first in the order move, width, length, HP interval
        // is used and spent. Spending at a count of 0 stays at 0 because of the clamp.
        if (ItemMoveTog.isOn)
        {
            //在这里保存道具信息：保证点击开始游戏时扣除
            GamePlayerInfo.Instance.UsingPreItemID = 1;
            ModifyPreItemNumData(0, -1);
        }
        else if (ItemWidthTog.isOn)
        {
            GamePlayerInfo.Instance.UsingPreItemID = 2;
            ModifyPreItemNumData(1, -1);
        }
        else if (ItemLengthTog.isOn)
        {
            GamePlayerInfo.Instance.UsingPreItemID = 3;
            ModifyPreItemNumData(2, -1);
        }
        else if (ItemHpCDTog.isOn)
        {
            GamePlayerInfo.Instance.UsingPreItemID = 4;
            ModifyPreItemNumData(3, -1);
        }
        else
        {
            GamePlayerInfo.Instance.UsingPreItemID = 0;
        }

        RecordDataMgr.Instance.LevelEnter();

        // GameMode is copied from the current level before the gaming UI is created.
        GameGlobal.GameMode = LevelDataMgr.instance.GetCurentLevelCsvData().Mode;
        // UIGaming is loaded only when no object named with the Clone suffix exists, so entering
        // again does not stack a second copy.
        if (!(bool)(GameObject.Find("UIGaming(Clone)")))
        {
            GS2Runner.LoadPrefab("UIGaming", obj =>
            {
                GameObject.Instantiate(obj);
            });
        }

        if ((bool)(MainUI.Instance))
        {
            MainUI.Instance.DestroyObj();
        }

        string bgMusicName = LevelDataMgr.instance.GetCurentLevelCsvData().BgMusicName;
        int chapter = LevelDataMgr.instance.GetCurentLevelCsvData().Chapter;
        // The music changes on the first entry, when CurrentChapter is 0, or when the chapter
        // differs. Staying in the same chapter keeps the current track playing.
        if (GameGlobal.CurrentChapter == 0)
        {
            GameObject.Find("Client").GetComponent<SoundBgMusicHelp>().ChangeBgMusic(bgMusicName);
            GameGlobal.CurrentChapter = chapter;
        }
        else if (GameGlobal.CurrentChapter != chapter)
        {
            GameGlobal.CurrentChapter = chapter;
            GameObject.Find("Client").GetComponent<SoundBgMusicHelp>().ChangeBgMusic(bgMusicName);
        }
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    public void ChangeLevelStateByIndex(int index)
    {
        // The timer timing is as follows: the scene is destroyed at 0.25 s and the map loads at
        // 0.75 s. Start stays disabled until ActiveStartBtn runs 1 s after the load, about 1.75 s
        // after the change.
        vp_Timer.CancelAll("TestDestroy");
        vp_Timer.CancelAll("TestLoad");
        vp_Timer.CancelAll("TTT");
        StartBtn.interactable = false;

        ShowFrameByIndex(index);

        LevelNameText.text = LevelDataMgr.instance.GetCurentLevelCsvData().ChapterName + "-" + LevelDataMgr.instance.GetCurentLevelCsvData().OrderId;

        PlayAni();

        vp_Timer.In(0.25f, TestDestroy);
        vp_Timer.In(0.75f, TestLoad);

        LF.GetListFarme(GameGlobal.CurrentLevelID);
    }

    void TestLoad()
    {
        LevelResManager.instance.LoadLevelMap();

        vp_Timer.In(1f, ActiveStartBtn);
    }

    void TestDestroy()
    {
        LevelResManager.instance.DestroyScene();
    }

    private void OnDisable()
    {
        vp_Timer.CancelAll("TestDestroy");
        vp_Timer.CancelAll("TestLoad");
        vp_Timer.CancelAll("TTT");
    }
    /// <summary>
    /// Picks the icon and label for UsingPreItemID. The sprite covers the whole texture with a
    /// centred pivot at 100 pixels per unit.
    /// </summary>
    void SetPrePropImg()
    {
        string itemName = "";
        switch (GamePlayerInfo.Instance.UsingPreItemID)
        {
            case 1:
                itemName = "icon-fast";
                PrePropInfoText.text = "速度提升";
                break;
            case 2:
                itemName = "icon-bold";
                PrePropInfoText.text = "宽度减少";
                break;
            case 3:
                itemName = "icon-short";
                PrePropInfoText.text = "长度降低";
                break;
            case 4:
                itemName = "icon-interval";
                PrePropInfoText.text = "回血间隔";
                break;
        }
        Texture2D t2d = GS2Runner.LoadRes<Texture2D>("AssetLib/Art/Texture/" + itemName + ".png");
        Sprite sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f), 100);
        PrePropImg.sprite = sprite;
    }
    /// <summary>
    /// Same icon choice as SetPrePropImg, but keyed on currentBuyItemID. It sets the title, and the
    /// one sprite is shared by all three purchase images.
    /// </summary>
    void SetBuyUIInfo()
    {
        string itemName = "";
        switch (currentBuyItemID)
        {
            case 1:
                itemName = "icon-fast";
                BuyTitle.text = "购买增加移速道具";
                break;
            case 2:
                itemName = "icon-bold";
                BuyTitle.text = "购买减少粗细道具";
                break;
            case 3:
                itemName = "icon-short";
                BuyTitle.text = "购买减少长度道具";
                break;
            case 4:
                itemName = "icon-interval";
                BuyTitle.text = "购买回血间隔道具";
                break;
            default:
                break;
        }
        Texture2D t2d = GS2Runner.LoadRes<Texture2D>("AssetLib/Art/Texture/" + itemName + ".png");
        Sprite sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f), 100);
        ItemIgm.sprite = sprite;
        ItemImg1.sprite = ItemImg2.sprite = sprite;
    }
    //初始化购买道具界面
    public Button DiamondBtn;
    public Button ADBtn;
    public Button CloseBtn;
    public Text BuyTitle;
    public Image ItemIgm;
    public Image ItemImg1;
    public Image ItemImg2;
    public Transform BuyUITrans;
    /// <summary>
    /// Only wires the panel's buttons. The panel itself is shown by OnClickAddBtnById.
    /// </summary>
    void InitBuyUI()
    {
        DiamondBtn.onClick.AddListener(OnDiamond);
        ADBtn.onClick.AddListener(OnAD);
        CloseBtn.onClick.AddListener(OnClose);
    }

    private void OnClose()
    {
        BuyUITrans.gameObject.SetActive(false);
    }
    private void OnDiamond()
    {
        // Diamond is kept as a string and converted through BigIntegerUnitCsv. A purchase costs 10
        // and grants 3 units, so 25 diamonds and a count of 0 become 15 and 3. Below 10, only a
        // hint is shown and nothing changes.
        BigInteger diamond = BigIntegerUnitCsv.instance.Str2Big(GamePlayerInfo.Instance.Diamond);
        if (diamond >= 10)
        {
            diamond -= 10;
            GamePlayerInfo.Instance.Diamond = BigIntegerUnitCsv.instance.Big2Str(diamond);
            ModifyPreItemNumData(currentBuyItemID - 1, 3);
            BuyUITrans.gameObject.SetActive(false);
            RefreshItem();
            UpdateGoldAndDiamond();
        }
        else
        {
            MainFrameUI.Instance.ShowHind("钻石不足，无法购买", "#FFFFFF");
        }
    }
    /// <summary>
    /// The ad reward gives 1 boost and selects it straight away as the active boost, on its toggle
    /// too, which StartGame reads.
    /// </summary>
    void ADRewardCallBack()
    {
        // Grants a single unit. Setting all four toggles means only the purchased boost stays on.
        ModifyPreItemNumData(currentBuyItemID - 1, 1);
        BuyUITrans.gameObject.SetActive(false);
        ItemMoveTog.isOn = currentBuyItemID == 1;
        ItemWidthTog.isOn = currentBuyItemID == 2;
        ItemLengthTog.isOn = currentBuyItemID == 3;
        ItemHpCDTog.isOn = currentBuyItemID == 4;

        GamePlayerInfo.Instance.UsingPreItemID = currentBuyItemID;
        SetPrePropImg();

        RefreshItem();
    }
    private void OnAD()
    {
        RecordDataMgr.Instance.ADClick(UnityADType.PreProp);
        // HandleShowResult grants the reward only for a finished ad. A skipped or failed ad
        // changes nothing.
        UnityADSMgr.Instance.ShowRewardedAd(HandleShowResult);
    }

    #region 平台无关广告回调
    /// <summary>
    /// Grants the reward only when the result string is "Complete". Other results are ignored.
    /// </summary>
    void AdBack(string result, string msg)
    {
        if (result == "Complete")
        {
            ADRewardCallBack();
        }
    }
    #endregion
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Reward the user for watching the ad to completion.
                ADRewardCallBack();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
    void ShowFrameByIndex(int index)
    {
        // Turns on the sixth child (index 5) of the circle at index and turns it off on every
        // other circle. An index outside the list turns all of them off.
        for (int i = 0; i < CircleObjList.Count; i++)
        {
            if (index == i)
            {
                CircleObjList[i].transform.GetChild(5).gameObject.SetActive(true);
            }
            else
            {
                CircleObjList[i].transform.GetChild(5).gameObject.SetActive(false);
            }
        }
    }
    public GameObject CircleItemObj;
    public Transform CircleRoot;
    /// <summary>
    /// Clones the template once per chapter level. Reachable levels (ID up to
    /// PlayerMaxCanPlayLevel) show child 0, 1 or 2 for SSS, SS or S, checked in that order, and
    /// child 3 otherwise. Levels beyond the limit show child 4.
    /// </summary>
    void InitCircleItem()
    {
        int maxLevelNum = LevelDataMgr.instance.GetCurrentChapterDataList().Count;
        int currentMaxPlayableLevelId = GamePlayerInfo.Instance.PlayerMaxCanPlayLevel;
        for (int i = 0; i < maxLevelNum; i++)
        {
            GameObject ob = GameObject.Instantiate(CircleItemObj);
            ob.gameObject.SetActive(true);
            ob.transform.SetParent(CircleRoot);
            //根据当前关卡来判断UI状态
            int thisLevelId = LevelDataMgr.instance.GetCurrentChapterDataList()[i].ID;
            if (thisLevelId <= currentMaxPlayableLevelId)
            {
                if (GamePlayerInfo.Instance.IsContainSSSLevel(thisLevelId))
                {
                    ob.transform.GetChild(0).gameObject.SetActive(true);
                }
                else if (GamePlayerInfo.Instance.IsContainSSLevel(thisLevelId))
                {
                    ob.transform.GetChild(1).gameObject.SetActive(true);
                }
                else if (GamePlayerInfo.Instance.IsContainSLevel(thisLevelId))
                {
                    ob.transform.GetChild(2).gameObject.SetActive(true);
                }
                else
                {
                    ob.transform.GetChild(3).gameObject.SetActive(true);
                }
            }
            else
            {
                ob.transform.GetChild(4).gameObject.SetActive(true);
            }

            CircleObjList.Add(ob);
        }
        // The template is hidden only after cloning, because each clone was activated on its own.
        CircleItemObj.gameObject.SetActive(false);
        ShowFrameByIndex(0);
    }
    /// <summary>
    /// 将本章节，关卡等数据清理
    /// </summary>
    public void ClearUIObjList()
    {
        foreach (GameObject item in CircleObjList)
        {
            GameObject.Destroy(item.gameObject);
        }
        foreach (GameObject item in LevelNameObjList)
        {
            GameObject.Destroy(item.gameObject);
        }
        CircleObjList.Clear();
        LevelNameObjList.Clear();
    }
    public void ActiveStartBtn()
    {
        StartBtn.interactable = true;
    }
    /// <summary>
    /// Plays the level-change clips on this screen's animation and on the black overlay together.
    /// </summary>
    public void PlayAni()
    {
        ani.Play("levelChange");
        blackAni.Play("levelChangeB");
    }
}
