// Stand-in for Unity's UnityEngine.Events.UnityEvent family: runtime listeners called in the order added.
// Runtime listeners are not serialized, so an instantiated copy starts without them (as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] List<Delegate> m_Calls;

        protected void Add(Delegate call) { (m_Calls ?? (m_Calls = new List<Delegate>())).Add(call); }
        // A listener added while invoking is called from the next Invoke on.
        protected Delegate[] Snapshot() => m_Calls == null ? Array.Empty<Delegate>() : m_Calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { foreach (Delegate d in Snapshot()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
    }
}
