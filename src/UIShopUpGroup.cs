/*
 * Detail panel for the selected shop entry, showing stats, name, price, a 3D preview and the buy
 * button. UpIntroduceDate is the refresh path: it stores the entry, fills the texts and reads the
 * player's level cap and gold purchase count for the item. PriceCal then sets ShowPrice and
 * isGold, and ShowPrcieType swaps the currency icon. ClickBuy checks the matching balance against
 * ShowPrice, asks SlotDataMgr to place the item, then deducts and refreshes.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using BigInteger = System.Numerics.BigInteger;

public class UIShopUpGroup : MonoBehaviour
{
    private Button backBtn;
    private Button buyBtn;
    /// <summary>
    /// Price in whichever currency isGold picks; PriceCal sets it and ClickBuy charges it.
    /// </summary>
    BigInteger ShowPrice = 0;
    /// <summary>
    /// Count of gold purchases of this item, kept per itemID in GamePlayerInfo; it is the exponent
    /// of the price growth.
    /// </summary>
    private int buyNum;
    private GameObject DiaGo;
    private GameObject GoldGo;
    private Text hourglassText;
    private Text hpText;
    private int itemMaxLevel;
    bool isGold = true;
    private Text lengthText;
    private Text nameText;
    private Text priceText;
    private Text speedText;
    private Text thicknessText;
    private UIShopItemDate uiShopItemDate;
    private UIShopShowModel uiShopShowModel;
    private GameObject uiShopShowModelCamera;
    private WealthBar wealthBar;

    private void Awake()
    {
        buyBtn = transform.Find("BuyBtn").GetComponent<Button>();
        buyBtn.onClick.AddListener(ClickBuy);
        backBtn = transform.Find("BackBtn").GetComponent<Button>();
        backBtn.onClick.AddListener(ClickBack);
        hourglassText = transform.Find("Introduce/hourglass/Content").GetComponent<Text>();
        hpText = transform.Find("Introduce/hp/Content").GetComponent<Text>();
        speedText = transform.Find("Introduce/speed/Content").GetComponent<Text>();
        thicknessText = transform.Find("Introduce/thickness/Content").GetComponent<Text>();
        lengthText = transform.Find("Introduce/length/Content").GetComponent<Text>();
        nameText = transform.Find("Name").GetComponent<Text>();
        priceText = transform.Find("Price/Text").GetComponent<Text>();
        DiaGo = transform.Find("Price/Diamond").gameObject;
        GoldGo = transform.Find("Price/Gold").gameObject;
        wealthBar = Instantiate(GS2Runner.LoadRes<GameObject>("AssetLib/WealthBar/WealthBar.prefab"), transform)
            .GetComponent<WealthBar>();
    }

    private void ClickBuy()
    {
        //购买逻辑

        BigInteger present_gold = BigIntegerUnitCsv.instance.Str2Big(SingletonBehaviour<GamePlayerInfo>.Instance.Gold);
        BigInteger present_diamond = BigIntegerUnitCsv.instance.Str2Big(SingletonBehaviour<GamePlayerInfo>.Instance.Diamond);
        // Both balances are read as strings from GamePlayerInfo and turned into BigInteger. Only
        // the one isGold picks is compared and charged.
        if (isGold)
        {
            if (present_gold >= ShowPrice)
            {
                // The item is placed before anything is charged, so when no place is found the
                // balance is untouched.
                var tmp = SlotDataMgr.Instance.FindPlaceAndAddItemByLevel(uiShopItemDate.itemModel.type,
                    uiShopItemDate.itemModel.mergeOrder);
                if (!tmp)
                {
                    UIShopMgr.Instance.uiShop.ShowHind("购买失败");
                    return;
                }

                present_gold -= ShowPrice;
                SingletonBehaviour<GamePlayerInfo>.Instance.Gold =
                    BigIntegerUnitCsv.instance.Big2Str(present_gold);
                // The raised count is saved, and the refresh below reads it back, so the next
                // price is higher.
                buyNum++;
                SingletonBehaviour<GamePlayerInfo>.Instance.SetUserItemBuyNum(uiShopItemDate.itemModel.itemID, buyNum);
                UIShopMgr.Instance.uiShop.ShowHind("购买成功");
                wealthBar.UpWealthBarData();
                UpIntroduceDate(uiShopItemDate);
                return;
            }
            UIShopMgr.Instance.uiShop.ShowHind("购买失败");
            return;
        }
        // Diamond purchases raise neither the count nor the price.
        if (present_diamond >= ShowPrice)
        {
            var tmp = SlotDataMgr.Instance.FindPlaceAndAddItemByLevel(uiShopItemDate.itemModel.type,
                uiShopItemDate.itemModel.mergeOrder);
            if (!tmp)
            {
                UIShopMgr.Instance.uiShop.ShowHind("购买失败");
                return;
            }

            present_diamond -= ShowPrice;
            SingletonBehaviour<GamePlayerInfo>.Instance.Diamond = BigIntegerUnitCsv.instance.Big2Str(present_diamond);
            UIShopMgr.Instance.uiShop.ShowHind("购买成功");
            wealthBar.UpWealthBarData();
        }
        else
        {
            UIShopMgr.Instance.uiShop.ShowHind("购买失败");
        }
    }

    public void UpIntroduceDate(UIShopItemDate tmp)
    {
        uiShopItemDate = tmp;
        hourglassText.text = tmp.itemModel.recoveryInterval + "秒";
        hpText.text = tmp.itemModel.maxHp.ToString();
        // Multipliers are shown as percentages, so 0.5 becomes "50%".
        speedText.text = tmp.itemModel.speed * 100 + "%";
        thicknessText.text = tmp.itemModel.width * 100 + "%";
        lengthText.text = tmp.itemModel.length * 100 + "%";
        nameText.text = tmp.itemModel.itemName;
        // itemMaxLevel and buyNum feed PriceCal, so they must be read before it. buyNum relies on
        // uiShopItemDate having been assigned at the top.
        itemMaxLevel = SingletonBehaviour<GamePlayerInfo>.Instance.GetUserItemLevelMax(tmp.itemModel.type);
        buyNum = SingletonBehaviour<GamePlayerInfo>.Instance.GetUserItemBuyNum(uiShopItemDate.itemModel.itemID);
        PriceCal(tmp);
        UpdateShowModel(tmp);
        ShowPrcieType();
    }

    /// <summary>
    ///     更新展示模型
    /// </summary>
    /// <param name="tmp"></param>
    private void UpdateShowModel(UIShopItemDate tmp)
    {
        if (uiShopShowModelCamera == null)
        {
            // Instantiate names its copy with "(Clone)", so an existing preview camera is reused
            // before a new one is made.
            uiShopShowModelCamera = GameObject.Find("ShopModelCamera(Clone)");
        }

        if (uiShopShowModelCamera == null)
        {
            uiShopShowModelCamera =
                Instantiate(
                    GS2Runner.LoadRes<GameObject>("AssetLib/UIShop/ShopModelCamera.prefab")); //展示模型的相机预制体
        }

        if (uiShopShowModel == null)
        {
            uiShopShowModel = uiShopShowModelCamera.GetComponent<UIShopShowModel>();
        }

        uiShopShowModel.gameObject.SetActive(true);
        uiShopShowModel.ShowModel(tmp.itemModel);
    }

    private void ClickBack()
    {
        // Hides the parent shop panel and hides the preview model as well.
        transform.parent.gameObject.SetActive(false);
        uiShopShowModel.Hide();
    }

    public void Initial(UIShopItemDate tmp)
    {
        UpIntroduceDate(tmp);
        wealthBar.UpWealthBarData();
    }

    /// <summary>
    ///     计算价格
    /// </summary>
    /// <param name="tmp"></param>
    public void PriceCal(UIShopItemDate tmp)
    {
        // The price is base × 1.175^buyNum, kept exact as base × 1175^n / 1000^n and truncated
        // once. For example, base 1000 with n = 2 gives 1000 × 1380625 / 1000000 = 1380.
        BigInteger upgradeNum = BigInteger.Pow(1175, buyNum);
        BigInteger upgradeNum1 = BigInteger.Pow(1000, buyNum);
        ShowPrice = BigIntegerUnitCsv.instance.Str2Big(tmp.shopModel.currencyAmount) * upgradeNum / upgradeNum1;
        // Currency is chosen by tier, checked in this order: mergeOrder up to 2 pays gold,
        // itemMaxLevel − 2 pays 30 diamonds, itemMaxLevel − 3 pays 20 diamonds, and anything else
        // pays gold. With itemMaxLevel 6, tier 4 costs 30 diamonds, tier 3 costs 20, and tiers 1,
        // 2, 5 and 6 pay gold. With itemMaxLevel 4, tier 2 stays gold.
        if (uiShopItemDate.itemModel.mergeOrder <= 2)
        {
            isGold = true;
            //原价
            priceText.text =BigIntegerUnitCsv.instance.Big2Str(ShowPrice);
        }

        else if (uiShopItemDate.itemModel.mergeOrder == itemMaxLevel - 2)
        {
            isGold = false;
            priceText.text = "30";
            // Diamond prices are fixed and ignore buyNum.
            ShowPrice = 30;
        }
        else if (uiShopItemDate.itemModel.mergeOrder == itemMaxLevel- 3)
        {
            isGold = false;
            priceText.text = "20";
            ShowPrice = 20;
        }
        else
        {
            isGold = true;
            priceText.text = priceText.text = BigIntegerUnitCsv.instance.Big2Str(ShowPrice);
        }
    }

    private void OnDisable()
    {
        uiShopShowModel.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // The preview camera was created or found outside this panel, so it is destroyed together
        // with it.
        Destroy(uiShopShowModel.gameObject);
    }

    private void ShowPrcieType()
    {
        if (isGold)
        {
            GoldGo.SetActive(true);
            DiaGo.SetActive(false);
        }
        else
        {
            GoldGo.SetActive(false);
            DiaGo.SetActive(true);
        }
    }
}
