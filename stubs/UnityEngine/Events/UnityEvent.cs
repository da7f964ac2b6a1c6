// Stand-in for Unity's UnityEvent family: listeners added at run time are kept in a plain list and invoked in order.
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
        // Not public and not [SerializeField]: the serializer and Instantiate leave run-time listeners alone, as Unity does.
        readonly List<Delegate> calls = new List<Delegate>();

        protected void AddCall(Delegate call) { if (call != null) calls.Add(call); }
        protected void RemoveCall(Delegate call) => calls.RemoveAll(c => c.Equals(call));
        protected Delegate[] Calls() => calls.ToArray();
        public void RemoveAllListeners() => calls.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke() { foreach (UnityAction c in Calls()) c(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls()) c(arg0); }
    }
}
