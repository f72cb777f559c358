/*
 * Sets up the UGC Android SDK manager and three analytics services on Awake: Flurry with crash
 * reporting and verbose logs, MTA with the inspector channel, and TalkingData. It then records a
 * login through RecordDataMgr. Each pause reports the seconds played and ends the TalkingData
 * session, and each resume restarts it under the device identifier.
 */
using FlurrySDK;
using UnityEngine;

public class RecordInitialization : MonoBehaviour
{
    readonly string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";
    public string ChannelID;
    private void Awake()
    {
        UGCAndroidSdkManager.Instance.Initi();

        new Flurry.Builder()
        .WithCrashReporting(true)
        .WithLogEnabled(true)
        .WithLogLevel(Flurry.LogLevel.VERBOSE)
        .Build(FLURRY_API_KEY);

        Debug.Log("AgentVersion: " + Flurry.GetAgentVersion());
        Debug.Log("ReleaseVersion: " + Flurry.GetReleaseVersion());
        Flurry.SetAge(36);
        Flurry.SetGender(Flurry.Gender.FEMALE);
        Flurry.SetReportLocation(true);

        MtaService.SetDebugEnable(true);
        MtaService.SetInstallChannel(ChannelID);
        MtaService.StartStatServiceWithAppKey("YOUR_MTA_APP_KEY");
    }

    private void Start()
    {
        SingletonBehaviour<RecordDataMgr>.Instance.LoginLog();
    }
    /// <summary>
    /// Time.time at the last resume, e.g. resumed at 100 and paused at 160 reports 60 seconds.
    /// </summary>
    float lastActivateTIme;
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)//退到后台
        {
            float usageTime = Time.time - lastActivateTIme;//在游戏玩了多少秒
            SingletonBehaviour<RecordDataMgr>.Instance.ExitLog(usageTime);
            TalkingDataGA.OnEnd();
        }
        else
        {
            lastActivateTIme = Time.time;
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID",ChannelID);
            TDGAAccount.SetAccount(SystemInfo.deviceUniqueIdentifier);
        }
    }
}
