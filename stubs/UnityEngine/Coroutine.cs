// Stand-in for Unity's coroutine types: Coroutine and WaitForSeconds, as the World's scheduler understands them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
