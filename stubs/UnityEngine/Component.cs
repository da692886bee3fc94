// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: the owner object,
// look-ups, enabled state and coroutines. The engine's messages (Awake, Start, Update ...) are
// called by name by EngineLoop, as the engine does.
using System;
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

        public string tag
        {
            get { return _goOwner.tag; }
            set { _goOwner.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _goOwner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _goOwner.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _goOwner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _goOwner.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return _goOwner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _goOwner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return _goOwner.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _goOwner.GetComponentInParent<T>();
        }

        public bool CompareTag(string value)
        {
            return _goOwner.tag == value;
        }

        public void SendMessage(string methodName)
        {
            _goOwner.SendMessage(methodName);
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

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in _goCoroutines)
                if (c._stack.Count > 0 && c._stack.ToArray()[c._stack.Count - 1] == routine)
                    c._done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in _goCoroutines)
                c._done = true;
        }

        public void Invoke(string methodName, float time)
        {
            _goInvokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        public void CancelInvoke()
        {
            _goInvokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            _goInvokes.RemoveAll(p => p.Key == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return _goInvokes.Exists(p => p.Key == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
