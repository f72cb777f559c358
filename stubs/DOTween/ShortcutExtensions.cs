// Stand-in for DOTween's Transform/Camera shortcuts (DOMove, DOMoveY, DOLocalMoveX, DOScale, DOShakePosition).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // The game never asks for snapping (whole-unit positions).
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            // snapping is ignored here. In DOTween, true rounds each tweened position to whole
            // values.
            return On(target, DOTween.To(() => target.position, x => target.position = x, endValue, duration));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            return DOTween.Add(new ShakeTweener(target, duration, strength, vibrato, randomness));
        }

        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            return On(target, target.transform.DOShakePosition(duration, strength, vibrato, randomness));
        }

        internal static Tweener On(Object target, Tweener t) { t.target = target; return t; }
    }
}
