/*
 * Loads the UIShopBuyHint prefab once and, on each ShowHind, creates a new hint under this object.
 * Each hint animates from 200 units below this object's origin and then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShopMsgHint : MonoBehaviour
{
    private Queue<GameObject> goQueue = new Queue<GameObject>();
    private GameObject go;

    private void Awake()
    {
        if (!go)
        {
            go = GS2Runner.LoadRes<GameObject>("AssetLib/UIShop/UIShopBuyHint.prefab");
        }
    }

    public void ShowHind(string msg, string colorHtmlString = "#FFFFFF")
    {
        GameObject go1 = Instantiate(go, transform);
        go1.transform.localPosition = -Vector3.down * 200;
        go1.GetComponent<UIShopBuyHint>().SetMsg(Vector3.down * 200, msg, colorHtmlString);
    }

    private void OnBack(GameObject go)
    {
        goQueue.Enqueue(go);
    }
}
