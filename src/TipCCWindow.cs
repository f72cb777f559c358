/*
 * Tip window that keeps one tip item per distinct text. A new text clones the hidden demo item
 * under the same parent, and a repeated text restarts its existing item at the new position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TipCCWindow : MonoBehaviour
{
    /// <summary>
    /// Entries are never removed, so a faded tip stays here and is reused when the same text comes
    /// again.
    /// </summary>
    public Dictionary<string, TipCCItem> items = new Dictionary<string, TipCCItem>();

    public TipCCItem demoItem;

    void Start()
    {
        demoItem.gameObject.SetActive(false);
    }

    public static TipCCWindow LoadWindow()
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("UICommon/TipClashRoyale"));
        go.transform.SetParent(UI2D.Instance.tipRoot, false);

        return go.GetComponent<TipCCWindow>();
    }

    public void ShowActive()
    {
        gameObject.SetActive(true);
    }

    public void HideActive()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {

    }

    public void AddMsg(Vector3 pos, string text)
    {
        TipCCItem item = null;

        // Keying by text means the same message sent twice restarts one tip rather than stacking
        // two.
        if (items.ContainsKey(text))
        {
            item = items[text];
        }
        else
        {
            GameObject go = Instantiate(demoItem.gameObject);
            go.transform.SetParent(demoItem.transform.parent, false);
            go.SetActive(true);
            // Placing the clone first among its siblings draws it behind the tips already shown.
            go.transform.SetAsFirstSibling();

            item = go.GetComponent<TipCCItem>();

            items.Add(text, item);
        }

        item.SetMsg(pos, text);
    }
}
