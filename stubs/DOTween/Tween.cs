// Stand-in for DOTween's Tween: the timeline shared by tweeners and sequences (duration, loops, ease, OnComplete).
// The DOTween driver advances top-level tweens once per frame; a sequence advances the tweens nested in it.
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1; // -1 = infinite
        internal LoopType loopType;
        internal Ease ease;
        internal bool isIndependentUpdate, active = true, started, isComplete;
        internal Sequence parent;
        internal float position; // elapsed time on the whole timeline (all loops)
        internal TweenCallback onComplete;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal abstract void Startup();              // reads the start values when the tween first runs
        internal abstract void Apply(float time);      // sets the values at 0..duration of one forward pass

        internal void Goto(float to)
        {
            if (!started) { started = true; Startup(); }
            float full = FullDuration;
            isComplete = to >= full;
            if (isComplete) to = full;
            position = to;
            int loop = isComplete ? loops - 1 : duration > 0 ? (int)(to / duration) : 0;
            float t = isComplete ? duration : to - loop * duration;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - t : t);
            if (isComplete)
            {
                if (onComplete != null) onComplete();
                if (parent == null) active = false; // auto-kill
            }
        }

        // Stops the tween where it is; OnComplete is not called.
        public void Kill() { active = false; }

        // Jumps to the end and fires OnComplete (nested tweens' too). Infinite loops can't complete.
        public void Complete()
        {
            if (!active || parent != null || loops < 0) return;
            Goto(FullDuration);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
                default: // InOutBack
                    const float s = 1.70158f * 1.525f;
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
            }
        }
    }
}
