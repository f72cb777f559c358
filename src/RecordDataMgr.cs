/*
 * Sends gameplay analytics events to four analytics SDKs at once: login, exit, ad show and click,
 * level start and finish, and part upgrade. Each public method builds the same key-value set four
 * times, once per SDK. Flurry and MTA take string-valued dictionaries, while Unity Analytics and
 * TalkingData take object-valued ones. Every event carries the device's unique identifier as
 * DevID. The rest of each payload comes from parameters or from the shared GamePlayerInfo and
 * GameGlobal state at call time. Only ExitLog changes state, by clearing the first-login flag
 * after reporting.
 */
using FlurrySDK;
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;

/// <summary>
/// Callers reach this singleton MonoBehaviour through
/// SingletonBehaviour&lt;RecordDataMgr&gt;.Instance.
/// </summary>
public class RecordDataMgr : SingletonBehaviour<RecordDataMgr>
{
    /// <summary>
    /// ็จๆทๅๅฐๆธธๆๆถ
    /// </summary>
    public void LoginLog()
    {
        //Flurry
        {
            // The braces give each SDK block its own scope, so param can be declared again; keys
            // and values are identical across the four blocks.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            // The identifier is read again in each block, but it does not change during a run, so
            // all four SDKs receive one ID.
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            // Register is the text of IsFirstLogin, read before ExitLog resets that flag to 0.
            param.Add("Register", SingletonBehaviour<GamePlayerInfo>.Instance.IsFirstLogin.ToString());
            // DateTime.Now.ToString() uses local time and the current culture's format, so the
            // string layout varies with device settings.
            param.Add("LoginTime", DateTime.Now.ToString());
            // The third argument asks Flurry to record this as a timed event.
            Flurry.LogEvent("LoginLog", param, true);
        }

        //Unity_GameAnalytics
        {
            // The dictionary is object-valued because AnalyticsEvent.Custom takes that type; the
            // values are still strings, matching the other SDKs.
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("Register", SingletonBehaviour<GamePlayerInfo>.Instance.IsFirstLogin.ToString());
            param.Add("LoginTime", DateTime.Now.ToString());
            AnalyticsEvent.Custom("LoginLog", param);    //็นๆง
        }

        //TalkingData
        {
            // TalkingData receives the same object-valued shape as Unity Analytics.
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("Register", SingletonBehaviour<GamePlayerInfo>.Instance.IsFirstLogin.ToString());
            param.Add("LoginTime", DateTime.Now.ToString());
            TalkingDataGA.OnEvent("LoginLog", param);    //็นๆง
        }

        //MTA
        {
            // MTA takes string values, as Flurry does.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("Register", SingletonBehaviour<GamePlayerInfo>.Instance.IsFirstLogin.ToString());
            param.Add("LoginTime", DateTime.Now.ToString());
            // The four sends are independent, but nothing here catches exceptions, so an exception
            // in one block skips the blocks after it.
            MtaService.TrackCustomKVEvent("LoginLog", param);    //็นๆง
        }
    }

    /// <summary>
    /// ้ๅบๆธธๆๆถ
    /// </summary>
    /// <param name="playTime">ๆธธ็ษๆถ้ฟ</param>
    public void ExitLog(float playTime)
    {
        //Flurry
        {
            // This follows the same four-SDK pattern as LoginLog, with ExitTime and the caller's
            // playTime in place of Register.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            // Exit events have no Register field; the first-login state is sent only with
            // LoginLog.
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ExitTime", DateTime.Now.ToString());
            // float.ToString() follows the current culture, so 12.5 may be sent as "12,5" on some
            // devices.
            param.Add("PlayTime", playTime.ToString());
            Flurry.LogEvent("ExitLog", param, true);
        }

        //Unity_GameAnalytics
        {
            // This is the Unity Analytics copy of the exit payload; PlayTime stays a string here
            // too.
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ExitTime", DateTime.Now.ToString());
            param.Add("PlayTime", playTime.ToString());
            AnalyticsEvent.Custom("ExitLog", param);    //็นๆง
        }

        //TalkingData
        {
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ExitTime", DateTime.Now.ToString());
            param.Add("PlayTime", playTime.ToString());
            TalkingDataGA.OnEvent("ExitLog", param);    //็นๆง
        }

        //MTA
        {
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ExitTime", DateTime.Now.ToString());
            param.Add("PlayTime", playTime.ToString());
            MtaService.TrackCustomKVEvent("ExitLog", param);    //็นๆง
        }

        // The flag is cleared only after all four exit events are sent, so any later LoginLog
        // reports Register as "0".
        SingletonBehaviour<GamePlayerInfo>.Instance.IsFirstLogin = 0;
    }

    /// <summary>
    /// ๅนฟๅ็นๅป
    /// </summary>
    /// <param name="adType"></param>
    public void ADClick(UnityADType adType)
    {
        //Flurry
        {
            // The payload has two fields: the device ID and the ad type's enum text.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            // adType.ToString() gives the enum member's name, or its number if the value is not a
            // defined member.
            param.Add("ADType", adType.ToString());
            Flurry.LogEvent("ADClick", param, true);
        }

        //Unity_GameAnalytics
        {
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ADType", adType.ToString());
            AnalyticsEvent.Custom("ADClick", param);    //็นๆง
        }

        //TalkingData
        {
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ADType", adType.ToString());
            TalkingDataGA.OnEvent("ADClick", param);    //็นๆง
        }

        //MTA
        {
            // This is the MTA copy of the ADClick payload.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ADType", adType.ToString());
            MtaService.TrackCustomKVEvent("ADClick", param);    //็นๆง
        }
    }

    /// <summary>
    /// ๅนฟๅๅฑ็คบ
    /// </summary>
    /// <param name="adType"></param>
    public void ADShow(UnityADType adType)
    {
        //Flurry
        {
            // The payload is the same as ADClick's, sent under the event name ADShow.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ADType", adType.ToString());
            Flurry.LogEvent("ADShow", param, true);
        }

        //Unity_GameAnalytics
        {
            // Unity Analytics receives the same ADShow payload as an object dictionary.
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ADType", adType.ToString());
            AnalyticsEvent.Custom("ADShow", param);    //็นๆง
        }

        //TalkingData
        {
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ADType", adType.ToString());
            TalkingDataGA.OnEvent("ADShow", param);    //็นๆง
        }

        //MTA
        {
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("ADType", adType.ToString());
            MtaService.TrackCustomKVEvent("ADShow", param);    //็นๆง
        }
    }

    /// <summary>
    /// ้ๅกๅฎๆๆถ
    /// </summary>
    /// <param name="rating">่ฏๅ็ญ็บง</param>
    /// <param name="time">้ๅกๆถ้ฟ</param>
    public void LevelFinnish(string rating, string time)
    {
        //Flurry
        {
            // Level context is read from GameGlobal at call time, so this must run before
            // CurrentLevelID or BoomNum change for the next level.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("LevelID", GameGlobal.CurrentLevelID.ToString());
            // rating and time are passed through unchanged as strings; a null here is stored as a
            // null value in every dictionary.
            param.Add("Rating", rating);
            param.Add("Time", time);
            param.Add("VirusKilled", GameGlobal.BoomNum.ToString());
            // The event name is spelled LevelFinnish in all four calls; changing it in only one
            // place would split the event across SDKs.
            Flurry.LogEvent("LevelFinnish", param, true);
        }

        //Unity_GameAnalytics
        {
            // The object-valued copy for Unity Analytics carries the same five keys as the Flurry
            // block.
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("LevelID", GameGlobal.CurrentLevelID.ToString());
            param.Add("Rating", rating);
            param.Add("Time", time);
            param.Add("VirusKilled", GameGlobal.BoomNum.ToString());
            AnalyticsEvent.Custom("LevelFinnish", param);    //็นๆง
        }

        //TalkingData
        {
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("LevelID", GameGlobal.CurrentLevelID.ToString());
            param.Add("Rating", rating);
            param.Add("Time", time);
            param.Add("VirusKilled", GameGlobal.BoomNum.ToString());
            TalkingDataGA.OnEvent("LevelFinnish", param);    //็นๆง
        }

        //MTA
        {
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("LevelID", GameGlobal.CurrentLevelID.ToString());
            param.Add("Rating", rating);
            param.Add("Time", time);
            param.Add("VirusKilled", GameGlobal.BoomNum.ToString());
            MtaService.TrackCustomKVEvent("LevelFinnish", param);    //็นๆง
        }
    }

    /// <summary>
    /// ้ๅกๅผๅงๆถ
    /// </summary>
    public void LevelEnter()
    {
        //Flurry
        {
            // CurrentLevelID and UsingPreItemID are read at call time, so call this after both are
            // set for the level being entered.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("LevelID", GameGlobal.CurrentLevelID.ToString());
            param.Add("PrePropType", SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID.ToString());
            Flurry.LogEvent("LevelEnter", param, true);
        }

        //Unity_GameAnalytics
        {
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("LevelID", GameGlobal.CurrentLevelID.ToString());
            param.Add("PrePropType", SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID.ToString());
            AnalyticsEvent.Custom("LevelEnter", param);    //็นๆง
        }

        //TalkingData
        {
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("LevelID", GameGlobal.CurrentLevelID.ToString());
            param.Add("PrePropType", SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID.ToString());
            TalkingDataGA.OnEvent("LevelEnter", param);    //็นๆง
        }

        //MTA
        {
            // This is the MTA copy of the LevelEnter payload, string-valued like Flurry's.
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("LevelID", GameGlobal.CurrentLevelID.ToString());
            param.Add("PrePropType", SingletonBehaviour<GamePlayerInfo>.Instance.UsingPreItemID.ToString());
            MtaService.TrackCustomKVEvent("LevelEnter", param);    //็นๆง
        }
    }

    /// <summary>
    /// ้ถๆบ้จไปถๅ็บง
    /// </summary>
    /// <param name="curId">ๆฌๆฌกๅ็บง็้จไปถid</param>
    /// <param name="afterLevel">ๅ็บงๅ็ญ็บง</param>
    public void PartUpgrade(int curId, int afterLevel)
    {
        //Flurry
        {
            // curId is reported under PartType and afterLevel under LevelAfter; for example, curId
            // 4 upgraded to level 2 sends PartType "4" and LevelAfter "2".
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            // PartType carries the part's ID number, not a type name.
            param.Add("PartType", curId.ToString());
            param.Add("LevelAfter", afterLevel.ToString());
            Flurry.LogEvent("PartUpgrade", param, true);
        }

        //Unity_GameAnalytics
        {
            // The same three keys go to Unity Analytics, and the values stay strings even though
            // the dictionary allows objects.
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("PartType", curId.ToString());
            param.Add("LevelAfter", afterLevel.ToString());
            AnalyticsEvent.Custom("PartUpgrade", param);    //็นๆง
        }

        //TalkingData
        {
            Dictionary<string, object> param = new Dictionary<string, object>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("PartType", curId.ToString());
            param.Add("LevelAfter", afterLevel.ToString());
            TalkingDataGA.OnEvent("PartUpgrade", param);    //็นๆง
        }

        //MTA
        {
            Dictionary<string, string> param = new Dictionary<string, string>();   //ๅๆฐ
            param.Add("DevID", SystemInfo.deviceUniqueIdentifier);
            param.Add("PartType", curId.ToString());
            param.Add("LevelAfter", afterLevel.ToString());
            MtaService.TrackCustomKVEvent("PartUpgrade", param);    //็นๆง
        }
    }
}
