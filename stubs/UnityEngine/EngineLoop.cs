// Stand-in for the Unity engine's player loop. One static Step advances Time and runs Start,
// Update, Invoke timers, coroutines, LateUpdate, LeanTween and pending destroys. The engine's
// messages are found by name (private ones too) and called by reflection, as the engine does;
// an exception thrown by a behaviour is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
        private static readonly List<KeyValuePair<Object, float>> _pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        /// <summary>Length of one frame in seconds.</summary>
        public static float FrameTime = 1f / 60f;

        private static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (_messages.TryGetValue(key, out m))
                return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                    break;
            }
            _messages[key] = m;
            return m;
        }

        /// <summary>Calls a message by name; an IEnumerator result runs as a coroutine.</summary>
        internal static bool CallMessage(Component c, string name)
        {
            MethodInfo m = FindMessage(c.GetType(), name);
            if (m == null)
                return false;
            try
            {
                object r = m.Invoke(c, null);
                if (r is IEnumerator && c is MonoBehaviour)
                    StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb._destroyed)
                return;
            if (!mb._goAwoken)
            {
                mb._goAwoken = true;
                CallMessage(mb, "Awake");
            }
            if (mb._enabled && !mb._goEnabledCalled && !mb._destroyed && mb.gameObject.activeInHierarchy)
            {
                mb._goEnabledCalled = true;
                CallMessage(mb, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb._goEnabledCalled)
            {
                mb._goEnabledCalled = false;
                CallMessage(mb, "OnDisable");
            }
        }

        internal static void HierarchyActiveChanged(GameObject root, bool active)
        {
            List<GameObject> all = new List<GameObject>();
            GameObject.Collect(root, all);
            foreach (GameObject go in all)
            {
                if (go._destroyed || !go._isLive)
                    continue;
                if (active && !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null)
                        continue;
                    if (active)
                    {
                        Wake(mb);
                    }
                    else
                    {
                        Disable(mb);
                        foreach (Coroutine co in mb._goCoroutines)
                            co._done = true;
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.gameObject._isLive || !mb.gameObject.activeInHierarchy)
                return;
            if (mb._enabled)
                Wake(mb);
            else
                Disable(mb);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            _pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                GameObject.Collect(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.Components.ToArray())
                        if (c is MonoBehaviour)
                            Disable((MonoBehaviour)c);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb._goAwoken)
                            CallMessage(mb, "OnDestroy");
                        c._destroyed = true;
                    }
                    g._destroyed = true;
                }
                go.transform.SetParentRaw(null);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                // Destroying a Transform does nothing in this stub. Unity also refuses it, but
                // logs an error.
                if (comp is Transform)
                    return;
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    Disable(mb);
                    if (mb._goAwoken)
                        CallMessage(mb, "OnDestroy");
                }
                comp._destroyed = true;
                comp.gameObject.RemoveComponent(comp);
                return;
            }
            obj._destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            Coroutine co = new Coroutine();
            co._owner = owner;
            co._stack.Push(routine);
            owner._goCoroutines.Add(co);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static bool Ready(Coroutine co)
        {
            object w = co._waitingOn;
            if (w == null)
                return Time.frameCount > co._yieldFrame;
            if (w is WaitForSeconds)
                return Time.time >= co._resumeTime;
            if (w is CustomYieldInstruction)
                return !((CustomYieldInstruction)w).keepWaiting;
            if (w is Coroutine)
                return ((Coroutine)w)._done;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            // Any other yielded value, WaitForEndOfFrame included, resumes on the next frame here.
            // Unity resumes WaitForEndOfFrame at the end of the same frame.
            return Time.frameCount > co._yieldFrame;
        }

        /// <summary>Runs a coroutine until its next wait, stepping into nested routines.</summary>
        private static void Advance(Coroutine co)
        {
            while (!co._done)
            {
                if (co._owner._destroyed)
                {
                    co._done = true;
                    break;
                }
                IEnumerator top = co._stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co._done = true;
                    break;
                }
                if (!more)
                {
                    co._stack.Pop();
                    if (co._stack.Count == 0)
                        co._done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction))
                {
                    co._stack.Push((IEnumerator)y);
                    continue;
                }
                co._waitingOn = y;
                co._yieldFrame = Time.frameCount;
                if (y is WaitForSeconds)
                    co._resumeTime = Time.time + ((WaitForSeconds)y).Seconds;
                break;
            }
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            List<GameObject> live = GameObject.LiveObjects();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in live)
                foreach (Component c in go.Components)
                    if (c is MonoBehaviour)
                        behaviours.Add((MonoBehaviour)c);

            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb._goStarted && mb.isActiveAndEnabled && mb._goAwoken)
                {
                    mb._goStarted = true;
                    CallMessage(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
                if (mb._goStarted && mb.isActiveAndEnabled)
                    CallMessage(mb, "Update");
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb._destroyed || mb._goInvokes.Count == 0)
                    continue;
                foreach (KeyValuePair<string, float> inv in mb._goInvokes.ToArray())
                {
                    if (inv.Value <= Time.time)
                    {
                        mb._goInvokes.Remove(inv);
                        CallMessage(mb, inv.Key);
                    }
                }
            }
            foreach (Coroutine co in _coroutines.ToArray())
                if (!co._done && Ready(co))
                    Advance(co);
            _coroutines.RemoveAll(c => c._done);
            foreach (MonoBehaviour mb in behaviours)
            {
                mb._goCoroutines.RemoveAll(c => c._done);
                if (mb._goStarted && mb.isActiveAndEnabled)
                    CallMessage(mb, "LateUpdate");
            }
            LeanTween.Update();
            foreach (KeyValuePair<Object, float> p in _pendingDestroy.ToArray())
            {
                if (p.Value <= Time.time)
                {
                    _pendingDestroy.Remove(p);
                    DestroyNow(p.Key);
                }
            }
            _keys.Clear();
        }

        /// <summary>Runs frames for the given number of seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>Runs frames until the condition holds or the seconds pass; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds, bool realTime = false)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            float endGame = Time.time + seconds;
            while (!condition())
            {
                if (realTime ? DateTime.UtcNow > end : Time.time > endGame)
                    return false;
                Step();
                if (realTime)
                    System.Threading.Thread.Sleep((int)(FrameTime * 1000));
            }
            return true;
        }

        internal static void PressKey(KeyCode key)
        {
            _keys.Add(key);
        }

        internal static bool KeyDown(KeyCode key)
        {
            return _keys.Contains(key);
        }

        /// <summary>Destroys every object and clears the loop's state (a fresh start, for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.LiveObjects())
                if (go.transform.parent == null)
                    DestroyNow(go);
            _pendingDestroy.Clear();
            _coroutines.Clear();
            _keys.Clear();
            LeanTween.cancelAll();
            SceneManagement.SceneManager.ResetScenes();
        }
    }
}
