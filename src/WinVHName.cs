/// <summary>
/// Window names; stored as numbers in the WinVHPrefabInfo asset.
/// </summary>
public enum WinVHName
{
    Other = 0,
    ShopUI = 1,
}
