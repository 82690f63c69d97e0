// Stand-in for the Unity engine's UnityEngine.Events (UnityAction, UnityEvent): listeners run in the order added; Invoke works on a snapshot, so a listener added or removed during Invoke takes effect next time; as in Unity, a listener whose target is a destroyed UnityEngine.Object is skipped.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _calls = new List<Delegate>();

        internal void AddCall(Delegate call) { _calls.Add(call); }
        public void RemoveAllListeners() { _calls.Clear(); }

        internal IEnumerable<T> Callable<T>() where T : Delegate
        {
            foreach (Delegate call in _calls.ToArray())
            {
                if (call == null) continue;
                UnityEngine.Object owner = call.Target as UnityEngine.Object;
                if (!ReferenceEquals(owner, null) && owner == null) continue;
                yield return (T)call;
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void Invoke() { foreach (UnityAction call in Callable<UnityAction>()) call(); }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Callable<UnityAction<T0>>()) call(arg0); }
    }
}
