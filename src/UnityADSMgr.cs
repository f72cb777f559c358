using System;
using UnityEngine.Advertisements;

/// <summary>
/// Shows rewarded video ads and hands the result to the caller.
/// </summary>
public class UnityADSMgr : SingletonBehaviour<UnityADSMgr>
{
    const string RewardedPlacement = "rewardedVideo";

    public void ShowRewardedAd(Action<ShowResult> callback)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = callback;
        Advertisement.Show(RewardedPlacement, options);
    }
}
