// Stand-in for Unity's MonoBehaviour: script components driven by the World's lifecycle; coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }
}
