// Stand-in for Unity's UnityEngine.Keyframe: one key (time, value) of an AnimationCurve.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public Keyframe(float time, float value) { this.time = time; this.value = value; }

        public float time { get; }
        public float value { get; }
    }
}
