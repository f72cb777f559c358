using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lucky slot window ("TriggerWin" prefab): drives its SlotTrigger reels. A spin lands every
/// reel on the same item, so a full row shows the multiplier.
/// </summary>
public class TriggerWin : MonoBehaviour
{
    public int slotNum;
    public TriggerResultShow triggerResultShow;
    // Played when the row has landed.
    public Animation endAni;

    // Reel motion: speed gain per frame, top and landing speeds (px/s), run time of the first reel
    // and the delay between reels stopping.
    public float accelerat = 60f;
    public float angleSpeed = 2400f;
    public float minSpeed = 600f;
    public float autoStopTime = 1.5f;
    public float stopInterval = 0.5f;

    private SlotTrigger[] slotTriggers;
    private List<SlotItem> slotItemLis;

    void Awake()
    {
        slotTriggers = GetComponentsInChildren<SlotTrigger>();
        slotNum = slotTriggers.Length;
    }

    public void Initial(List<SlotItem> slotItemLis, Action<int, SlotItem> onResult)
    {
        this.slotItemLis = slotItemLis;
        for (int i = 0; i < slotNum; i++)
        {
            SlotTrigger reel = slotTriggers[i];
            reel.index = i;
            reel.accelerat = accelerat;
            reel.angleSpeed = angleSpeed;
            reel.minSpeed = minSpeed;
            reel.autoStopTime = autoStopTime + stopInterval * i;
            reel.Initial(slotItemLis, onResult);
        }
    }

    public void ShowUI()
    {
        gameObject.SetActive(true);
        triggerResultShow.Initial();
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }

    public void PlayeEndAni()
    {
        endAni.Play(endAni.clip.name);
    }

    public void StartRotate(int index, int resultsID)
    {
        slotTriggers[index].StartRotate(resultsID);
    }

    public void StartAllRotate()
    {
        int resultsID = UnityEngine.Random.Range(0, slotItemLis.Count);
        for (int i = 0; i < slotNum; i++)
        {
            StartRotate(i, resultsID);
        }
    }

    public void StopRoate(int index)
    {
        slotTriggers[index].StopRoate();
    }

    public void StopAllRotate()
    {
        for (int i = 0; i < slotNum; i++)
        {
            StopRoate(i);
        }
    }
}
