using Tables;
using UnityEngine;

/// <summary>
/// Loads the game's data at start: the CSV tables from Resources "Csv/", then the "Tables/" models.
/// </summary>
public static class GameDataLoader
{
    private static bool loaded;

    public static void LoadAll()
    {
        // The tables never change, and the racket lists would be filled twice.
        if (loaded)
            return;

        LevelDataManagerCsv.instance.Init(Load("Csv/LevelData"), "utf-8");
        RacketItemDataManagerCsv.instance.Init(Load("Csv/RacketItem"), "utf-8");
        RacketItemDataManagerCsv.instance.SetListData();
        MergeSlotDataManagerCsv.instance.Init(Load("Csv/MergeSlot"), "utf-8");
        BigIntegerUnitCsv.instance.Init(Load("Csv/BigIntegerUnit"), "utf-8");

        ModelManager.Instance.getModels<rateModel>("rate");
        ModelManager.Instance.getModels<ItemModel>("Item");
        ModelManager.Instance.getModels<ShopModel>("Shop");
        ModelManager.Instance.getModels<UpgradeModel>("Upgrade");
        ModelManager.Instance.getModels<PartDetailModel>("PartDetail");
        ModelManager.Instance.getModels<SlotItemModel>("SlotItem");
        loaded = true;
    }

    private static byte[] Load(string path)
    {
        return Resources.Load<TextAsset>(path).bytes;
    }
}
