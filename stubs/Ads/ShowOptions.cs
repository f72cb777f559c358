// Stand-in for Unity Ads' (legacy) ShowOptions: the callback that receives the ad's result.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}
