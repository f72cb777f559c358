// Stand-in for Unity's RangeInt: a start and a length.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct RangeInt
    {
        public int start;
        public int length;
        public RangeInt(int start, int length) { this.start = start; this.length = length; }
    }
}
