using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gold and diamond counters of the shop.
/// </summary>
public class WealthBar : MonoBehaviour
{
    public Text GoldText;
    public Text DiamondText;

    public void UpWealthBarData()
    {
        // Both values are stored in their display form (BigIntegerUnitCsv.Big2Str).
        GoldText.text = SingletonBehaviour<GamePlayerInfo>.Instance.Gold;
        DiamondText.text = SingletonBehaviour<GamePlayerInfo>.Instance.Diamond;
    }
}
