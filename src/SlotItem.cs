/*
 * Holds one slot entry's id, count, text and sprite. The constructor loads picPath plus ".png"
 * through GS2Runner and wraps the whole texture in a sprite with a centred pivot and 100 pixels
 * per unit. An empty path only logs an error and leaves sprite null.
 */
using UnityEngine;

public class SlotItem
{
    public string content;

    /// <summary>
    ///     itemID
    /// </summary>
    public int itemID;

    public string picPath;
    public int num;
    public Sprite sprite;

    /// <param name="itemId"></param>
    /// <param name="picPath"></param>
    /// <param name="num">个数</param>
    /// <param name="content">内容</param>
    public SlotItem(int itemId, string picPath, int num, string content = "")
    {
        itemID = itemId;
        this.picPath = picPath;
        this.num = num;
        this.content = content;
        if (picPath != "")
        {
            var tmp = GS2Runner.LoadRes<Texture2D>(picPath + ".png");
            sprite = Sprite.Create(tmp, new Rect(0, 0, tmp.width, tmp.height), new Vector2(0.5f, 0.5f),
                100);
        }
        else
        {
            Debug.LogError("图片地址为空" + picPath);
        }
    }
}
