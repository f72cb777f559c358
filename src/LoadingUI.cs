/*
 * Loading-screen component that registers itself as the static Instance in Awake. Two seconds
 * after Start it switches to the level's background music when GameGlobal.CurrentChapter is 0.
 * DestroyLoadingUI re-enables HUDFPS on the Client object and then destroys the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : MonoBehaviour
{
    /// <summary>
    /// Stays null until a LoadingUI has run Awake; Instance never creates one.
    /// </summary>
    private static LoadingUI instance;
    public static LoadingUI Instance
    {
        get { return GetInstance(); }
    }
    private static LoadingUI GetInstance()
    {
        return (instance);
    }
    void Awake()
    {
        instance = this;
    }

    public void DestroyLoadingUI()
    {
        GameObject.Find("Client").GetComponent<HUDFPS>().enabled = true;
        Destroy(this.gameObject);
    }

    void Start()
    {
        vp_Timer.In(2f, PlayMusic);
    }

    void PlayMusic()
    {
        var musicName = LevelDataMgr.instance.GetCurentLevelCsvData().BgMusicName;
        var chapter = LevelDataMgr.instance.GetCurentLevelCsvData().Chapter;
        if(GameGlobal.CurrentChapter == 0)
        {
            GameObject.Find("Client").GetComponent<SoundBgMusicHelp>().ChangeBgMusic(musicName);
        }
    }
    void Update()
    {
        
    }
}
