// Stand-in for the Unity engine's GameObject: components, active state driving the
// Awake/OnEnable/OnDisable messages, look-ups by name and type. Plain C#, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> _live = new List<GameObject>();
        private readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isLive;
        internal bool _keepOnLoad;

        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, true)
        {
        }

        internal GameObject(string name, bool rect, bool live)
        {
            this.name = name;
            Transform tr = rect ? new RectTransform() : new Transform();
            tr._goOwner = this;
            _components.Add(tr);
            if (live)
            {
                _isLive = true;
                _live.Add(this);
            }
        }

        internal List<Component> Components
        {
            get { return _components; }
        }

        internal static List<GameObject> LiveObjects()
        {
            _live.RemoveAll(g => g._destroyed);
            return new List<GameObject>(_live);
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject._activeSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            if (!_isLive)
            {
                _activeSelf = value;
                return;
            }
            bool before = activeInHierarchy;
            _activeSelf = value;
            bool after = activeInHierarchy;
            if (before != after)
                EngineLoop.HierarchyActiveChanged(this, after);
        }

        /// <summary>
        /// Makes this tree part of the running scene: Awake and OnEnable for what is active.
        /// </summary>
        internal void Live(bool wake)
        {
            List<GameObject> all = new List<GameObject>();
            Collect(this, all);
            foreach (GameObject go in all)
            {
                if (!go._isLive)
                {
                    go._isLive = true;
                    _live.Add(go);
                }
            }
            if (wake && activeInHierarchy)
                EngineLoop.HierarchyActiveChanged(this, true);
        }

        internal static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            for (int i = 0; i < go.transform.childCount; i++)
                Collect(go.transform.GetChild(i).gameObject, into);
        }

        internal Component AttachComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c._goOwner = this;
            if (c is UI.Graphic && !(transform is RectTransform))
            {
                // A UI graphic requires a RectTransform: the engine puts one in the Transform's place.
                Transform old = transform;
                RectTransform rt = new RectTransform();
                rt._goOwner = this;
                rt.CopyLocal(old);
                Transform parent = old.parent;
                int index = old.GetSiblingIndex();
                old.SetParentRaw(null);
                _components[0] = rt;
                rt.SetParentRaw(parent);
                rt.SetSiblingIndex(index);
                foreach (Transform child in old)
                    child.SetParentRaw(rt);
            }
            _components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform))
                return transform;
            Component c = AttachComponent(type);
            if (_isLive && activeInHierarchy)
                EngineLoop.Wake(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            _components.Remove(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in _components)
                if (!c._destroyed && c is T)
                    found.Add((T)(object)c);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return null;
            Component c = GetComponent(type);
            if (c != null)
                return c;
            for (int i = 0; i < transform.childCount; i++)
            {
                c = transform.GetChild(i).gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null)
                    return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            List<GameObject> all = new List<GameObject>();
            Collect(this, all);
            foreach (GameObject go in all)
            {
                if (!includeInactive && !go.activeInHierarchy)
                    continue;
                found.AddRange(go.GetComponents<T>());
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Every object up the parent chain is searched, whether active or not, in this stub.
            // Unity differs: this overload skips components on inactive GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        /// <summary>
        /// Finds an active object by name, or by a path of names from a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    string head = path.Split('/')[0];
                    if (go.transform.parent == null && go.name == head)
                    {
                        Transform t = go.transform.Find(path.Substring(head.Length).TrimStart('/'));
                        if (t != null && t.gameObject.activeInHierarchy)
                            return t.gameObject;
                    }
                }
                else if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
