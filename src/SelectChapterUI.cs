/*
 * Chapter select panel with five chapter buttons and a return button. Start reads the chapter of
 * the level at the player's furthest playable index. It marks earlier chapters passed and the
 * current one not passed, and locks later ones. Choosing a chapter sets the first test level of
 * that chapter as current, rebuilds the MainUI from its prefab and opens its level select. Hiding
 * the panel, by selection or return, fires OnDisable, which shows MainFrameUI's buttons again
 * after OnEnable hid them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectChapterUI : MonoBehaviour
{
    public Button RetrunBtn;

    public Button SelectBtn1;
    public Button SelectBtn2;
    public Button SelectBtn3;
    public Button SelectBtn4;
    public Button SelectBtn5;

    void Start()
    {
        SelectBtn1.onClick.AddListener(OnSelect1);
        SelectBtn2.onClick.AddListener(OnSelect2);
        SelectBtn3.onClick.AddListener(OnSelect3);
        SelectBtn4.onClick.AddListener(OnSelect4);
        SelectBtn5.onClick.AddListener(OnSelect5);
        RetrunBtn.onClick.AddListener(OnReturn);

        // PlayerMaxCanPlayLevel is used as an index into the level list, not as a level ID.
        int currentChapter = LevelDataManagerCsv.instance.GetLevelDataList()[SingletonBehaviour<GamePlayerInfo>.Instance.PlayerMaxCanPlayLevel].Chapter;

        // A chapter outside 1 to 5 matches no branch, so every marker keeps its prefab state and
        // all buttons stay interactable.
        if (currentChapter == 1)
        {
            // The current chapter shows only NoPass and stays clickable; chapters after it are
            // made non-interactable and show Clock.
            SelectBtn1.transform.Find("NoPass").gameObject.SetActive(true);
            SelectBtn2.interactable = false;
            SelectBtn2.transform.Find("Clock").gameObject.SetActive(true);
            SelectBtn3.interactable = false;
            SelectBtn3.transform.Find("Clock").gameObject.SetActive(true);
            SelectBtn4.interactable = false;
            SelectBtn4.transform.Find("Clock").gameObject.SetActive(true);
            SelectBtn5.interactable = false;
            SelectBtn5.transform.Find("Clock").gameObject.SetActive(true);
        }
        else if (currentChapter == 2)
        {
            // Chapters before the current one show both Pass and Hook.
            SelectBtn1.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn1.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn2.transform.Find("NoPass").gameObject.SetActive(true);
            SelectBtn3.interactable = false;
            SelectBtn3.transform.Find("Clock").gameObject.SetActive(true);
            SelectBtn4.interactable = false;
            SelectBtn4.transform.Find("Clock").gameObject.SetActive(true);
            SelectBtn5.interactable = false;
            SelectBtn5.transform.Find("Clock").gameObject.SetActive(true);
        }
        else if (currentChapter == 3)
        {
            SelectBtn1.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn1.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn2.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn2.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn3.transform.Find("NoPass").gameObject.SetActive(true);
            SelectBtn4.interactable = false;
            SelectBtn4.transform.Find("Clock").gameObject.SetActive(true);
            SelectBtn5.interactable = false;
            SelectBtn5.transform.Find("Clock").gameObject.SetActive(true);
        }
        else if (currentChapter == 4)
        {
            SelectBtn1.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn1.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn2.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn2.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn3.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn3.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn4.transform.Find("NoPass").gameObject.SetActive(true);
            SelectBtn5.interactable = false;
            SelectBtn5.transform.Find("Clock").gameObject.SetActive(true);
        }
        else if (currentChapter == 5)
        {
            SelectBtn1.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn1.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn2.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn2.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn3.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn3.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn4.transform.Find("Pass").gameObject.SetActive(true);
            SelectBtn4.transform.Find("Hook").gameObject.SetActive(true);
            SelectBtn5.transform.Find("NoPass").gameObject.SetActive(true);
        }
    }



    void OnSelect1()
    {
        // Deactivating first runs OnDisable, restoring MainFrameUI's buttons before the new MainUI
        // is built.
        gameObject.SetActive(false);
        // The current level is set to the first level of chapter 1's test list before the new
        // MainUI instance is created.
        GameGlobal.CurrentLevelID = LevelDataManagerCsv.instance.TestLevel1List[0].ID;

        // "MainUI(Clone)" is the name Instantiate gives a copy of the MainUI prefab, so this
        // removes the previous instance.
        Destroy(GameObject.Find("MainUI(Clone)"));
        // The prefab arrives through a callback, so the instance and level select UI exist only
        // once loading completes.
        GS2Runner.LoadPrefab("MainUI", obj =>
        {
            Instantiate(obj);
            // The level select UI is opened only if MainUI.Instance is set after instantiation.
            if (MainUI.Instance)
            {
                MainUI.Instance.LoadSelectLevelUI();
            }
        });
    }

    /// <summary>
    /// Same flow as OnSelect1, using the first level of chapter 2's test list.
    /// </summary>
    void OnSelect2()
    {
        gameObject.SetActive(false);
        GameGlobal.CurrentLevelID = LevelDataManagerCsv.instance.TestLevel2List[0].ID;
        Destroy(GameObject.Find("MainUI(Clone)"));
        GS2Runner.LoadPrefab("MainUI", obj =>
        {
            Instantiate(obj);
            if (MainUI.Instance)
            {
                MainUI.Instance.LoadSelectLevelUI();
            }
        });
    }

    /// <summary>
    /// Same flow as OnSelect1, using chapter 3's test list.
    /// </summary>
    void OnSelect3()
    {
        gameObject.SetActive(false);
        GameGlobal.CurrentLevelID = LevelDataManagerCsv.instance.TestLevel3List[0].ID;
        Destroy(GameObject.Find("MainUI(Clone)"));
        GS2Runner.LoadPrefab("MainUI", obj =>
        {
            Instantiate(obj);
            if (MainUI.Instance)
            {
                MainUI.Instance.LoadSelectLevelUI();
            }
        });
    }

    /// <summary>
    /// Same flow as OnSelect1, using chapter 4's test list.
    /// </summary>
    void OnSelect4()
    {
        gameObject.SetActive(false);
        GameGlobal.CurrentLevelID = LevelDataManagerCsv.instance.TestLevel4List[0].ID;
        Destroy(GameObject.Find("MainUI(Clone)"));
        GS2Runner.LoadPrefab("MainUI", obj =>
        {
            Instantiate(obj);
            if (MainUI.Instance)
            {
                MainUI.Instance.LoadSelectLevelUI();
            }
        });
    }

    /// <summary>
    /// Same flow as OnSelect1, using chapter 5's test list.
    /// </summary>
    void OnSelect5()
    {
        gameObject.SetActive(false);
        GameGlobal.CurrentLevelID = LevelDataManagerCsv.instance.TestLevel5List[0].ID;
        Destroy(GameObject.Find("MainUI(Clone)"));
        GS2Runner.LoadPrefab("MainUI", obj =>
        {
            Instantiate(obj);
            if (MainUI.Instance)
            {
                MainUI.Instance.LoadSelectLevelUI();
            }
        });
    }

    void OnReturn()
    {
        // Only hides the panel; the matching OnDisable restores the main frame buttons.
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        MainFrameUI.Instance.HideBtnTrans();
    }
    private void OnDisable()
    {
        MainFrameUI.Instance.ShowBtnTrans();
    }
}
