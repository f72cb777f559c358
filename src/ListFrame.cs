/*
 * Fetches the leaderboard entries near the player for one level, shows them in a fixed set of row
 * widgets and plays an effect when the player's rank changes for the better. GetListFarme sends
 * the request and starts a five-second timer that swaps the list for a timeout label unless it is
 * cancelled first. ListFarmeBack parses the reply, caches good replies per level, pads short lists
 * with generated entries, fills the rows and remembers the player's own row. UpName and PlayEffect
 * work on that remembered row, so they need a rendered reply first. The button opens the full rank
 * list through a RankListMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameHttps;
using Newtonsoft.Json;

public class ListFrame : MonoBehaviour
{
    private Button btn;
    private int level;
    /// <summary>
    /// Set to the same level id as level; only used to look up the cached reply when the server
    /// reports an empty session.
    /// </summary>
    private int GetListlevel;
    /// <summary>
    /// Null until a reply with errCode 0 is parsed; after padding it holds at least three entries.
    /// </summary>
    private List<ListFrameRankData> listFrameRankDatas;
    private ListFrameItem[] listFrames;
    /// <summary>
    /// Row widget and entry whose rank equals the player's rank in the last render; they keep older
    /// values if a later render has no such row.
    /// </summary>
    private ListFrameItem myListFrameItem;
    private ListFrameRankData myListFrameRankData;
    private RankListMgr rankListMgr;

    private void Awake()
    {
        // Children are found by name, so renaming them in the prefab makes these lookups fail.
        btn = transform.Find("Button").GetComponent<Button>();
        btn.onClick.AddListener(ClickBtn);
        listFrames = transform.Find("List").GetComponentsInChildren<ListFrameItem>();
        listGo = transform.Find("List").gameObject;
        paihangbangEffect = transform.Find("paihangbang").gameObject;
        shuxingshuaxinEffect = transform.Find("shuxingshuaxin").gameObject;
        timeOut = transform.Find("Text (1)").gameObject;
        // Stays disabled until a reply with errCode 0 arrives.
        btn.interactable = false;
    }

    private void ClickBtn()
    {
        // Created on the first click and reused for later clicks.
        if (rankListMgr == null)
        {
            rankListMgr = new RankListMgr();
        }

        rankListMgr.ShowUI();
    }

    public void GetListFarme(int levelID)
    {
        GetListlevel = levelID;
        listFrameRankDatas = null;
        level = levelID;
        ListFrameData listFrameData = new ListFrameData();
        listFrameData.token = GameGlobal.token;
        listFrameData.message.Add("levelId", levelID);
        listFrameData.message.Add("near", 1);
        Https.Instance.HttpsPost(listFrameData, ListFarmeBack);
        // Each call starts its own timer; only a reply with errCode 0 cancels it, so after an
        // error reply the list is still hidden five seconds later.
        vp_Timer.In(5f, NoMessageTimeout);
    }

    private void NoMessageTimeout()
    {
        if (listGo)
            listGo.SetActive(false);
        if (timeOut)
            timeOut.SetActive(true);
    }

    private void OnDestroy()
    {
        // Stops a pending timeout from firing after this object is gone.
        vp_Timer.CancelAll("NoMessageTimeout");
    }

    private void ListFarmeBack(string obj)
    {
        // The transport hands back this literal text instead of JSON when the request times out.
        if (obj.Equals("Request timeout"))
        {
            if (listGo)
                listGo.SetActive(false);
            if (timeOut)
                timeOut.SetActive(true);
            return;
        }

        if (listGo)
            listGo.SetActive(true);
        if (timeOut)
            timeOut.SetActive(false);
        var a = JsonConvert.DeserializeObject<ListFrameData>(obj);
        if (a.errCode < 0)
        {
            // Replays the reply stored for this level by SetHomeLevelRank below; only replies that
            // passed this errCode check are stored.
            if (a.err == "userSession 空")
            {
                ListFarmeBack(GamePlayerInfo.Instance.GetHomeLevelRank(GetListlevel));
                return;
            }

            Debug.LogWarning(a.err);
            return;
        }

        //返回的数据是新的，在缓存数据
        GamePlayerInfo.Instance.SetHomeLevelRank(level, obj);

        // Positive error codes are cached but change nothing on screen, and the timeout timer
        // keeps running.
        if (a.errCode == 0)
        {
            vp_Timer.CancelAll("NoMessageTimeout");
            btn.interactable = true;
            Debug.Log("获取排行榜成功");
            //ui显示数据
            var myRank = System.Convert.ToInt32(a.message["myRank"]);
            var ss = System.Convert.ToString(a.message["ranks"]);
            // The ranks value is turned back into a string and parsed a second time as a list of
            // entries.
            listFrameRankDatas = JsonConvert.DeserializeObject<List<ListFrameRankData>>(ss);

            //我没有上榜
            if (listFrameRankDatas == null || listFrameRankDatas.Count == 0)
            {
                // Empty list: two generated players at ranks 1 and 2 with the level's RankedTime,
                // then the player at myRank with time 99.99. Level id 0 reads row 1 of the level
                // table.
                listFrameRankDatas = new List<ListFrameRankData>();

                var data = new ListFrameRankData();
                data.rank = 1;
                if (GameGlobal.CurrentLevelID == 0)
                    data.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[1].RankedTime);
                else
                    data.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[GameGlobal.CurrentLevelID].RankedTime);
                // Random.Range with ints excludes the upper bound, so names run from player_1000
                // to player_9998.
                data.nickName = "player_" + Random.Range(1000, 9999);
                listFrameRankDatas.Add(data);

                var data2 = new ListFrameRankData();
                data2.rank = 2;
                if (GameGlobal.CurrentLevelID == 0)
                    data2.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[1].RankedTime);
                else
                    data2.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[GameGlobal.CurrentLevelID].RankedTime);
                data2.nickName = "player_" + Random.Range(1000, 9999);
                listFrameRankDatas.Add(data2);

                //myData
                var myData = new ListFrameRankData();
                myData.rank = myRank;
                myData.time = 99.99;
                myData.nickName = GameGlobal.nickName;
                listFrameRankDatas.Add(myData);
            }
            else if (listFrameRankDatas.Count == 1)
            {
                // The only entry is the player, so generated players fill ranks 2 and 3.
                if (listFrameRankDatas[0].rank == myRank)
                {
                    var data2 = new ListFrameRankData();
                    data2.rank = 2;
                    if (GameGlobal.CurrentLevelID == 0)
                        data2.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[1].RankedTime);
                    else
                        data2.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[GameGlobal.CurrentLevelID].RankedTime);
                    data2.nickName = "player_" + Random.Range(1000, 9999);
                    listFrameRankDatas.Add(data2);

                    var data3 = new ListFrameRankData();
                    data3.rank = 3;
                    data3.nickName = "player_" + Random.Range(1000, 9999);
                    if (GameGlobal.CurrentLevelID == 0)
                        data3.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[1].RankedTime);
                    else
                        data3.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[GameGlobal.CurrentLevelID].RankedTime);
                    listFrameRankDatas.Add(data3);
                }
                else
                {
                    // The only entry is someone else, so one generated rank 2 and the player's row
                    // are appended.
                    var data2 = new ListFrameRankData();
                    data2.rank = 2;
                    if (GameGlobal.CurrentLevelID == 0)
                        data2.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[1].RankedTime);
                    else
                        data2.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[GameGlobal.CurrentLevelID].RankedTime);
                    data2.nickName = "player_" + Random.Range(1000, 9999);
                    listFrameRankDatas.Add(data2);

                    var data3 = new ListFrameRankData();
                    data3.rank = myRank;
                    data3.nickName = GameGlobal.nickName;
                    data3.time = 99.99;
                    listFrameRankDatas.Add(data3);
                }
            }
            else if (listFrameRankDatas.Count == 2)
            {
                // Neither entry is the player: append the player's row; otherwise append a
                // generated rank 3.
                if (listFrameRankDatas[0].rank != myRank && listFrameRankDatas[1].rank != myRank)
                {
                    var data3 = new ListFrameRankData();
                    data3.rank = myRank;
                    data3.nickName = GameGlobal.nickName;
                    data3.time = 99.99;
                    listFrameRankDatas.Add(data3);
                }
                else
                {
                    var data = new ListFrameRankData();
                    data.rank = 3;
                    // Same level row choice as above: level id 0 maps to row 1.
                    data.time = double.Parse(LevelDataManagerCsv.instance.GetLevelDataList()[GameGlobal.CurrentLevelID == 0 ? 1 : GameGlobal.CurrentLevelID].RankedTime);
                    data.nickName = "player_" + Random.Range(1000, 9999);
                    listFrameRankDatas.Add(data);
                }
            }

            // Widget i shows entry i, so the list needs at least listFrames.Length entries.
            for (var i = 0; i < listFrames.Length; i++)
            {
                listFrames[i].UpItemData(myRank, listFrameRankDatas[i]);
                if (myRank == listFrameRankDatas[i].rank)
                {
                    // If several entries carry myRank, the last one wins.
                    myListFrameItem = listFrames[i];
                    myListFrameRankData = listFrameRankDatas[i];
                }
            }

            if (btn.interactable)
                PlayEffect(level, myRank);
        }
    }

    public void UpName(string name)
    {
        // Edits the remembered entry in place and redraws only that widget; passing its own rank
        // keeps the player's highlight colour.
        myListFrameRankData.nickName = name;
        myListFrameItem.UpItemData(myListFrameRankData.rank, myListFrameRankData);
    }

    #region 上榜成功效果

    private GameObject paihangbangEffect;
    private GameObject shuxingshuaxinEffect;
    private GameObject timeOut;
    private GameObject listGo;


    /// <summary>
    /// 该排名没有记录，或者新的排名比之前的高
    /// </summary>
    public void PlayEffect(int level, int myRank)
    {
        // A smaller rank number is better: a stored rank of 5 and a new rank of 3 stores 3 and
        // plays the ranking effect.
        if (myRank < GamePlayerInfo.Instance.GetLevelLastRank(level))
        {
            GamePlayerInfo.Instance.SetLevelLastRank(level, myRank);

            // Turning the object off and on again restarts the effect even if it is still active.
            paihangbangEffect.gameObject.SetActive(false);
            paihangbangEffect.gameObject.SetActive(true);
        }
        else
        {
            //数据刷新特效
            if (GamePlayerInfo.Instance.SuccessTimeChange == 1)
            {
                // The flag is cleared so the refresh effect plays once per set.
                GamePlayerInfo.Instance.SuccessTimeChange = 0;
                // Placed 2 units above the player's row, which needs myListFrameItem from a
                // render.
                shuxingshuaxinEffect.transform.position = myListFrameItem.transform.position + new Vector3(0, 2, 0);
                shuxingshuaxinEffect.gameObject.SetActive(false);
                shuxingshuaxinEffect.gameObject.SetActive(true);
            }
        }
    }

    #endregion
}
