using System;
using System.Collections.Generic;
using GameHttps;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Full leaderboard of one level: the ranked rows in a loop list of RankListItem, the player's own entry in MyRank.
/// </summary>
public class RankList : MonoBehaviour
{
    public GameObject itemPrefab;
    private VerticalLoopListRenderer listRenderer;
    private MyRank myRank;

    private void Awake()
    {
        listRenderer = GetComponentInChildren<VerticalLoopListRenderer>();
        myRank = transform.Find("MyRank").GetComponent<MyRank>();
        listRenderer.InitRendererList(null, null, itemPrefab);
    }

    public void ShowUI()
    {
        gameObject.SetActive(true);
    }

    public void GetRankList(int levelId)
    {
        ListFrameData listFrameData = new ListFrameData();
        listFrameData.token = GameGlobal.token;
        listFrameData.message.Add("levelId", levelId);
        Https.Instance.HttpsPost(listFrameData, RankListBack);
    }

    private void RankListBack(string obj)
    {
        var a = Https.ReadReply<ListFrameData>(obj);
        if (a == null)
            return;

        var ranks = JsonConvert.DeserializeObject<List<ListFrameRankData>>(Convert.ToString(a.message["ranks"]));
        var my = JsonConvert.DeserializeObject<ListFrameRankData>(Convert.ToString(a.message["my"]));
        listRenderer.SetDataProvider(ranks);
        myRank.Show(my.rank, my, OnMyRank);
    }

    /// <summary>
    /// Scrolls the list so the player's row is at the top; an unranked player (-1) has no row.
    /// </summary>
    private void OnMyRank(int rank)
    {
        if (rank > 0)
        {
            var content = (RectTransform) listRenderer.transform;
            var rowHeight = ((RectTransform) itemPrefab.transform).rect.height;
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, (rank - 1) * rowHeight);
        }
    }
}
