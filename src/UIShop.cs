/*
 * Root of the shop panel, which finds its parts by child path. Initial gives the entry whose
 * ShopID equals UIShopMgr's selectID to the upper detail group, and the whole list to the scroll
 * view. It passes UpIntroduceDate along so that a selection in the list refreshes the detail
 * group. ShowHind forwards messages to the hint spawner.
 */
using System.Collections.Generic;
using DDebug;
using UnityEngine;
using UnityEngine.UI;

public class UIShop : MonoBehaviour
{
    private List<UIShopItemDate> uiShopItemDates;
    private UIShopUpGroup uiShopUpGroup;
    private ShopUIScrollView shopUiScrollView;
    private ToggleGroup toggleGroup;
    private UIShopMsgHint uiShopBuyHint;

    private void Awake()
    {
        OnAwake();
    }

    private void OnAwake()
    {
        uiShopUpGroup = transform.Find("UpGroup").GetComponent<UIShopUpGroup>();
        shopUiScrollView = transform.Find("Scroll View").GetComponent<ShopUIScrollView>();
        toggleGroup = transform.Find("Scroll View/Content").GetComponent<ToggleGroup>();
        uiShopBuyHint = transform.Find("UIShopMsgHint").GetComponent<UIShopMsgHint>();
    }

    public void Initial(List<UIShopItemDate> uiShopItemDates)
    {
        // When Initial runs before Awake, the child references are still unset, so they are looked
        // up here first.
        if (!uiShopUpGroup)
        {
            OnAwake();
        }

        this.uiShopItemDates = uiShopItemDates;
        for (var i = 0; i < this.uiShopItemDates.Count; i++)
        {
            // If no entry matches selectID, the detail group keeps whatever it showed before.
            if (uiShopItemDates[i].ShopID == UIShopMgr.Instance.selectID)
            {
                uiShopUpGroup.Initial(uiShopItemDates[i]);
                break;
            }
        }

        shopUiScrollView.Initial(uiShopItemDates, UpIntroduceDate);
    }

    public void ShowHind(string msg)
    {
        uiShopBuyHint.ShowHind(msg);
    }

    public void UpIntroduceDate(UIShopItemDate tmp)
    {
        uiShopUpGroup.UpIntroduceDate(tmp);
    }

    public ToggleGroup GetToggleGroup()
    {
        return toggleGroup;
    }
}
