/*
 * Shows shop item data in a looping vertical list and passes the item the user selects to a
 * callback from the caller. Initial loads the item prefab and finds the list renderer only when
 * they are not yet set, then rebinds the data on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUIScrollView : MonoBehaviour
{
    List<UIShopItemDate> uiShopItemDates;
    private GameObject renderGo;
    VerticalLoopListRenderer verticalLoopListRenderer;

    System.Action<UIShopItemDate> onAction;

    public void Initial(List<UIShopItemDate> uiShopItemDates, System.Action<UIShopItemDate> back)
    {
        this.onAction = back;
        this.uiShopItemDates = uiShopItemDates;

        if (!renderGo)
        {
            renderGo = GS2Runner.LoadRes<GameObject>("AssetLib/UIShop/ShopItem.prefab");
        }

        if (!verticalLoopListRenderer)
        {
            verticalLoopListRenderer = this.transform.Find("Content").GetComponent<VerticalLoopListRenderer>();
        }
        verticalLoopListRenderer.InitRendererList(OnSelectHandler, null, renderGo);
        verticalLoopListRenderer.SetDataProvider(this.uiShopItemDates);
    }

    private UIShopItemDate tmp ;
    void OnSelectHandler(VerticalLoopListItem item)
    {
        tmp = (UIShopItemDate)item.GetData();
        // The callback receives the same data object that the list item holds.
        onAction.Invoke((UIShopItemDate)item.GetData());
    }

    void OnOnUpdate(VerticalLoopListItem item)
    {
        print("on select " + item);
    }

}
