/*
 * Builds the item list from the SlotItem table, sorted by itemID, and hands it to a TriggerWin
 * found in the scene or loaded from a prefab. Spin and stop calls are passed on to that
 * TriggerWin, and per-reel results come back through OnResult. Once every reel has reported, the
 * multiplier is shown, and HideUI later returns it through the callback given to StartAllRotate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tables;
using UnityEngine;

public class TriggerMgr
{
	private bool isInitial = false;
	public TriggerEnum state = TriggerEnum.standby;
	public int win = 0;
    /// <summary>
    /// Multiplier from the final result; it is -1 until a result arrives and is reset to -1 by
    /// Initial and ShowUI, so OnBack receives -1 if the UI is hidden early.
    /// </summary>
    int beishu = -1;
    private GameObject trigerGo;
    private TriggerWin triggerWin;
    private Dictionary<int, SlotItem> resultlisDic;
    private Action<int> OnBack;
    public enum TriggerEnum
    {
        standby, 
        run, 
        cut, 
        slide, 
        results
    }
    List<SlotItem> slotItemLis = new List<SlotItem>();
	public TriggerMgr()
	{
        foreach (SlotItemModel model in ModelManager.Instance.getModels<SlotItemModel>("SlotItem").Values)
        {
            SlotItem slotItem = new SlotItem(model.itemID, model.picPath, model.num,model.content);
            slotItemLis.Add(slotItem);
        }
        slotItemLis = slotItemLis.OrderBy(o => o.itemID).ToList();
        Initial(slotItemLis);
    }

    void Initial(List<SlotItem> slotItemLis)
    {
        beishu = -1;
        trigerGo = GameObject.Find("TriggerWin(Clone)");
        if (!trigerGo)
        {
            GS2Runner.LoadPrefab("TriggerWin", (GameObject obj) =>
            {
                trigerGo = GameObject.Instantiate(obj);
            });
        }
        triggerWin = trigerGo.GetComponent<TriggerWin>();
        triggerWin.Initial(slotItemLis,OnResult);
        state = TriggerMgr.TriggerEnum.standby;
        isInitial = true;
    }
    void OnResult(int index, SlotItem slotItem)
    {
        // resultlisDic is created in StartAllRotate, which must come first; Dictionary.Add throws
        // if the same reel index reports twice in one round.
        resultlisDic.Add(index, slotItem);
        if (resultlisDic.Count >= triggerWin.slotNum)
        {
            // Looks up by key, not by position: with slotNum 3 and reels 0, 1 and 2 reporting, key
            // 2 gives the last reel's item.
            SlotItem slotItemTmp = resultlisDic[resultlisDic.Count - 1];
			Debug.Log("得到:" + slotItemTmp.num + "倍奖励");
            beishu = slotItemTmp.num;
			triggerWin.triggerResultShow.ShowResult(slotItemTmp.num);
			triggerWin.PlayeEndAni();
            // HideUI also sends beishu to OnBack.
            vp_Timer.In(4, HideUI);

        }
    }
    public void Release()
    {
        GameObject.Destroy(trigerGo);
        // Cleared so that the next ShowUI builds the TriggerWin again.
        isInitial = false;
    }
    public void ShowUI()
    {
		if (!isInitial)
		{
            Initial(slotItemLis);
        }
        beishu = -1;
		triggerWin.ShowUI();
	}
    public void HideUI()
    {
        OnBack?.Invoke(beishu);
        triggerWin.HideUI();
    }

    public void StartRotate(int index,int resultsID)
    {
        triggerWin.StartRotate(index, resultsID);       
    }

    public void StartAllRotate(Action<int> back)
    {
        OnBack = back;
        resultlisDic = new Dictionary<int, SlotItem>();
        triggerWin.StartAllRotate();
    }

    public void StopRoate(int index)
    {
        triggerWin.StopRoate(index);
    }

    public void StopAllRotate()
    {
        triggerWin.StopAllRotate();
    }
	//获取当前的状态
	public TriggerEnum GetState()
	{
		return state;
	}
}
