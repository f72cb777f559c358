using System;
using System.Reflection;
using GameHttps;
using UnityEngine;

/// <summary>
/// The game's start, on the scene root "Client". isTrack records the player's run, isShowTrack
/// replays a recorded ghost, type picks which track is recorded.
/// </summary>
public class GS2GameLauncher : MonoBehaviour
{
    public static GS2GameLauncher Instance;
    public bool isTrack;
    public bool isShowTrack;
    public TrackType type;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _ = GS2Runner.Instance;
        GameDataLoader.LoadAll();
        Debug.Log("GS2GameLauncher: tables loaded, " + LevelDataManagerCsv.instance.GetLevelDataList().Count + " levels, "
            + SingleBase<ConfigDataManager>.Instance.units.Count + " unit configs; profile gold " + GamePlayerInfo.Instance.Gold);

        foreach (Type t in ReflectionUtils2.GetDerivedTypes(typeof(ISystem), Assembly.GetExecutingAssembly()))
        {
            ((ISystem)Activator.CreateInstance(t)).Start();
            Debug.Log("GS2GameLauncher: started " + t.Name);
        }

        // The loading screen stays up until the login is answered, then the main menu takes over.
        GS2Runner.LoadPrefab("LoadingUI", obj => Instantiate(obj));
        Https.Instance.Login(() =>
        {
            Debug.Log("GS2GameLauncher: token " + GameGlobal.token);
            GS2Runner.LoadPrefab("MainUI", obj =>
            {
                Instantiate(obj);
                LoadingUI.Instance.DestroyLoadingUI();
            });
        });
    }
}

public enum TrackType
{
    Common,
    Best,
}
