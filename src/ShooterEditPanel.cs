/*
 * Editor panel for config data. Start stores itself in a static Instance, refreshes the CD list
 * and wires toggles that show or hide the CD list, scene list and scene manager panels. GetUIRoot
 * depends on Instance having been set. Opening a config passes it to the info panel, and if it is
 * a UnitConfigData, it becomes the current CD shown in the title. Closing or saving writes all
 * config data through ConfigDataManager.
 */
using GS2;
using GS2.UI;
using UnityEngine;
using UnityEngine.UI;

public class ShooterEditPanel : MonoBehaviour
{
    public const string DefautGunName = "11UnitPistal"; 
    public Button Close;
    public CDInfoPanelList cdInfoListPanel;
    public GameObject cdListPanelGo;
    public CDListPanel cdListPanel;
    public SceneListPanel sceneListPanel;
    public SceneMgrPanel sceneMgrPanel;
    public Text titleText;
    public Toggle ShowCDListPanel;
    public Toggle ShowScenePanel;
    public Toggle ShowSceneMgrPanel;
    private UnitConfigData pistalCD;
    public UnitConfigData CurCD { get { return pistalCD; } }
    /// <summary>
    /// Set in Start; before that it is null, and GetUIRoot would throw.
    /// </summary>
    public static ShooterEditPanel Instance;
    // Use this for initialization
    void Start()
    {
        Instance = this;

        Refresh();
        InitialToggle();
    }

    void InitialToggle()
    {
        if (ShowCDListPanel != null)
        {
            ShowCDListPanel.onValueChanged.AddListener(OnShowCDListPanel);
        }

        if (ShowScenePanel != null)
        {
            ShowScenePanel.onValueChanged.AddListener(OnToggleScenePanel);
        }

        if (ShowSceneMgrPanel != null)
        {
            ShowSceneMgrPanel.onValueChanged.AddListener(OnToggleSceneMgrPanel);
        }
    }

    void OnShowCDListPanel(bool isShow)
    {
        if (cdListPanelGo != null)
        {
            cdListPanelGo.gameObject.SetActive(isShow);
            // Panels are refreshed only when shown, so they pick up edits made while hidden.
            if(isShow)
            {
                cdListPanel.Refresh();
            }
        }
    }

    void OnToggleScenePanel(bool isShow)
    {
        if (sceneListPanel != null)
        {
            sceneListPanel.gameObject.SetActive(isShow);
            if(isShow)
            {
                sceneListPanel.Refresh();
            }
        }
    }

    void OnToggleSceneMgrPanel(bool isShow)
    {
        if (sceneMgrPanel != null)
        {
            sceneMgrPanel.gameObject.SetActive(isShow);
        }
    }

    public void Refresh()
    {
        if (cdListPanel != null)
        {
            cdListPanel.Refresh();
        }
        
    }

    public static Transform GetUIRoot()
    {
        return Instance.transform.parent;
    }

    public void OpenCDInfoPanel(BaseConfigData cd)
    {
        cdInfoListPanel.SetCD(cd);

        // A non-unit config still reaches the info panel but keeps the previous current CD, so the
        // title keeps showing it.
        if (!(cd is UnitConfigData))
        {
            Debug.Log(" 只接受 unitConfigData");
        }
        else
        {
            pistalCD = cd as UnitConfigData;
            CreateUnit(cd, Vector3.zero);
        }
        RefreshTitle();
    }

    void RefreshTitle()
    {
        if(pistalCD != null)
        {
            titleText.text = pistalCD.uName;
        }
        else
        {
            // With no current CD, the title shows the translation of "none".
            titleText.text = GS2Runner.GetTranslation("none");
        }
    }

    public void OnCDValueChanged()
    {
        RefreshTitle();
    }
    public void CreateUnit(BaseConfigData cd, Vector3 pos)
    {
    }

    public void OnCloseBtn()
    {
        SingleBase<ConfigDataManager>.Instance.SaveAllConfigData();
        // Saving comes first, so edits are written before the panel is hidden.
        gameObject.SetActive(false);
    }

    public void OnSaveBtn()
    {
        SingleBase<ConfigDataManager>.Instance.SaveAllConfigData();
    }
}
