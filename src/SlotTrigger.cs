/*
 * Drives one vertical reel of three recycled cells that scroll down through a list of items and
 * come to rest with a chosen item in the middle cell. Each frame, Update runs a timer, a speed
 * phase and a settle phase, and triggerEnum decides which of them act. StartRotate moves the reel
 * from standby to run, and StopRoate, called directly or by the timer, moves it to cut. Slowing
 * down then leads to slide, and the settle returns the reel to standby through TheEnd. Initial
 * must run after Awake and before StartRotate, because it supplies the item list and the cell
 * transforms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SlotTrigger : MonoBehaviour
{
	/// <summary>
	/// Per-frame change to speedTmp; StartRotate makes it positive and StopRoate makes it negative,
	/// so its sign separates speeding up from slowing down.
	/// </summary>
	internal float accelerat;
	internal float angleSpeed;
	/// <summary>
	/// Seconds after StartRotate at which the timer stops the reel by itself; zero or less turns
	/// the timer off.
	/// </summary>
	internal float autoStopTime;
	/// <summary>
	/// Index into slotCells of the cell now at the bottom, which is the next one moved to the top;
	/// it counts down 2, 1, 0, 2.
	/// </summary>
	private int cellIndex;
	private RectTransform[] cellRt;
	private RectTransform contentTf;
	internal int index;
    /// <summary>
    /// Index in slotItemLis of the item that the next recycled cell will show.
    /// </summary>
    private int itemIndex;
    public List<SlotItem> slotItemLis = new List<SlotItem>();
    public Action<int, SlotItem> OnResult;
    internal float minSpeed;
    internal SlotCell[] slotCells;
    private float speedTmp;
    private float timer;
	internal TriggerMgr.TriggerEnum triggerEnum;
    private bool isAutoStop = true;
	/// <summary>
	/// Counts cells recycled during slide; the first recycle shows the result, and the settle
	/// starts after the second.
	/// </summary>
	private int slideIndex = 0;
	private VerticalLayoutGroup verticalLayoutGroup;
	private bool isGetResult = false;

	private int resultsID;
	public event Action<int> OnCut;
	public event Action<int> OnResults;

	private void Awake()
	{
		contentTf = transform.Find("Content").GetComponent<RectTransform>();
		verticalLayoutGroup = contentTf.GetComponent<VerticalLayoutGroup>();
		slotCells = new SlotCell[3];
		for (int i = 0; i < slotCells.Length; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(GS2Runner.LoadRes<GameObject>("AssetLib/TriggerWin/SlotItem.prefab"));
			gameObject.transform.SetParent(contentTf);
			slotCells[i] = gameObject.GetComponent<SlotCell>();
		}
	}

    public void Initial(List<SlotItem> slotItemLis, Action<int, SlotItem> action)
    {
        OnResult = action;
        // The bottom cell (2) is recycled first and gets item 2, which continues the order set
        // below: the middle cell holds item 0 and the top cell holds item 1.
        cellIndex = 2;
        itemIndex = 2;
        // With fewer than three items the list is not taken: the cells, the list and the state stay
        // as they were.
        if (slotItemLis.Count < 3)
        {
            Debug.LogError("数据量不能小于三个");
            return;
        }
        this.slotItemLis = slotItemLis;
        slotCells[0].UpdateCell(slotItemLis[1]);
        slotCells[1].UpdateCell(slotItemLis[0]);
        slotCells[2].UpdateCell(slotItemLis[slotItemLis.Count - 1]);
        cellRt = new RectTransform[slotCells.Length];
        for (int i = 0; i < slotCells.Length; i++)
        {
            cellRt[i] = slotCells[i].GetComponent<RectTransform>();
        }
        triggerEnum = TriggerMgr.TriggerEnum.standby;
        Debug.Log("滑轮ID:"+index+ "进入待机状态");
    }
    void Update()
    {
        Timer();
        Rolling();
        Slideing();
    }

    void Timer()
    {
        if (!isAutoStop)
        {
            return;
        }
        if(autoStopTime <= 0)
        {
            return;
        }
        // The timer also counts outside run, but StopRoate ignores every state except run, and
        // StartRotate resets the timer to zero.
        timer += Time.deltaTime;
        if (timer >= autoStopTime)
        {
            StopRoate();
        }
    }
    void Rolling()
    {
        if (triggerEnum != TriggerMgr.TriggerEnum.run && triggerEnum != TriggerMgr.TriggerEnum.cut)
        {
            return;
        }
        // The change is applied per frame and is not scaled by Time.deltaTime.
        speedTmp += accelerat;
        if(speedTmp >= angleSpeed)
        {
            speedTmp = angleSpeed;
        }
        // Once speed has fallen to minSpeed, the reel keeps that speed and hands over to Slideing.
        // With accelerat at zero this also holds in run, so the reel goes straight to slide.
        if(accelerat <= 0 && speedTmp <= minSpeed)
        {
            speedTmp = minSpeed; 
            triggerEnum = TriggerMgr.TriggerEnum.slide;
            Debug.Log("滑轮ID:" + index + "进入滑行状态");
            return;
        }

        UpdatePos();

    }

    void UpdatePos()
    {
        contentTf.Translate(Vector3.down * speedTmp * Time.deltaTime);
        // When the content has moved down half a cell plus half the spacing, the bottom cell moves
        // to the top and the content is pushed up by one cell plus the spacing, so the cells keep
        // their places on screen. Example: with height 100 and spacing 10, the switch happens at y
        // ≤ -55, and y = -57 becomes 53.
        if (contentTf.anchoredPosition.y <= -cellRt[cellIndex].rect.height / 2 - verticalLayoutGroup.spacing / 2)
        {
            cellRt[cellIndex].anchoredPosition = new Vector2(cellRt[cellIndex].anchoredPosition.x, -cellRt[cellIndex].rect.height / 2);
            // Putting the cell first in the VerticalLayoutGroup order is what places it at the
            // top.
            cellRt[cellIndex].SetAsFirstSibling();
            UpdateCellData(slotCells[cellIndex], slotItemLis[itemIndex]);
            contentTf.anchoredPosition = new Vector2(contentTf.anchoredPosition.x, contentTf.anchoredPosition.y + cellRt[cellIndex].rect.height + verticalLayoutGroup.spacing);
        }
    }

	void Slideing()
	{
		if(triggerEnum != TriggerMgr.TriggerEnum.slide)
		{
			return;
		}
		// After the second recycle the content sits above zero; it keeps moving down and snaps to
		// exactly zero, which leaves the result item in the middle cell.
		if(contentTf.anchoredPosition.y > 0 && slideIndex == 2)
		{ 
			contentTf.Translate(Vector3.down * speedTmp * Time.deltaTime);
			if(contentTf.anchoredPosition.y <= 0)
			{
				contentTf.anchoredPosition = Vector2.zero;
				triggerEnum = TriggerMgr.TriggerEnum.results;
				Debug.Log("滑轮ID:" + index + "处于获取结果状态");
				TheEnd();
			}
		}
		else
		{
			contentTf.Translate(Vector3.down * speedTmp * Time.deltaTime);
			if(contentTf.anchoredPosition.y <= -cellRt[cellIndex].rect.height / 2 - verticalLayoutGroup.spacing / 2)
			{
				// On the first recycle the next item is replaced by resultsID, so the top cell
				// shows the result; the second recycle puts resultsID + 1 above it and pushes the
				// result into the middle.
				if(slideIndex == 0 && itemIndex != resultsID)
				{
					itemIndex = resultsID;
				}
				cellRt[cellIndex].anchoredPosition = new Vector2(cellRt[cellIndex].anchoredPosition.x, -cellRt[cellIndex].rect.height / 2);
				cellRt[cellIndex].SetAsFirstSibling();
				UpdateCellData(slotCells[cellIndex], slotItemLis[itemIndex]);
				contentTf.anchoredPosition = new Vector2(contentTf.anchoredPosition.x, contentTf.anchoredPosition.y + cellRt[cellIndex].rect.height + verticalLayoutGroup.spacing);
				slideIndex ++;
			}
		}
	}

    private void UpdateCellData(SlotCell slotCell,SlotItem slotItem)
    {
        slotCell.UpdateCell(slotItem);
        // Wraps to 0 past the last item, so with 5 items index 4 is followed by 0.
        itemIndex++;
        if (itemIndex >= slotItemLis.Count)
        {
            itemIndex = 0;
        }
        // The cell just moved to the top was the bottom one, so the cell that was above it is now
        // at the bottom.
        cellIndex--;
        if (cellIndex < 0)
        {
            cellIndex = slotCells.Length - 1;
        }
    }

    /// <summary>
    /// Works only from standby. resultsID is later used as an index into slotItemLis, so it must
    /// lie within the list.
    /// </summary>
    public void StartRotate(int resultsID)
    {
        if(triggerEnum != TriggerMgr.TriggerEnum.standby)
        {
            Debug.Log("滑轮DI:"+ index + "没有处于待机状态");
            return;
        }
        timer = 0;
        slideIndex = 0;
        isGetResult = false;
        accelerat = Math.Abs(accelerat);
        isAutoStop = true;
        speedTmp = 0;
        Debug.Log("滑轮ID:" + index+ "指定结果为:" + resultsID);
        this.resultsID = resultsID;
        triggerEnum = TriggerMgr.TriggerEnum.run;
        Debug.Log("滑轮ID:" + index + "进入旋转状态");
    }

    /// <summary>
    /// Acts only in run; it turns the timer off so the timer cannot fire again.
    /// </summary>
    public void StopRoate()
    {
		if(triggerEnum != TriggerMgr.TriggerEnum.run)
		{
			return;
		}
		isAutoStop = false;
        accelerat = -Math.Abs(accelerat);
        triggerEnum = TriggerMgr.TriggerEnum.cut;
		OnCut?.Invoke(index);
        Debug.Log("滑轮ID:" + index + "进入减速状态");
	}

	/// <summary>
	/// Raises OnResults, then OnResult with the item at resultsID, and returns to standby so
	/// StartRotate can run again.
	/// </summary>
	void TheEnd()
	{
		OnResults?.Invoke(index);
        OnResult?.Invoke(index, slotItemLis[resultsID]);
		triggerEnum = TriggerMgr.TriggerEnum.standby;
        Debug.Log("滑轮ID:" + index + "进入待机状态");
    }
    public object GetResult()
    {
        return slotItemLis[resultsID];
    }
}
