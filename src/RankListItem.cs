/*
 * Renders one row of a vertical loop list: OnRenderer reads the bound item data as a ranking
 * entry, turns on the badge for ranks 1 to 3 or the fourth badge otherwise, and writes rank, name
 * and time.
 */
using GameHttps;
using UnityEngine;
using UnityEngine.UI;

public class RankListItem : VerticalLoopListItem
{
    [SerializeField] private GameObject[] gos;
    private Text nameText;
    private Text rankText;
    private Text timeText;

    private void Awake()
    {
        rankText = transform.Find("Rank/Text").GetComponent<Text>();
        nameText = transform.Find("Name").GetComponent<Text>();
        timeText = transform.Find("Time").GetComponent<Text>();
    }

    protected override void OnRenderer()
    {
        // The bound data must be a ListFrameRankData, or this cast throws.
        var data = (ListFrameRankData) mData;
        base.OnRenderer();
        int rp;
        // Any rank of 0 or below, including -1, uses the fourth badge.
        if (data.rank <= 3 && data.rank > 0)
        {
            rp = data.rank - 1;
        }
        else
        {
            rp = 3;
        }

        for (var i = 0; i < gos.Length; i++)
        {
            if (i == rp)
            {
                gos[i].SetActive(true);
            }
            else
            {
                gos[i].SetActive(false);
            }
        }

        double time = data.time;
        var hour = (int) time / 3600;
        var min = ((int) time - hour * 3600) / 60;
        var seond = (int) time - hour * 3600 - min * 60;
        var mSeond = (int) ((time - (int) time) * 1000);
        rankText.text = data.rank.ToString();
        nameText.text = data.nickName;
        timeText.text = string.Format("{0:D2}'{1:D2}'{2:D2}", min, seond, mSeond / 10);
    }
}
