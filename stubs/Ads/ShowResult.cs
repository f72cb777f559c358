// Stand-in for Unity Ads' (legacy) ShowResult: how a shown ad ended.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
}
