// Stand-in for Unity Ads' (legacy) Advertisement: shows nothing; Show reports the ad's result synchronously,
// Finished unless a test set NextResult.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        // Test-only: the result the next Show reports; reset to Finished after that Show.
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = NextResult;
            NextResult = ShowResult.Finished;
            Debug.Log("Advertisement.Show " + placementId + ": " + result);
            if (showOptions.resultCallback != null) showOptions.resultCallback(result);
        }
    }
}
