// Stand-in for DOTween's Tweener: a tween that drives one value from its start (read when it starts) to an end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        protected Tweener() { ease = Ease.OutQuad; } // DOTween's default ease
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> lerp;
        T startValue;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration; this.lerp = lerp;
        }

        internal override void Startup() { startValue = getter(); }

        internal override void Apply(float time)
        {
            float e = duration > 0 ? Evaluate(ease, time / duration) : 1;
            setter(e == 1 ? endValue : lerp(startValue, endValue, e)); // the end value exactly, for callers comparing to it
        }
    }

    // Shakes a transform's localPosition through random points that fade out, ending where it started.
    internal sealed class ShakeTweener : Tweener
    {
        readonly Transform transform;
        readonly Vector3 strength;
        readonly int vibrato;
        readonly float randomness;
        Vector3 start;
        Vector3[] points;

        public ShakeTweener(Transform transform, float duration, Vector3 strength, int vibrato, float randomness)
        {
            this.transform = transform; target = transform; this.duration = duration;
            this.strength = strength; this.vibrato = vibrato; this.randomness = randomness;
        }

        internal override void Startup()
        {
            start = transform.localPosition;
            int n = Mathf.Max(2, (int)(vibrato * duration));
            points = new Vector3[n + 1];
            Vector3 dir = Vector3.zero;
            for (int i = 1; i < n; i++)
            {
                Vector3 rnd = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
                // each direction swings back from the previous one, deviating by up to 'randomness' degrees
                dir = i == 1 ? rnd : (-dir + (rnd - -dir) * Mathf.Clamp01(randomness / 180f)).normalized;
                float fade = 1f - (float)i / n;
                points[i] = new Vector3(dir.x * strength.x, dir.y * strength.y, dir.z * strength.z) * fade;
            }
        }

        internal override void Apply(float time)
        {
            int n = points.Length - 1;
            float f = duration > 0 ? time / duration * n : n;
            int i = Mathf.Min((int)f, n - 1);
            transform.localPosition = start + points[i] + (points[i + 1] - points[i]) * (f - i);
        }
    }
}
