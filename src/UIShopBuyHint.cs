/*
 * A pop-up message that animates in, waits and fades away. SetMsg places it, fills and colours the
 * text and widens the box. CheckOverdue then builds a DOTween sequence: grow from iniScal while
 * rising by UpDic over time1, hold for time2, fade over time3, then destroy the object. With the
 * defaults the hint lives 0.7 + 1 + 0.5 = 2.2 seconds.
 */
using System;
using DG.Tweening;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class UIShopBuyHint : MonoBehaviour
{
    public Vector3 iniScal = new Vector3(0.5f, 0.5f, 1);

    //最开始的位置
    private Vector3 iniPos;

    //最后的位置
    public Vector3 UpDic = new Vector3(0, 50, 0);

    //显示动画时间
    public float time1 = 0.7f;

    //停止动画时间
    public float time2 = 1;

    //退出动画时间
    public float time3 = 0.5f;
    public Text content;
    private DateTime time;
    private RectTransform rt;

    private CanvasGroup group;
    private Sequence seq; //动画
    private Tweener show; //缩放动画
    private Tweener show2; //位移动画
    private Tweener hide; //退出动画

    private void Awake()
    {
        rt = transform.GetComponent<RectTransform>();
        content = transform.GetComponentInChildren<Text>();
        group = GetComponent<CanvasGroup>();
    }

    /// <summary>
    ///     设置内容
    /// </summary>
    /// <param name="text"></param>
    public void SetMsg(Vector3 pos, string text, string colorHtmlString = "#FFFFFF")
    {
        // A sequence still running on this hint is completed before the new one is built.
        if (seq != null)
        {
            seq.Complete();
        }

        rt.localPosition = pos;
        iniPos = pos;
        time = DateTime.Now;
        content.text = text;
        ColorUtility.TryParseHtmlString(colorHtmlString, out var color);
        content.color = color;
        // The width is the text's preferred width plus 30, so 120 becomes 150; the height is kept.
        rt.sizeDelta = new Vector2(content.preferredWidth + 30, rt.sizeDelta.y);
        CheckOverdue();
    }

    public void CheckOverdue()
    {
        gameObject.SetActive(true);
        rt.localScale = iniScal;
        show = DOTween.To(() => rt.localScale, x => rt.localScale = x, Vector3.one, time1);
        rt.localPosition = iniPos;
        // The target is taken after the reset to iniPos, so a start of (0, -200, 0) ends at (0,
        // -150, 0).
        show2 = DOTween.To(() => rt.localPosition, x => rt.localPosition = x, rt.localPosition + UpDic, time1);
        group.alpha = 1f;
        hide = DOTween.To(() => group.alpha, x => group.alpha = x, 0, time3).OnComplete(StartHide);
        seq = DOTween.Sequence();
        // Insert at 0 runs the rise alongside the scale rather than after it.
        seq.Append(show).Insert(0f, show2).AppendInterval(time2).Append(hide).Play();
    }

    private void StartHide()
    {
        Destroy(gameObject);
    }
}
