/*
 * Shows the player's own ranking summary: Show picks one badge object from gos by rank, writes
 * rank, name and time, and stores a callback that the button click calls with the rank.
 */
using GameHttps;
using UnityEngine;
using UnityEngine.UI;

public class MyRank : MonoBehaviour
{
    [SerializeField] private GameObject[] gos;
    private Text nameText;
    private Text rankText;
    private Text timeText;

    private Button btn;
    private System.Action<int> onAction;
    private int myranktmp;

    private void Awake()
    {
        rankText = transform.Find("Rank/Text").GetComponent<Text>();
        nameText = transform.Find("Name").GetComponent<Text>();
        timeText = transform.Find("Time").GetComponent<Text>();
        btn = GetComponent<Button>();
        btn.onClick.AddListener(ClickBtn);
    }

    private void ClickBtn()
    {
        // Show must run before a click, since it sets onAction.
        onAction(myranktmp);
    }

    public void Show(int myRank, ListFrameRankData listFrameRankData, System.Action<int> OnBack)
    {
        myranktmp = myRank;
        onAction = OnBack;
        int rp;
        // Example: rank 2 turns on gos[1]; rank 7 or -1 turns on gos[3]; rank 0 gives rp -1, so
        // every badge is turned off.
        if (myRank <= 3 && myRank != -1)
        {
            rp = myRank - 1;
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

        double time = listFrameRankData.time;
        var hour = (int) time / 3600;
        var min = ((int) time - hour * 3600) / 60;
        var seond = (int) time - hour * 3600 - min * 60;
        var mSeond = (int) ((time - (int) time) * 1000);
        if (myRank == -1)
        {
            // -1 means the player has no rank and gets this label instead of a number.
            rankText.text = "未上榜";
        }
        else
        {
            rankText.text = myRank.ToString();
        }

        nameText.text = listFrameRankData.nickName;
        // Minutes, seconds and hundredths with ' between them, as in ListFrameItem.
        timeText.text = string.Format("{0:D2}'{1:D2}'{2:D2}", min, seond, mSeond / 10);
    }
}
