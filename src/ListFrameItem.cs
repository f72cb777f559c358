/*
 * Draws one leaderboard row: UpItemData colours the row one way for the player's own rank and
 * another way for others, writes the rank, name and time, and shows rank -1 as "100+" on the
 * player's row.
 */
using UnityEngine;
using UnityEngine.UI;
using GameHttps;

public class ListFrameItem : MonoBehaviour
{
    private Text rank;
    private Text name;
    private Text time;

    private void Awake()
    {
        rank = transform.Find("Rank").GetComponent<Text>();
        name = transform.Find("Name").GetComponent<Text>();
        time = transform.Find("Time").GetComponent<Text>();
    }

    public void UpItemData(int myrank, ListFrameRankData tmp)
    {
        Color color1 = new Color(1, 208 / 255f, 52 / 255f);
        Color color2 = new Color(188 / 255f, 1, 239 / 255f);
        // Matching by rank number, not by name, decides which row is the player's.
        if (myrank == tmp.rank)
        {
            rank.color = color1;
            name.color = color1;
            time.color = color1;
            if (myrank == -1)
            {
                rank.text = "100+";
            }
            else
            {
                rank.text = myrank.ToString();
            }
        }
        else
        {
            rank.color = color2;
            name.color = color2;
            time.color = color2;
            rank.text = tmp.rank.ToString();
        }

        // Example: 75.456 s gives hour 0, min 1, seond 15, mSeond 456, shown as 01'15'45. The hour
        // is not printed, so 3700 s shows as 01'40'00.
        var t = tmp.time;
        var hour = (int) t / 3600;
        var min = ((int) t - hour * 3600) / 60;
        var seond = (int) t - hour * 3600 - min * 60;
        var mSeond = (int) ((t - (int) t) * 1000);
        name.text = tmp.nickName;
        time.text = string.Format("{0:D2}'{1:D2}'{2:D2}", min, seond, mSeond / 10);
    }
}
