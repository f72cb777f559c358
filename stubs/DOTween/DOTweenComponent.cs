// Stand-in for DOTween's hidden driver component: advances all tweens once per frame.
using UnityEngine;

namespace DG.Tweening.Core
{
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(); }
    }
}
