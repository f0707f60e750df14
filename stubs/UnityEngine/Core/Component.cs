// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System;
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject _engineGo;
        [NonSerialized] internal bool _engineAwoken;
        [NonSerialized] internal bool _engineDestroying;

        public GameObject gameObject => _engineGo;

        public Transform transform => _engineGo?._transform;

        internal override string GetName() => _engineGo?.name;

        internal override void SetName(string value)
        {
            if (_engineGo != null)
            {
                _engineGo.name = value;
            }
        }

        internal override bool IsDead => _engineDestroyed || ReferenceEquals(_engineGo, null) || _engineGo._engineDestroyed;

        public T GetComponent<T>() => _engineGo.GetComponent<T>();

        public T[] GetComponents<T>() => _engineGo.GetComponents<T>();

        public T GetComponentInChildren<T>() => _engineGo.GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => _engineGo.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>() => _engineGo.GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => _engineGo.GetComponentsInChildren<T>(includeInactive);

        /// <summary>
        /// This forwards to GameObject.GetComponentInParent, which searches inactive ancestors too.
        /// Unity's parameterless overload returns only components on active game objects.
        /// </summary>
        public T GetComponentInParent<T>() => _engineGo.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        [NonSerialized] internal bool _engineEnabled;
        [NonSerialized] internal bool _engineStarted;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (!ReferenceEquals(_engineGo, null))
                {
                    Engine.Refresh(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);

        public void StopAllCoroutines() => Engine.StopAllCoroutines(this);
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal bool Done;
        internal int Kind;
        internal int Frame;
        internal double ResumeAt;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
