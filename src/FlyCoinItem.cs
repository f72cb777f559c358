/*
 * Runs one coin's two-stage flight as a tween sequence: ease out to a burst point, then ease in to
 * the end point. When the sequence completes, the coin deactivates and hands itself back through
 * the stored callback.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class FlyCoinItem : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 firtPos;
    public Vector3 endPod;

    public float startTime;
    public float time1;
    public float endTime;

    private Action<FlyCoinItem> callBack;

    public void Initial(Vector3 start, Vector3 first, Vector3 end
            , float startTime, float time1, float endTime, Action<FlyCoinItem> callBack)
    {
        gameObject.SetActive(true);
        startPos = start;
        firtPos = first;
        endPod = end;

        this.startTime = startTime;
        this.time1 = time1;
        this.endTime = endTime;
        this.callBack = callBack;

        // The coin jumps to the start point before the tweens are built, so a reused item does not
        // animate from wherever its last flight ended.
        transform.localPosition = startPos;

        // Durations are differences of the absolute times: with startTime 10, time1 10.6 and
        // endTime 11.2, each stage lasts 0.6 s.
        Tweener s1 = DOTween.To(() => { return transform.localPosition; }, x => { transform.localPosition = x; }, first, time1 - startTime)
            .SetEase(Ease.OutQuint);
        Tweener s2 = DOTween.To(() => { return transform.localPosition; }, x => { transform.localPosition = x; }, endPod, endTime - time1)
            .SetEase(Ease.InQuad);

        DOTween.Sequence().Append(s1).Append(s2).OnComplete(HideCoint).Play();
    }

    public void HideCoint()
    {
        gameObject.SetActive(false);

        // The coin is deactivated before the callback, so an item waiting in the pool stays hidden
        // until Initial runs again.
        callBack(this);
    }
}
