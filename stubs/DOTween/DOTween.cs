// Stand-in for DOTween's static DOTween class: creates tweens and advances every active one each frame
// (scaled time, or unscaled with SetUpdate(true)) through a hidden "[DOTween]" driver object.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        internal static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new ValueTweener<Color>(getter, setter, endValue, duration, (a, b, t) =>
                new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null) // first use, or the world holding the driver was torn down
            {
                tweens.Clear();
                // DOTween keeps its driver across scene loads with DontDestroyOnLoad. This driver
                // is not kept, so a scene change destroys it, and the next Add drops the pending
                // tweens.
                driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.parent != null) continue;
                if (t.target is Object o && o == null) { t.active = false; continue; } // target destroyed
                t.Goto(t.position + (t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime));
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }
}
