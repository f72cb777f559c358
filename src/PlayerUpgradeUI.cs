/*
 * Lets the player spend gold to raise five upgrade tracks (ids 1 to 5) whose levels live on
 * GamePlayerInfo. Start sorts the "Upgrade" table rows by type into five lists, where a 1-based
 * level L reads its current row at index L-1 and its next row at index L. A toggle sets
 * currentSelectID, and RefreshInfoPanel fills the detail panel and stores the next row's cost in
 * price. OnUpgrade compares that price with Gold (both big-integer strings), raises the level,
 * redraws every text and deducts the gold. Disabling the panel clears the selection and calls
 * AddPlayerBuff.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tables;

public class PlayerUpgradeUI : MonoBehaviour
{
    /// <summary>
    /// Each list holds the rows of one type in table enumeration order. A list's Count is that
    /// track's maximum level, so row order must follow level order. list1 to list5 match
    /// currentSelectID 1 to 5 and PartDetail ids 1 to 5.
    /// </summary>
    private List<UpgradeModel> list1 = new List<UpgradeModel>();      //生命上限
    private List<UpgradeModel> list2 = new List<UpgradeModel>();      //恢复
    private List<UpgradeModel> list3 = new List<UpgradeModel>();      //宽度
    private List<UpgradeModel> list4 = new List<UpgradeModel>();      //速度
    private List<UpgradeModel> list5 = new List<UpgradeModel>();      //长度

    public Toggle Tog1, Tog2, Tog3, Tog4, Tog5;
    public Text Level1, Level2, Level3, Level4, Level5;
    public Text Attr1, Attr2, Attr3, Attr4, Attr5;
    public Text RecoverText, WidthText, HpText, LengthText, SpeedText;
    public Text InfoName, InfoAttribute, PriceText;
    public Image InfoIcon, SignImg;

    public Transform SelectInfoTrans;
    public Transform InfoTrans;

    public Button UpgradeBtn, CloseBtn;
    public Transform PriceTrans;
    /// <summary>
    /// The id of the track picked by the last toggle switched on. It starts at 1, so a click on
    /// upgrade before any toggle is on works on track 1 with whatever is in price.
    /// </summary>
    int currentSelectID = 1;

    /// <summary>
    /// Cost of the next level of the selected track, set only by RefreshInfoPanel. It is an empty
    /// string at max level and null until the first refresh.
    /// </summary>
    string price;
    // Start is called before the first frame update
    void Start()
    {
        // The toggles do not map to ids in order. Tog1 selects 5, Tog2 selects 1, Tog3 selects 3,
        // Tog4 selects 4 and Tog5 selects 2. The Level, Attr and slot texts below follow the same
        // mapping, so slot 1 shows track 5, slot 2 shows track 1 and slot 5 shows track 2.
        Tog1.onValueChanged.AddListener(OnTog5);
        Tog2.onValueChanged.AddListener(OnTog1);
        Tog3.onValueChanged.AddListener(OnTog3);
        Tog4.onValueChanged.AddListener(OnTog4);
        Tog5.onValueChanged.AddListener(OnTog2);

        UpgradeBtn.onClick.AddListener(OnUpgrade);
        CloseBtn.onClick.AddListener(OnClose);

        // Rows whose type is outside 1 to 5 are dropped.
        foreach (var item in ModelManager.Instance.getModels<UpgradeModel>("Upgrade"))
        {
            switch (item.Value.type)
            {
                case 1:
                    list1.Add(item.Value);
                    break;
                case 2:
                    list2.Add(item.Value);
                    break;
                case 3:
                    list3.Add(item.Value);
                    break;
                case 4:
                    list4.Add(item.Value);
                    break;
                case 5:
                    list5.Add(item.Value);
                    break;
            }
        }

        // The lists are filled only here, so this is the first refresh that has data. Unity runs
        // OnEnable before Start on the first activation, and at that point RefreshAttr meets empty
        // lists and returns early.
        RefreshLevel();
        RefreshAttr();
    }

    private void OnEnable()
    {
        RefreshLevel();
        RefreshAttr();

        // Rewinds the loop clip to its start. Play of the open clip then stops it (the default
        // play mode stops clips on the same layer), and after 2.5 seconds PlayAni starts the loop
        // again.
        GetComponent<Animation>().Play("upgradeLoop");
        GetComponent<Animation>()["upgradeLoop"].time = 0;
        GetComponent<Animation>().Play("upgradeOpen");
        vp_Timer.In(2.5f, PlayAni);

    }

    private void OnDisable()
    {
        // Returns the panel to its unselected state for the next opening. Setting the toggles off
        // fires their handlers with false, and the handlers ignore false, so no refresh runs.
        SelectInfoTrans.gameObject.SetActive(false);
        InfoTrans.gameObject.SetActive(true);
        Tog1.isOn = Tog2.isOn = Tog3.isOn = Tog4.isOn = Tog5.isOn = false;
        vp_Timer.CancelAll("PlayAni");

        // Runs on every close, whether or not anything was bought.
        LevelResManager.instance.AddPlayerBuff();
    }

    void PlayAni()
    {
        GetComponent<Animation>().Play("upgradeLoop");
    }

    private void RefreshLevel()
    {
        // Each Level text shows the raw 1-based level of the track its slot maps to (see the
        // toggle wiring in Start).
        Level1.text = GamePlayerInfo.Instance.EffectLength.ToString();
        Level2.text = GamePlayerInfo.Instance.EffectHpLevel.ToString();
        Level3.text = GamePlayerInfo.Instance.EffectWidth.ToString();
        Level4.text = GamePlayerInfo.Instance.EffectSpeed.ToString();
        Level5.text = GamePlayerInfo.Instance.EffectRecover.ToString();
    }

    private void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 升级按钮
    /// </summary>
    private void OnUpgrade()
    {
        // needGold is read before RefreshInfoPanel overwrites price with the following level's
        // cost, so the deduction further down charges the level actually bought.
        var needGold = BigIntegerUnitCsv.instance.Str2Big(price);
        var currGold = BigIntegerUnitCsv.instance.Str2Big(GamePlayerInfo.Instance.Gold);

        int retLv = 0;
        if (currGold >= needGold)
        {
            switch (currentSelectID)
            {
                case 1:
                    // A level equal to the list Count is the maximum. Returning here leaves gold
                    // untouched. In normal use this branch is not reached, because MaxLevel
                    // disables the button.
                    if (GamePlayerInfo.Instance.EffectHpLevel >= list1.Count)
                    {
                        return;
                    }
                    // Pre-increment writes the new level to GamePlayerInfo and keeps it in retLv
                    // for the record call. For example, level 3 becomes 4, and the next refresh
                    // reads list1[3].
                    retLv = ++GamePlayerInfo.Instance.EffectHpLevel;
                    break;
                case 2:
                    if (GamePlayerInfo.Instance.EffectRecover >= list2.Count)
                    {
                        return;
                    }
                    retLv = ++GamePlayerInfo.Instance.EffectRecover;
                    break;
                case 3:
                    if (GamePlayerInfo.Instance.EffectWidth >= list3.Count)
                    {
                        return;
                    }
                    retLv = ++GamePlayerInfo.Instance.EffectWidth;
                    break;
                case 4:
                    if (GamePlayerInfo.Instance.EffectSpeed >= list4.Count)
                    {
                        return;
                    }
                    retLv = ++GamePlayerInfo.Instance.EffectSpeed;
                    break;
                case 5:
                    if (GamePlayerInfo.Instance.EffectLength >= list5.Count)
                    {
                        return;
                    }
                    retLv = ++GamePlayerInfo.Instance.EffectLength;
                    break;
            }

            // The refreshes must follow the increment so the texts and the new price reflect the
            // new level.
            RefreshLevel();
            RefreshAttr();
            RefreshInfoPanel();

            // Deduction happens only after a successful level change, using the cost captured
            // before the refresh.
            var restGold = currGold - needGold;
            GamePlayerInfo.Instance.Gold = BigIntegerUnitCsv.instance.Big2Str(restGold);
            MainFrameUI.Instance.ShowHind("升级成功", "#FFFFFF");
            transform.GetComponent<SoundHelp>().PlaySound();

            // Records the track id and its new level.
            RecordDataMgr.Instance.PartUpgrade(currentSelectID, retLv);
        }
        else
        {
            MainFrameUI.Instance.ShowHind("金币不足，升级失败", "#FF0000");
        }
    }

    private void RefreshAttr()
    {
        // The guard checks only list1. It covers the call from OnEnable before Start has filled
        // the lists. Each level must be at least 1, or the index L-1 below is negative and throws.
        if (list1.Count == 0) return;
        string str1 = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", 1).describe + " ";
        string str2 = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", 2).describe + " ";
        string str3 = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", 3).describe + " ";
        string str4 = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", 4).describe + " ";
        string str5 = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", 5).describe + " ";

        // Reads the current row of each track. Values from tracks 2 to 5 are rounded for display
        // (2 places for recovery, 3 for the others), while maxHp is shown unrounded. Attr and slot
        // texts receive identical strings.
        Attr2.text = str1 + list1[GamePlayerInfo.Instance.EffectHpLevel - 1].maxHp;
        Attr5.text = str2 + Math.Round(list2[GamePlayerInfo.Instance.EffectRecover - 1].recoveryIntervalDisplay, 2);
        Attr3.text = str3 + Math.Round(list3[GamePlayerInfo.Instance.EffectWidth - 1].widthDisplay, 3);
        Attr4.text = str4 + Math.Round(list4[GamePlayerInfo.Instance.EffectSpeed - 1].speedDisplay, 3);
        Attr1.text = str5 + Math.Round(list5[GamePlayerInfo.Instance.EffectLength - 1].lengthDisplay, 3);

        HpText.text = str1 + list1[GamePlayerInfo.Instance.EffectHpLevel - 1].maxHp;
        RecoverText.text = str2 + Math.Round(list2[GamePlayerInfo.Instance.EffectRecover - 1].recoveryIntervalDisplay, 2);
        WidthText.text = str3 + Math.Round(list3[GamePlayerInfo.Instance.EffectWidth - 1].widthDisplay, 3);
        SpeedText.text = str4 + Math.Round(list4[GamePlayerInfo.Instance.EffectSpeed - 1].speedDisplay, 3);
        LengthText.text = str5 + Math.Round(list5[GamePlayerInfo.Instance.EffectLength - 1].lengthDisplay, 3);
    }

    /// <summary>
    /// The five handlers act only when a toggle is switched on. Each records its id and redraws the
    /// detail panel, which also recomputes price.
    /// </summary>
    private void OnTog1(bool arg0)
    {
        if (arg0)
        {
            currentSelectID = 1;
            RefreshInfoPanel();
        }
    }

    private void OnTog2(bool arg0)
    {
        if (arg0)
        {
            currentSelectID = 2;
            RefreshInfoPanel();
        }
    }

    private void OnTog3(bool arg0)
    {
        if (arg0)
        {
            currentSelectID = 3;
            RefreshInfoPanel();
        }
    }

    private void OnTog4(bool arg0)
    {
        if (arg0)
        {
            currentSelectID = 4;
            RefreshInfoPanel();
        }
    }

    private void OnTog5(bool arg0)
    {
        if (arg0)
        {
            currentSelectID = 5;
            RefreshInfoPanel();
        }
    }

    /// <summary>
    /// Shown when the selected track is at its last row. It hides the price and disables the button
    /// by changing the text on the button's first child.
    /// </summary>
    void MaxLevel()
    {
        PriceTrans.gameObject.SetActive(false);
        UpgradeBtn.transform.GetChild(0).GetComponent<Text>().text = "等级已满";
        UpgradeBtn.interactable = false;
    }

    /// <summary>
    /// Reverses MaxLevel whenever a track with a next row is selected.
    /// </summary>
    void NormalLevel()
    {
        PriceTrans.gameObject.SetActive(true);
        UpgradeBtn.transform.GetChild(0).GetComponent<Text>().text = "升 级";
        UpgradeBtn.interactable = true;
    }

    private void RefreshInfoPanel()
    {
        // Swaps the default info view for the selection view. OnDisable swaps them back.
        SelectInfoTrans.gameObject.SetActive(true);
        InfoTrans.gameObject.SetActive(false);

        int retLevel = 0;
        float retValue = 0;
        // price is cleared first, so at max level it stays empty and PriceText shows nothing.
        price = "";
        float cha = 0;
        switch (currentSelectID)
        {
            case 1:
                retLevel = GamePlayerInfo.Instance.EffectHpLevel;
                if (retLevel == list1.Count)
                {
                    MaxLevel();
                    retValue = (list1[retLevel - 1].maxHp);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue;
                }
                else
                {
                    NormalLevel();
                    retValue = (list1[retLevel - 1].maxHp);
                    float hp = (list1[retLevel].maxHp);
                    price = (list1[retLevel].upgradeCost);
                    // cha is the next value minus the current one. Only its absolute value is
                    // printed, after a sign that is fixed per track: "+" for tracks 1 and 4 and
                    // "-" for tracks 2, 3 and 5. The sign of the table difference does not decide
                    // it.
                    cha = (hp - retValue);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue + "   +" + Mathf.Abs(cha);
                }
                break;
            case 2:
                retLevel = GamePlayerInfo.Instance.EffectRecover;
                if (retLevel == list2.Count)
                {
                    MaxLevel();
                    retValue = (list2[retLevel - 1].recoveryIntervalDisplay);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue;
                }
                else
                {
                    NormalLevel();
                    retValue = (list2[retLevel - 1].recoveryIntervalDisplay);
                    float hp = (list2[retLevel].recoveryIntervalDisplay);
                    price = (list2[retLevel].upgradeCost);
                    cha = (hp - retValue);
                    // For example, a current value of 1.5 and a next value of 1.25 give cha =
                    // -0.25, which displays as "1.5   -0.25".
                    cha = (float)Math.Round(cha, 2);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue + "   -" + Mathf.Abs(cha);
                }
                break;
            case 3:
                retLevel = GamePlayerInfo.Instance.EffectWidth;
                if (retLevel == list3.Count)
                {
                    MaxLevel();
                    retValue = (list3[retLevel - 1].widthDisplay);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue;
                }
                else
                {
                    NormalLevel();
                    retValue = (list3[retLevel - 1].widthDisplay);
                    float hp = (list3[retLevel].widthDisplay);
                    price = (list3[retLevel].upgradeCost);
                    cha = (hp - retValue);
                    cha = (float)Math.Round(cha, 3);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue + "   -" + Mathf.Abs(cha);
                }
                break;
            case 4:
                retLevel = GamePlayerInfo.Instance.EffectSpeed;
                if (retLevel == list4.Count)
                {
                    MaxLevel();
                    retValue = (list4[retLevel - 1].speedDisplay);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue;
                }
                else
                {
                    NormalLevel();
                    retValue = (list4[retLevel - 1].speedDisplay);
                    float hp = (list4[retLevel].speedDisplay);
                    price = (list4[retLevel].upgradeCost);
                    cha = (hp - retValue);
                    cha = (float)Math.Round(cha, 3);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue + "   +" + Mathf.Abs(cha);
                }
                break;
            case 5:
                retLevel = GamePlayerInfo.Instance.EffectLength;
                if (retLevel == list5.Count)
                {
                    MaxLevel();
                    retValue = (list5[retLevel - 1].lengthDisplay);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue;
                }
                else
                {
                    NormalLevel();
                    retValue = (list5[retLevel - 1].lengthDisplay);
                    float hp = (list5[retLevel].lengthDisplay);
                    price = (list5[retLevel].upgradeCost);
                    cha = (hp - retValue);
                    cha = (float)Math.Round(cha, 3);
                    InfoAttribute.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).describe + "   " + retValue + "   -" + Mathf.Abs(cha);
                }
                break;
        }

        // The level shown is the raw current level. For example, "Lv3" means rows 0 to 2 of that
        // track's list have been reached.
        InfoName.text = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).itemName+ "   Lv" + retLevel;
        string signPath = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).signPath;
        // Both images are loaded by path and wrapped in new sprites on every refresh. The sprite
        // covers the whole texture, with a centered pivot and 100 pixels per unit.
        Texture2D signObj = GS2Runner.LoadRes<Texture2D>("AssetLib/Art/Texture/" + signPath + ".png");
        Sprite signSprite = Sprite.Create(signObj, new Rect(0f, 0f, signObj.width, signObj.height), new Vector2(0.5f, 0.5f), 100f);
        SignImg.sprite = signSprite;

        string path = ModelManager.Instance.getModel<PartDetailModel>("PartDetail", currentSelectID).iconPath;
        Texture2D image = GS2Runner.LoadRes<Texture2D>("AssetLib/Art/Texture/" + path + ".png");
        Sprite tempSprite = Sprite.Create(image, new Rect(0f, 0f, image.width, image.height), new Vector2(0.5f, 0.5f), 100f);
        InfoIcon.sprite = tempSprite;

        // PriceText shows the cost string exactly as it is stored in the table row.
        PriceText.text = price;
    }
}
