// Stand-in for DOTween's Sequence: a timeline of nested tweens placed by Append/Insert/AppendInterval.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.parent = this; // from now on driven by this sequence, not by DOTween
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            if (atPosition + t.FullDuration > duration) duration = atPosition + t.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        internal override void Startup() { }

        internal override void Apply(float time)
        {
            float st = duration > 0 ? Evaluate(ease, time / duration) * duration : duration;
            foreach (var item in items)
            {
                Tween t = item.Value;
                float local = time >= duration ? t.FullDuration : st - item.Key; // at the end, every tween is at its end
                if (local < 0) { if (t.started) t.Goto(0); continue; }
                if (t.isComplete && local >= t.FullDuration) continue;
                t.Goto(local);
            }
        }
    }
}
