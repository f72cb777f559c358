/*
 * Keeps the merge board: slot transforms under one root, item transforms under another, and the
 * saved strings that rebuild them. Init collects existing children, spawns slots from CSV data for
 * the player's level and respawns saved items, then snaps items onto slots by index after a short
 * timer. CreateNewSlotByNum and AddNewSlot first record each item's slot index, then destroy and
 * respawn the slots, and re-apply the indices once the last slot has loaded. CheckItem merges or
 * swaps the two static items, and the Save methods write ItemList and PlaceList back to
 * GamePlayerInfo as '#'-separated strings.
 */
using DG.Tweening;
using Sirenix.Utilities;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class SlotDataMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first instance; any later instance destroys itself.
    /// </summary>
    private static SlotDataMgr instance;
    public static SlotDataMgr Instance
    {
        get { return GetInstance(); }
    }

    //放置item的点
    public Transform PlaceTrans;
    //放置item的父节点
    public Transform ItemTrans;
    //开始移动的item
    public static Item MoveItem;
    //被交换位置的物体
    public static Item ChangeItem;
    //pos点
    public List<Transform> PlaceList = new List<Transform>(); 
    /// <summary>
    /// Every item on the board, in one order. The saved level, position and type strings and
    /// ItemPosIndexList all use this same index, so entry i in each describes the same item.
    /// </summary>
    public List<Transform> ItemList = new List<Transform>(); 

    /// <summary>
    /// Spawn position shared by AddItemByPosAndLevel, FindPlaceAndAddItemByLevel and DoAnimation,
    /// which reads it as the landing point.
    /// </summary>
    private Vector3 tempV3;
    /// <summary>
    /// Last spawned item; DoAnimation moves this object.
    /// </summary>
    private GameObject tempObj;
    private bool isCanFind = true;

    /// <summary>
    /// Returns the existing instance, or creates a GameObject named PingPongPlace that carries this
    /// component. Adding the component runs Awake, which stores it in instance, so later calls
    /// reuse it.
    /// </summary>
    private static SlotDataMgr GetInstance()
    {
        if (instance)
        {
            return instance;
        }
        GameObject me = new GameObject("PingPongPlace", typeof(SlotDataMgr));
        return me.GetComponent<SlotDataMgr>();
    }

    private void Awake()
    {
        // A second copy destroys its own GameObject at once, so only the first stays as instance.
        if (instance != null)
        {
            Object.DestroyImmediate(gameObject);
            return;
        }
        instance = this;
    }

    private void Start()
    {

    }

    /// <summary>
    /// Empties both lists so that Init can rebuild them without duplicates when it is called again.
    /// </summary>
    private void ChearListData()
    {
        if (PlaceList != null)
        {
            PlaceList.Clear();
        }

        if (ItemList != null)
        {
            ItemList.Clear();
        }
    }


    /// <summary>
    /// Needs active scene objects named CircleBirdPlaceRoot and CircleBirdItemRoot, because both
    /// are looked up with GameObject.Find.
    /// </summary>
    public void Init()
    {
        ChearListData();
        PlaceTrans = GameObject.Find("CircleBirdPlaceRoot").transform;
        foreach (Transform child in PlaceTrans)
        {
            PlaceList.Add(child);
        }
        ItemTrans = GameObject.Find("CircleBirdItemRoot").transform;
        foreach (Transform child in ItemTrans)
        {
            ItemList.Add(child);
        }
        InitSlotPos();

        InitItemPosAndLevel();

        // Deferred by 0.01 s, after the slot and item loads above have been started; it does
        // nothing while ItemPosIndexList is empty.
        vp_Timer.In(0.01f, ChangeItemPosBySlotIndex);
    }
    /// <summary>
    /// Works on the static MoveItem (the item that started moving) and ChangeItem (the item it
    /// landed on); if either is missing, nothing happens.
    /// </summary>
    public static void CheckItem()
    {
        if (!MoveItem || !ChangeItem)
        {
            return;
        }

        // Level 30 items neither merge nor swap.
        if (MoveItem.transform.GetComponent<Item>().level == 30)
        {
            return;
        }
        //如果相同，则把移动的物体这个物体删除，然后升级被交换的物体
        if (MoveItem.level == ChangeItem.level && MoveItem._effectType == ChangeItem._effectType)
        {
            // Dropping an item on itself counts as a match, but the item must not delete itself.
            if (MoveItem == ChangeItem)
            {
                return;
            }
            // The item leaves ItemList before it is destroyed, so the save methods and slot checks
            // no longer see it; the target then gains a level.
            Instance.RemoveItem(MoveItem.transform);
            Destroy(MoveItem.gameObject);
            ChangeItem.UpLevel();
            return;
        }
        //如果不同，则交换位置
        MoveItem.transform.position = ChangeItem.transform.position;
        ChangeItem.originalV3 = ChangeItem.transform.position = MoveItem.originalV3;
        MoveItem.originalV3 = MoveItem.transform.position;
    }
    /// <summary>
    /// 创建关卡界面小球点位
    /// </summary>
    private void InitSlotPos()
    {
        CreateSlotByCsv();
    }
    /// <summary>
    /// 在本地数据中获取pos位置信息 生成物体
    /// </summary>
    private void InitItemPosAndLevel()
    {
        // Nothing is spawned on first play, when no saved position key exists, or when the saved
        // position string is empty.
        if (!PlayerPrefs.HasKey("Player.MergeItemPosList"))
        {
            return;
        }
        if (SingletonBehaviour<GamePlayerInfo>.Instance.MergeItemPosList == "")
        {
            return;
        }
        CreateItemByData();

    }

    private void CreateItemByData()
    {
        // The three strings are parallel lists written by SaveItemLevelList, SaveItemPosList and
        // SaveItemTypeList, and entry i in each belongs to the same item. For example, levels
        // "2#3", positions "1.5,-2#40,8" and types "1#1" give a level 2 item at (1.5,-2) and a
        // level 3 item at (40,8).
        string[] lvArray = SingletonBehaviour<GamePlayerInfo>.Instance.MergeItemLevelList.Split('#');
        string[] posStrArray = SingletonBehaviour<GamePlayerInfo>.Instance.MergeItemPosList.Split('#');
        string[] typeArray = SingletonBehaviour<GamePlayerInfo>.Instance.MergeItemTypeList.Split('#');

        for (int i = 0; i < lvArray.Length; i++)
        {
            string[] strPosArray = posStrArray[i].Split(',');
            // Positions are world coordinates parsed with the invariant culture, matching how
            // SaveItemPosList writes them; z is always 0.
            Vector3 v3 = new Vector3(float.Parse(strPosArray[0], CultureInfo.InvariantCulture), float.Parse(strPosArray[1], CultureInfo.InvariantCulture), 0f);
            // Values are copied into locals on each iteration, so each load callback uses its own
            // item's data.
            int lvv = int.Parse(lvArray[i]);
            PlayerEffectType type = (PlayerEffectType)int.Parse(typeArray[i]);
            GS2Runner.LoadPrefab("PingpongItem",
                         (obj) =>
                         {
                             GameObject go = Instantiate(obj);
                             go.GetComponent<Item>().SetLevel(lvv);
                             go.GetComponent<Item>()._effectType = type;
                             tempObj = go;
                             ItemList.Add(go.transform);
                             // The item is parented with worldPositionStays false and then placed
                             // by world position, so the saved world point is where it ends up.
                             go.transform.SetParent(ItemTrans, false);
                             go.GetComponent<Item>().SetOriginalPos(v3);
                             go.transform.position = v3 ;
                         });
        }
    }
    private void CreateSlotByCsv()
    {
        // The player's highest playable level indexes the level table, and that row's
        // MergeSlotUnlock value selects the slot layout.
        int levelnum = SingletonBehaviour<GamePlayerInfo>.Instance.PlayerMaxCanPlayLevel;
        int idx = LevelDataManagerCsv.instance.GetLevelDataList()[levelnum].MergeSlotUnlock;
        // The layout is '#'-separated "x,y" pairs; an entry whose x is "0" makes no slot.
        string[] PosArray = MergeSlotDataManagerCsv.instance.GetPosListByNum(idx).Split('#');
        foreach (string str in PosArray)
        {
            string[] strPosArray = str.Split(',');
            if (strPosArray[0] != "0")
            {
                GS2Runner.LoadPrefab("Place",
                (obj) =>
                {
                    GameObject go = Instantiate(obj);
                    go.transform.SetParent(PlaceTrans);
                    go.transform.localScale = new Vector3(1, 1, 1);
                    (go.transform as RectTransform).anchoredPosition= new Vector3(float.Parse(strPosArray[0]), float.Parse(strPosArray[1]), 0f);
                    PlaceList.Add(go.transform);
                });
            }
        }
    }
    /// <summary>
    /// Rebuilds slots from the saved MergeSlotPosList and places each by localPosition, the same
    /// space SaveSlotPostlist writes.
    /// </summary>
    private void CreateSlotByData()
    {
        string[] posArray = SingletonBehaviour<GamePlayerInfo>.Instance.MergeSlotPosList.Split('#');
        foreach (string str in posArray)
        {
            string[] strPosArray = str.Split(',');
            if (strPosArray[0] != "0")
            {
                GS2Runner.LoadPrefab("Place",
                (obj) =>
                {
                    GameObject go = Instantiate(obj);
                    go.transform.SetParent(PlaceTrans);
                    go.transform.localScale = new Vector3(1, 1, 1);
                    go.transform.localPosition = new Vector3(float.Parse(strPosArray[0], CultureInfo.InvariantCulture), float.Parse(strPosArray[1], CultureInfo.InvariantCulture), 0f);
                    PlaceList.Add(go.transform);
                });
            }
        }
    }
    /// <summary>
    /// Joins each slot's local x,y with '#' and adds no trailing separator. For example, slots at
    /// (10,20) and (30,40) give "10,20#30,40"; an empty list gives an empty string.
    /// </summary>
    public void SaveSlotPostlist()
    {
        string _str = "";
        for (int i = 0; i < PlaceList.Count; i++)
        {
            string str = PlaceList[i].transform.localPosition.x.ToString(CultureInfo.InvariantCulture) + "," + PlaceList[i].transform.localPosition.y.ToString(CultureInfo.InvariantCulture);
            if (i != PlaceList.Count - 1)
            {
                str = str + "#";
            }
            _str = _str + str;
        }
        SingletonBehaviour<GamePlayerInfo>.Instance.MergeSlotPosList = _str;
    }
    /// <summary>
    /// Writes item levels in ItemList order; for example, levels 1, 4 and 2 give "1#4#2".
    /// </summary>
    public void SaveItemLevelList()
    {
        string _str = "";
        for (int i = 0; i < ItemList.Count; i++)
        {
            int vv = ItemList[i].transform.GetComponent<Item>().level;
            if (i != ItemList.Count - 1)
            {
                string str = vv + "#";
                _str = _str + str;
            }
            else
            {
                _str = _str + vv;
            }
        }
        SingletonBehaviour<GamePlayerInfo>.Instance.MergeItemLevelList = _str;
    }
    /// <summary>
    /// Stores world positions, unlike SaveSlotPostlist, because CreateItemByData restores items by
    /// world position.
    /// </summary>
    public void SaveItemPosList()
    {
        string _str = "";
        for (int i = 0; i < ItemList.Count; i++)
        {
            string str = ItemList[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + ItemList[i].transform.position.y.ToString(CultureInfo.InvariantCulture);
            if (i != ItemList.Count - 1)
            {
                str = str + "#";
            }
            _str = _str + str;
        }
        SingletonBehaviour<GamePlayerInfo>.Instance.MergeItemPosList = _str;
    }
    /// <summary>
    /// Stores each item's effect type as its integer value, in ItemList order.
    /// </summary>
    public void SaveItemTypeList()
    {
        string _str = "";
        for (int i = 0; i < ItemList.Count; i++)
        {
            int vv = (int)ItemList[i].transform.GetComponent<Item>()._effectType;
            if (i != ItemList.Count - 1)
            {
                string str = vv + "#";
                _str = _str + str;
            }
            else
            {
                _str = _str + vv;
            }
        }
        SingletonBehaviour<GamePlayerInfo>.Instance.MergeItemTypeList = _str;
    }

    /// <summary>
    /// 保存当前物体在PlaceList中的位置（0-15）
    /// </summary>
    public void SaveCurrentItemPosIndex()
    {
        // Reuses the list when it has entries; otherwise creates a fresh one.
        if (ItemPosIndexList.IsNullOrEmpty())
        {
            ItemPosIndexList = new List<int>();
        }
        else
        {
            ItemPosIndexList.Clear();
        }
        // One index per item, in ItemList order, as ChangeItemPosBySlotIndex pairs them.
        foreach (Transform t in ItemList)
        {
            // Each item maps to the first slot within 1 unit on both x and y; FindIndex gives -1
            // when no slot is that close.
            ItemPosIndexList.Add(PlaceList.FindIndex(p => Mathf.Abs(p.position.x - t.position.x) <= 1f && Mathf.Abs(p.position.y - t.position.y) <= 1f));
        }
    }
    /// <summary>
    /// Slot index for each item, parallel to ItemList; it is filled before slots are rebuilt and
    /// read by ChangeItemPosBySlotIndex.
    /// </summary>
    public List<int> ItemPosIndexList;
    /// <summary>
    /// 滑动式创建格子
    /// </summary>
    /// <param name="slotNum"></param>
    public void CreateNewSlotByNum(int slotNum)
    {
        // Indices must be taken while the old slots still exist, since they are destroyed next.
        SaveCurrentItemPosIndex();
        foreach (Transform child in PlaceTrans)
        {
            // Destroy removes the old slots at the end of the frame, but PlaceList is cleared at
            // once, so new slots are counted from zero.
            Destroy(child.gameObject);
        }
        PlaceList.Clear();

        string[] PosArray = MergeSlotDataManagerCsv.instance.GetPosListByNum(slotNum).Split('#');
        foreach (string str in PosArray)
        {
            string[] strPosArray = str.Split(',');
            if (strPosArray[0] != "0")
            {
                GS2Runner.LoadPrefab("Place",
                (obj) =>
                {
                    GameObject go = Instantiate(obj);
                    go.transform.SetParent(PlaceTrans);
                    (go.transform as RectTransform).anchoredPosition = new Vector3(float.Parse(strPosArray[0]), float.Parse(strPosArray[1]), 0f);
                    PlaceList.Add(go.transform);
                    // Once PlaceList reaches slotNum entries, items are moved back onto their
                    // recorded slot indices after 0.01 s.
                    if (PlaceList.Count == slotNum)
                    {
                        vp_Timer.In(0.01f, ChangeItemPosBySlotIndex);
                    }
                });
            }
        }
        
        // Saves whichever slots PlaceList holds at the moment this line runs.
        Instance.SaveSlotPostlist();
    }


    public void AddNewSlot()
    {
        // The target count is taken before PlaceList is cleared; for example, with 6 slots the
        // layout for 7 is loaded.
        int newCount = PlaceList.Count + 1;
        SaveCurrentItemPosIndex();

        foreach (Transform child in PlaceTrans)
        {
            Destroy(child.gameObject);
        }
        PlaceList.Clear();

        string[] PosArray = MergeSlotDataManagerCsv.instance.GetPosListByNum(newCount).Split('#');
        foreach (string str in PosArray)
        {
            string[] strPosArray = str.Split(',');
            if (strPosArray[0] != "0")
            {
                GS2Runner.LoadPrefab("Place",
                    (obj) =>
                    {
                        GameObject go = Instantiate(obj);
                        go.transform.SetParent(PlaceTrans);
                        (go.transform as RectTransform).anchoredPosition = new Vector3(float.Parse(strPosArray[0]), float.Parse(strPosArray[1]), 0f);
                        PlaceList.Add(go.transform);
                        // Repositioning waits until all newCount slots exist, so every recorded
                        // index can be looked up.
                        if (PlaceList.Count == newCount)
                        {
                            vp_Timer.In(0.01f, ChangeItemPosBySlotIndex);
                        }
                    });
            }
        }

        Instance.SaveSlotPostlist();
    }

    /// <summary>
    /// Moves ItemList[i] to the world position of slot ItemPosIndexList[i] and makes that its
    /// resting point for later swaps; it skips the work when either list is empty.
    /// </summary>
    private void ChangeItemPosBySlotIndex()
    {
        if (ItemPosIndexList.IsNullOrEmpty())
        {
            return;
        }
        if (ItemList.IsNullOrEmpty())
        {
            return;
        }
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].position = PlaceList[ItemPosIndexList[i]].position;
            ItemList[i].GetComponent<Item>().SetOriginalPos(ItemList[i].position);
        }
    }

    public List<Transform> GetPlaceList()
    {
        return PlaceList;
    }

    /// <summary>
    /// 检查位置中有没有小球，数据为Transform
    /// </summary>
    /// <param name="trans"></param>
    /// <returns></returns>
    public bool CheckPlaceHasItem(Transform trans)
    {
        // A slot counts as occupied when any item lies within 1 unit of it on both x and y, so
        // small offsets after dragging still match.
        foreach (Transform t in ItemList)
        {
            if (Mathf.Abs(trans.position.x - t.position.x) <= 1f && Mathf.Abs(trans.position.y - t.position.y) <= 1f)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 移除物体信息
    /// </summary>
    /// <param name="trans"></param>
    public void RemoveItem(Transform trans)
    {
        // The loop breaks right after Remove, because continuing to enumerate a list changed
        // during foreach throws.
        foreach (Transform t in ItemList)
        {
            if (trans == t)
            {
                ItemList.Remove(t);
                break;
            }
        }
    }
    /// <summary>
    /// 寻找一个空位置
    /// </summary>
    /// <returns></returns>
    public bool FindPlaceAndAddItemByLevel(int type = 1, int level = 1)
    {
        // Fills the first empty slot in PlaceList order. It returns true as soon as the load is
        // requested, before the item exists, and returns false when every slot is taken.
        foreach (Transform trans in PlaceList)
        {
            if (!CheckPlaceHasItem(trans))
            {
                tempV3 = trans.position;
                Vector3 v3 = tempV3; // the callback may run after another call has moved tempV3
                GS2Runner.LoadPrefab("PingpongItem",
                        (obj) =>
                        {
                            GameObject go = Instantiate(obj);
                            go.GetComponent<Item>().SetLevel(level);
                            go.GetComponent<Item>()._effectType = (PlayerEffectType)type;
                            tempObj = go;
                            ItemList.Add(go.transform);
                            go.transform.SetParent(ItemTrans, false);
                            go.GetComponent<Item>().SetOriginalPos(v3);
                            go.transform.position = v3;
                        });
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Drops the item in tempObj from 800 units above tempV3 down to tempV3.y over 0.1
    /// s.
    /// </summary>
    private void DoAnimation()
    {
        // The item is placed 800 units up first, so DOMoveY tweens the fall down to the target
        // height.
        tempObj.transform.position = tempV3 + Vector3.up * 800f;
        tempObj.transform.DOMoveY(tempV3.y, 0.1f); ;
    }

    /// <summary>
    /// 获取空位置数量
    /// </summary>
    /// <returns></returns>
    public int GetEmptyPlaceNum()
    {
        // Counts slots with no item within 1 unit; each slot is checked against every item.
        int emptyPlaceNum = 0;
        foreach (Transform trans in PlaceList)
        {
            if (!CheckPlaceHasItem(trans))
            {
                emptyPlaceNum++;
            }
        }
        return emptyPlaceNum;
    }
    /// <summary>
    /// 获取空位置的Pos数据
    /// </summary>
    /// <returns></returns>
    public List<Vector3> GetEmptyPlacePosList()
    {
        // World positions of empty slots, in PlaceList order; the list is empty when the board is
        // full.
        List<Vector3> posList = new List<Vector3>();
        foreach (Transform trans in PlaceList)
        {
            if (!CheckPlaceHasItem(trans))
            {
                posList.Add(trans.position);
            }
        }
        return posList;
    }
    /// <summary>
    /// 显示某个 合成要求下 多个槽
    /// </summary>
    /// <param name="level"></param>
    /// <param name="type"></param>
    public void ShowAllFrame(int level, PlayerEffectType type)
    {
        // Matches items by both level and effect type, the same pair CheckItem requires for a
        // merge.
        List<Transform> itemTransList = new List<Transform>();
        foreach (Transform transform in ItemList)
        {
            Item item = transform.GetComponent<Item>();
            if (item.level == level && item._effectType == type)
            {
                itemTransList.Add(transform);
            }
        }
        foreach (Transform t in itemTransList)
        {
            // Each matched item's slot is outlined and kept in TempFrameList so HideAllFrame can
            // stop it; a null is stored when no slot shares the item's position.
            TempFrameList.Add(ShowFrameByPos(t));
        }
    }
    /// <summary>
    /// 隐藏所有动态槽
    /// </summary>
    public void HideAllFrame()
    {
        if (TempFrameList == null)
        {
            return;
        }

        foreach (Transform trans in TempFrameList)
        {
            // Entries may be null from ShowFrameByPos, or may be destroyed slots, which compare
            // equal to null in Unity.
            if (trans == null)
                continue;
            trans.GetComponent<Animation>().Stop("mergeOutline");
            // Besides stopping the outline animation, this hides the slot's first child.
            trans.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示动态槽
    /// </summary>
    /// <param name="trans"></param>
    /// <returns></returns>
    private Transform ShowFrameByPos(Transform trans)
    {
        foreach (Transform t in PlaceList)
        {
            // Vector3 == compares within Unity's small tolerance, so the item must sit almost
            // exactly on the slot, unlike the 1-unit check in CheckPlaceHasItem.
            if (trans.position == t.position)
            {
                t.GetComponent<Animation>().Play("mergeOutline");
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Slots outlined by ShowAllFrame.
    /// </summary>
    private List<Transform> TempFrameList = new List<Transform>();


    /// <summary>
    /// Unlike FindPlaceAndAddItemByLevel, this does not check whether v3 is free; with
    /// isNeedAnimation set, the item drops in from above after 0.05 s.
    /// </summary>
    public void AddItemByPosAndLevel(Vector3 v3, int level = 1, int type = 1, bool isNeedAnimation = false)
    {
        GS2Runner.LoadPrefab("PingpongItem",
        (obj) =>
        {
            tempV3 = v3;
            GameObject go = Instantiate(obj);
            go.GetComponent<Item>().SetLevel(level);
            go.GetComponent<Item>()._effectType = (PlayerEffectType)type;
            tempObj = go;
            ItemList.Add(go.transform);
            go.GetComponent<Item>().SetOriginalPos(tempV3);
            go.transform.SetParent(ItemTrans, false);
            if (isNeedAnimation == true)
            {
                // DoAnimation reads tempObj and tempV3 0.05 s later, so they are set back to this
                // item first.
                vp_Timer.In(0.05f, () => { tempObj = go; tempV3 = v3; DoAnimation(); });
            }
        });
    }
}
