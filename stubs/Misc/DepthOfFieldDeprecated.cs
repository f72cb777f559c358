// Stand-in for Unity Standard Assets' DepthOfFieldDeprecated camera image effect: nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class DepthOfFieldDeprecated : MonoBehaviour { }
}
