/*
 * Main menu panel whose Start wires four buttons: one shows the chapter panel, one the merge
 * panel, one a "feature in development" hint, and one opens a SettingUI prefab loaded through
 * GS2Runner. Other code reaches it through the static Instance set in Awake to toggle the button
 * row, show hints and play the startGame animation.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面UI
/// </summary>
public class MainFrameUI : MonoBehaviour
{
    public Button LevelBtn;
    public Button MergeBtn;
    public Button ResearchBtn;
    public Button SettingBtn;
    public Transform ButtonTrans;
    public Transform MergeTrans;
    public Transform LevelTrans;
    public Transform ModelTrans;
    public Transform ChapterTrans;

    public GameObject Bg1;
    public GameObject Bg2;
    public GameObject Bg3;

    public UIShopMsgHint hint;

    private Animation ani;
    private static MainFrameUI instance;
    public static MainFrameUI Instance
    {
        get { return GetInstance(); }
    }
    private static MainFrameUI GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The Animation sits on the first child, not on this object. PlayShrinkAni depends on this
        // line, so calling it before Start reaches a null field.
        ani = transform.GetChild(0).GetComponent<Animation>();
        LevelBtn.onClick.AddListener(OnLevel);
        MergeBtn.onClick.AddListener(OnMerge);
        ResearchBtn.onClick.AddListener(OnResearch);
        SettingBtn.onClick.AddListener(OnSetting);
        
    }
    void OnLevel()
    {
        // Opening the chapter panel also hides the merge panel, while OnMerge only shows the merge
        // panel and leaves the chapter panel as it is.
        ChapterTrans.gameObject.SetActive(true);
        MergeTrans.gameObject.SetActive(false);
    }
    void OnMerge()
    {
        MergeTrans.gameObject.SetActive(true);
    }
    void OnResearch()
    {
        hint.ShowHind("功能开发中，敬请期待");

    }
    public void ShowHind(string msg, string colorHtmlString = "#FFFFFF")
    {
        hint.ShowHind(msg, colorHtmlString);
    }
    void OnSetting()
    {
        // A fresh SettingUI is instantiated on every click.
        GS2Runner.LoadPrefab("SettingUI", obj => { Instantiate(obj); });
    }

    public void PlayShrinkAni()
    {
        ani.enabled = true;
        ani.Play("startGame");
    }


    public void HideBtnTrans()
    {
        ButtonTrans.gameObject.SetActive(false);
    }
    public void ShowBtnTrans()
    {
        ButtonTrans.gameObject.SetActive(true);
    }
}
