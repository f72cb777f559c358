/*
 * Handles one in-app purchase button: on success it adds the diamond amount shown in DiamondText
 * to the player's stored total and refreshes the level-select display, while a failure is only
 * logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class RechargeItem : MonoBehaviour
{

    public IAPButton BuyBtn;
    public Text DiamondText;
    public Text PriceText;

    // Use this for initialization
    void Start()
    {
        BuyBtn.onPurchaseComplete.AddListener(OnComplete);
        BuyBtn.onPurchaseFailed.AddListener(OnFailed);
    }

    private void InitPrice()
    {
        PriceText.text = "$ " + PriceText.text;
    }

    private void OnFailed(Product arg0, PurchaseFailureReason arg1)
    {
        Debug.Log("OnFailed");
    }

    private void OnComplete(Product arg0)
    {
        // The label must hold a '*' with the amount after it, e.g. "x*500" gives 500. The total is
        // stored as a string and goes through BigInteger, so it can exceed int range.
        int count = int.Parse(DiamondText.text.Split('*')[1]);
        System.Numerics.BigInteger temp = BigIntegerUnitCsv.instance.Str2Big(SingletonBehaviour<GamePlayerInfo>.Instance.Diamond);
        temp += count;
        SingletonBehaviour<GamePlayerInfo>.Instance.Diamond = BigIntegerUnitCsv.instance.Big2Str(temp);
        SelectLevelUI.Instance.UpdateGoldAndDiamond();
    }
    
    private void OnDisable()
    {
        vp_Timer.CancelAll("InitPrice");
    }
}
