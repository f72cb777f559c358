/*
 * Manages the shop panel as a lazily created singleton. The first ShowUI finds or loads the UIShop
 * object, reads every Shop table row into display items sorted by ShopID, and passes them to the
 * UIShop component before activating it. HideUI and IsUIShopShow toggle and query that object, and
 * Release destroys it. selectID keeps its value across shows and defaults to the lowest ShopID.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Tables;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIShopMgr : IWinSystem
{

    #region 单例模式

    private static UIShopMgr _instance;

    /// <summary>
    /// Public for WinVHSysMgr, which creates this at boot; the panel and the shop table load on
    /// the first ShowUI.
    /// </summary>
    public UIShopMgr() {
    }
    
    public static UIShopMgr Instance
    {
        get
        {
            if (_instance==null)
            {
                _instance = new UIShopMgr();
            }
            return _instance;
        }
    }
    #endregion

    public WinVHName WinName { get { return WinVHName.ShopUI; } }

    // The copy WinVHSysMgr made becomes the singleton, so both paths drive one shop.
    public void Start() { _instance = this; }

    /// <summary>
    /// 商店物品数据列表
    /// </summary>
    private List<UIShopItemDate> uiItemDates;

    internal UIShop uiShop;
    private GameObject uiShopGo;
    
    public int selectID = -1;


    public void Initial()
    {
        if (!uiShop)
        {
            // An instance already in the scene is reused; the GetComponent below reads uiShopGo as
            // set by this lookup or by the LoadPrefab callback.
            uiShopGo = GameObject.Find("UIShop(Clone)");
        }

        if (!uiShopGo)
        {
            GS2Runner.LoadPrefab("UIShop", obj =>
            {
                uiShopGo = Object.Instantiate(obj);
            });
        }

        if (!uiShop)
        {
            uiShop = uiShopGo.GetComponent<UIShop>();
        }

        var modelDict = ModelManager.Instance.getModels<ShopModel>("Shop");
        uiItemDates = new List<UIShopItemDate>();
        foreach (var ele in modelDict.Values)
        {
            uiItemDates.Add(new UIShopItemDate(ele));
        }
        // Sorting puts the lowest ShopID at index 0, e.g. rows 3, 1, 2 become 1, 2, 3 and selectID
        // becomes 1; the table must hold at least one row.
        uiItemDates = uiItemDates.OrderBy(o => o.ShopID).ToList();
        if(selectID == -1)
        {
            selectID = uiItemDates[0].ShopID;
        }
    }

    public void ShowUI()
    {
        // Initial runs only while uiShop is unset, so later shows reuse the same item list.
        if (!uiShop)
        {
            Initial();
        }
        uiShop.Initial(uiItemDates);
        uiShopGo.SetActive(true);
    }

    public bool IsUIShopShow()
    {
        // Unity's == null also treats a destroyed object as null, so after Release this reports
        // false.
        if(uiShopGo==null)
        {
            return false;
        }
        return uiShopGo.activeSelf;
    }

    public void HideUI()
    {
        uiShopGo.SetActive(false);
    }

    public void Release()
    {
        Object.Destroy(uiShopGo);
    }

    public ToggleGroup GetToggleGroup()
    {
        return uiShop.GetToggleGroup();
    }
}
