/*
 * Finds or loads the full rank list UI and shows it. Before the list is requested for the current
 * level, a name dialog is shown if the player has not set a name; otherwise the list is requested
 * at once.
 */
using UnityEngine;

public class RankListMgr
{
    private RankList rankList;
    private GameObject rankListGo;
    private UpNameData upNameData;
    private GameObject upNameGo;

    public RankListMgr()
    {
        Initial();
    }

    public void Initial()
    {
        if (rankListGo == null)
        {
            // An instance already in the scene is reused by its clone name.
            rankListGo = GameObject.Find("RankList(Clone)");
        }

        if (rankListGo == null)
        {
            // The next step reads rankListGo right after this call, so it relies on the callback
            // having already assigned it.
            GS2Runner.LoadPrefab("RankList",
                (obj) => { rankListGo = GameObject.Instantiate(obj); });
        }

        if (rankList == null)
        {
            rankList = rankListGo.GetComponent<RankList>();
        }
    }

    public void ShowUI()
    {
        rankList.ShowUI();
        NameSelect();
    }

    private void RankListUpdata()
    {
        // Always uses the current level, not the level ListFrame last asked for.
        rankList.GetRankList(GameGlobal.CurrentLevelID);
    }

    public void HideUI()
    {
        // Only deactivates; Release destroys the objects.
        rankListGo.SetActive(false);
        if (upNameGo)
            upNameGo.SetActive(false);
    }

    public void Release()
    {
        GameObject.Destroy(rankListGo);
        if (upNameGo)
            GameObject.Destroy(upNameGo);
    }

    private void NameSelect()
    {
        // With no name set, the dialog is shown and given RankListUpdata through Initial; with a
        // name set, the list is requested directly.
        if (!GameGlobal.isUpName)
        {
            if (upNameGo == null)
            {
                upNameGo = GameObject.Find("UpNameData(Clone)");
            }

            if (upNameGo == null)
            {
                GS2Runner.LoadPrefab("UpNameData",
                    (obj) => { upNameGo = GameObject.Instantiate(obj); });
            }

            if (upNameData == null)
            {
                // Like Initial above, this reads upNameGo right after the load call.
                upNameData = upNameGo.GetComponent<UpNameData>();
            }

            upNameData.Initial(RankListUpdata);
            upNameData.Show();
        }
        else
        {
            RankListUpdata();
        }
    }
}
