/*
 * One floating tip: SetMsg stores a position and text, then plays a sequence that scales up while
 * rising, holds, fades out and finally deactivates the tip. Calling SetMsg again while the tip is
 * still animating finishes the old sequence first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class TipCCItem : MonoBehaviour
{
    private Vector3 iniPos;
    public Vector3 iniScal = new Vector3(0.5f, 0.5f, 1);
    public Vector3 UpDic = new Vector3(0, 30, 0);

    public float time1 = 0.7f;
    public float time2 = 1f;
    public float time3 = 0.5f;

    public Text content;
    DateTime time;

    private Tweener show;
    private Tweener show2;
    private Tweener hide;

    private Sequence seq;


    public void SetMsg(Vector3 pos, string text)
    {
        if (null != seq)
        {
            // Completing jumps the old tweens to their end, so they don't fight the new ones; this
            // runs the fade's OnComplete and deactivates the tip, but CheckOverdue turns it back
            // on.
            seq.Complete();
        }


        iniPos = pos;
        time = System.DateTime.Now;
        content.text = text;

        CheckOverdue();
    }


    public void CheckOverdue()
    {
        gameObject.SetActive(true);

        // A CanvasGroup must be on the same object, since the fade drives its alpha.
        CanvasGroup group = GetComponent<CanvasGroup>();
        transform.localScale = iniScal;
        show = DOTween.To(() => { return transform.localScale; }, x => { transform.localScale = x; }, Vector3.one, time1);

        transform.localPosition = iniPos;
        // The rise is relative to iniPos, so each tip moves UpDic (30 units up by default) from
        // where it was placed.
        show2 = DOTween.To(() => { return transform.localPosition; }, x => { transform.localPosition = x; }, transform.localPosition + UpDic, time1);
        group.alpha = 1f;
        hide = DOTween.To(() => { return group.alpha; }, x => { group.alpha = x; }, 0f, time3).OnComplete(StartHide);


        seq = DOTween.Sequence();
        // With the defaults, scale and rise run together from 0 to 0.7 s, the tip holds until 1.7
        // s, and it fades until 2.2 s; time2 is the hold and time3 the fade.
        seq.Append(show).Insert(0, show2).AppendInterval(time2).Append(hide).Play();
    }

    private void StartHide()
    {
        gameObject.SetActive(false);
    }
}
