/*
 * Settings panel. Start wires seven buttons and shows the open-sound button when
 * GamePlayerInfo.SoundSwitch is 1, and the close-sound button otherwise. The two sound buttons
 * swap with each other. Pressing the open one stores 0 and sets the background music volume to 0,
 * while pressing the close one stores 1 and sets volume 1, both through the helper on the "Client"
 * object. Close and Black destroy the panel, and Policy and Rate open external pages.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingUI : MonoBehaviour
{
    public Button PolicyBtn;
    public Button RateBtn;
    public Button BlackBtn;
    public Button ReNameBtn;
    public Button SoundCloseBtn;
    public Button SoundOpenBtn;
    public Button CloseBtn;

    private void Start()
    {
        PolicyBtn.onClick.AddListener(OnPolicy);
        RateBtn.onClick.AddListener(OnRate);
        BlackBtn.onClick.AddListener(OnBlack);
        ReNameBtn.onClick.AddListener(OnReName);
        CloseBtn.onClick.AddListener(OnClose);
        SoundCloseBtn.onClick.AddListener(OnSoundClose);
        SoundOpenBtn.onClick.AddListener(OnSoundOpen);
        bool value = GamePlayerInfo.Instance.SoundSwitch == 1 ? true : false;
        SoundCloseBtn.gameObject.SetActive(!value);
        SoundOpenBtn.gameObject.SetActive(value);
    }

    GameObject upNameGo;
    UpNameData upNameData;
    /// <summary>
    /// LoadPrefab may call back later; upNameGo is read right after, so this relies on the callback
    /// having already run. The dialog is made once and shown again on later presses.
    /// </summary>
    void OnReName()
    {
        GS2Runner.LoadPrefab("UpNameData", obj =>
        {
            if (upNameGo == null)
                upNameGo = GameObject.Instantiate(obj);
        });
        if (upNameData == null)
        {
            upNameData = upNameGo.GetComponent<UpNameData>();
        }
        upNameData.Show();

    }

    private void OnClose()
    {
        // The whole panel object is destroyed, so showing settings again needs a new instance.
        Destroy(gameObject);
    }

    private void OnSoundOpen()
    {
        // Here a SoundSwitch of 0 goes with muted music, matching the check in Start.
        GamePlayerInfo.Instance.SoundSwitch = 0;
        SoundCloseBtn.gameObject.SetActive(true);
        SoundOpenBtn.gameObject.SetActive(false);
        GameObject.Find("Client").GetComponent<SoundBgMusicHelp>().SetVolume(0);
    }

    private void OnSoundClose()
    {
        GamePlayerInfo.Instance.SoundSwitch = 1;
        SoundCloseBtn.gameObject.SetActive(false);
        SoundOpenBtn.gameObject.SetActive(true);
        GameObject.Find("Client").GetComponent<SoundBgMusicHelp>().SetVolume(1);
    }
    private void OnPolicy()
    {
        Application.OpenURL("https://beat-slide.flycricket.io/privacy.html");
    }
    private void OnRate()
    {
        Application.OpenURL("https://www.3839.com/a/115852.htm");
    }

    private void OnBlack()
    {
        Destroy(gameObject);
    }

    void Update()
    {

    }

}
