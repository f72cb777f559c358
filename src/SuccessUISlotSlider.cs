/*
 * Shows a stored win count as an image fill out of num. ShowDataProgress draws the saved count,
 * and UpDataProgress adds one win and tweens the fill. Once a tween starts, LateUpdate keeps
 * SuccessUI's marker on the fill edge.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SuccessUISlotSlider : MonoBehaviour
{
    Image img;
    int index = 0;
    TriggerMgr triggerMgr;
    private void Awake()
    {
        img = transform.Find("Image").GetComponent<Image>();
    }

    internal void ShowDataProgress(int num)
    {
        index = GamePlayerInfo.Instance.SuccessNum;

        img.fillAmount = (float)index / (float)num;
    }

    public Action<int> OnAction;
    public void UpDataProgress(int num, Action<int> back, Action Onback)
    {
        isShowEffect = true;
        index += 1;
        // On reaching num the stored count resets to 0 while the bar still fills to the end, e.g.
        // 2 of 3 becomes 3 of 3. The lucky button appears when the tween completes.
        if (index >= num)
        {
            GamePlayerInfo.Instance.SuccessNum = 0;
        }
        else
        {
            GamePlayerInfo.Instance.SuccessNum = index;
        }
        img.DOFillAmount((float)index / (float)num, 1.0f).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (index >= num)
            {
                SuccessUI.Instance.LuckyButton.gameObject.SetActive(true);
            }
            Onback.Invoke();
        });
    }
    bool isShowEffect;
    private void LateUpdate()
    {
        if (isShowEffect)
        {
            SuccessUI.Instance.SetEffectTransPos(img.fillAmount);
        }
    }
}
