// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: the owner object,
// look-ups, enabled state and coroutines. The engine's messages (Awake, Start, Update ...) are
// called by name by EngineLoop, as the engine does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _goOwner;

        public GameObject gameObject
        {
            get { return _goOwner; }
        }

        public Transform transform
        {
            get { return _goOwner.transform; }
        }

        public new string name
        {
            get { return _goOwner.name; }
            set { _goOwner.name = value; }
        }

        public T GetComponent<T>()
        {
            return _goOwner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _goOwner.GetComponentInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _goOwner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return _goOwner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && !_destroyed && _goOwner != null && _goOwner.activeInHierarchy; }
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal MonoBehaviour _owner;
        internal object _waitingOn;
        internal int _yieldFrame;
        internal float _resumeTime;
        internal bool _done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _goAwoken;
        internal bool _goStarted;
        internal bool _goEnabledCalled;
        internal List<Coroutine> _goCoroutines = new List<Coroutine>();
        internal List<KeyValuePair<string, float>> _goInvokes = new List<KeyValuePair<string, float>>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine._done = true;
        }

        public void Invoke(string methodName, float time)
        {
            _goInvokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }
    }
}
