/*
 * Pairs a shop row with the item it sells, read from the "Item" table by shopModel.itemID, and
 * copies the shop id into ShopID.
 */
using Tables;
using UnityEngine;

public class UIShopItemDate
{
    public int ShopID;
    public ShopModel shopModel;
    public ItemModel itemModel;

    public UIShopItemDate(ShopModel shopModel)
    {
        ShopID = shopModel.id;
        this.shopModel = shopModel;
        itemModel = ModelManager.Instance.getModel<ItemModel>("Item", shopModel.itemID);
    }
}
