/*
 * Shows a SlotItem's sprite and count on this object's Image and on the first Text found on it or
 * its children; UpdateCell skips whichever one is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotCell : MonoBehaviour
{
    public Image img;
    public Text numText;

    private void Awake()
    {
        img = GetComponent<Image>();
        numText = GetComponentInChildren<Text>();
    }

    /// <summary>
    ///     更新cell状态
    /// </summary>
    public void UpdateCell(SlotItem slotItem)
    {
        if (img)
        {
            img.sprite = slotItem.sprite;
        }

        if (numText)
        {
            numText.text = slotItem.num.ToString();
        }
    }
}
