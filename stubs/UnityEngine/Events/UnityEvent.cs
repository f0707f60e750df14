// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Runtime listeners only: kept in add order, removed by delegate equality, invoked over a snapshot.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> _calls;

        public int GetPersistentEventCount()
        {
            // Always 0 in this stub, which keeps no persistent (serialized) listeners; Unity
            // counts the listeners set up in the Inspector.
            return 0;
        }

        public void RemoveAllListeners()
        {
            _calls?.Clear();
        }

        internal void AddCall(Delegate call)
        {
            if (call == null) return;
            if (_calls == null) _calls = new List<Delegate>();
            _calls.Add(call);
        }

        internal void RemoveCall(Delegate call)
        {
            if (call == null || _calls == null) return;
            _calls.RemoveAll(c => c.Equals(call));
        }

        internal Delegate[] Snapshot()
        {
            return _calls == null || _calls.Count == 0 ? Array.Empty<Delegate>() : _calls.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveCall(call);
        }

        public void Invoke()
        {
            foreach (var call in Snapshot())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (var call in Snapshot())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0, T1> call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction<T0, T1> call)
        {
            RemoveCall(call);
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var call in Snapshot())
            {
                ((UnityAction<T0, T1>)call)(arg0, arg1);
            }
        }
    }
}
