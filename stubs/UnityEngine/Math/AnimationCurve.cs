// Stand-in for Unity's UnityEngine.AnimationCurve: keys over time, evaluated by linear interpolation
// between neighbouring keys and held at the first/last key outside their range.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = (Keyframe[])keys.Clone();
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float time)
        {
            Keyframe[] k = m_Keys;
            if (k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 1;
            while (k[i].time < time) i++;
            Keyframe a = k[i - 1], b = k[i];
            float span = b.time - a.time;
            return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
        }
    }
}
