// Stand-in for DOTween's chained tween settings (SetEase, SetLoops, SetUpdate, OnComplete, Play).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        // loops -1 = infinite
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        // true = advanced by unscaled time, so it runs at timeScale 0
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        // Tweens start playing when created (DOTween's default auto-play), so this only returns the tween.
        public static T Play<T>(this T t) where T : Tween { return t; }
    }
}
