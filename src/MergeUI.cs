/*
 * Merge screen that keeps a single instance. Start wires the shop, buy, ad and return buttons and
 * shows the next purchase price from Cal. Return hides ModelUI and this panel, and disabling the
 * panel cancels RandomDropRacket timers. An ad reward resets a counter and starts a repeating
 * timer whose callback cancels AdRandomDropRacket timers once it has run five times.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Tables;
using UnityEngine.Advertisements;

public class MergeUI : MonoBehaviour
{
    public Button Buybtn;
    public Button ShopBtn;
    public Button AdBtn;
    public Button ReturnBtn;
    public Transform DeleteTrans;
    public Transform TempRoot;
    public Image IconImgOriginal;
    private static MergeUI instance;

    public Text RecommendCoinText;

    public static MergeUI Instance
    {
        get { return GetInstance(); }
    }
    private static MergeUI GetInstance()
    {
        if (instance)
            return instance;
        else
            return null;
    }

    private int adCountNum;
    void Awake()
    {
        // A second copy destroys itself at once, so the first one stays as Instance.
        if (instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        Buybtn.onClick.AddListener(OnBuy);
        ShopBtn.onClick.AddListener(OnShop);
        AdBtn.onClick.AddListener(OnAD);
        ReturnBtn.onClick.AddListener(OnReturn);

        SlotDataMgr.Instance.Init();
        // The price shown is for the item id returned by TryTryTryID.
        RecommendCoinText.text = Cal(SingletonBehaviour<GamePlayerInfo>.Instance.TryTryTryID()).ToString();
    }

    public Transform GetTempRoot()
    {
        return TempRoot;
    }

    private void OnReturn()
    {
        ModelUI.Instance.HideUI();
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        vp_Timer.CancelAll("RandomDropRacket");
    }

    private void ShowPrice()
    {
        RecommendCoinText.text = Cal(SingletonBehaviour<GamePlayerInfo>.Instance.TryTryTryID()).ToString();
    }

    private void OnBuy()
    {
    }
    private void OnShop()
    {
        UIShopMgr.Instance.ShowUI();
    }
    private void OnAD()
    {
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a finished ad grants the reward; other results do nothing.
        switch (result)
        {
            case ShowResult.Finished:
                AdCallBackReward();
                break;
        }
    }

    public void AdRandomDropRacket()
    {
        adCountNum++;
        // The fifth call is the first with the count above 4.
        if(adCountNum > 4)
        {
            vp_Timer.CancelAll("AdRandomDropRacket");
            return;
        }
    }
    public void AdCallBackReward()
    {
        adCountNum = 0;
        // The counter is reset first, so each reward gets its own count; -1 is passed as the
        // iteration count.
        vp_Timer.In(0.2f, AdRandomDropRacket, -1);
    }

    public bool isActive()
    {
        return gameObject.activeSelf;
    }

    bool isCanClick = true;

    public System.Numerics.BigInteger Cal(int itemtmpid)
    {
        int count = SingletonBehaviour<GamePlayerInfo>.Instance.GetUserItemBuyNum(itemtmpid);
        // The price rises 17.5% per earlier purchase, using the exact BigInteger ratio 1175^n /
        // 1000^n with integer division at the end. For example, a base of 1000 after 2 purchases
        // gives 1000 × 1380625 / 1000000 = 1380.
        System.Numerics.BigInteger BuyCount = System.Numerics.BigInteger.Pow(1175, count);
        System.Numerics.BigInteger Count = System.Numerics.BigInteger.Pow(1000, count);

        string price = "";
        // The first Shop model with a matching itemID supplies the base price string.
        foreach (ShopModel shopModel in ModelManager.Instance.getModels<ShopModel>("Shop").Values)
        {
            if (shopModel.itemID == itemtmpid)
            {
                price = shopModel.currencyAmount;
                break;
            }

        }
        return BigIntegerUnitCsv.instance.Str2Big(price) * BuyCount / Count;
    }
}
