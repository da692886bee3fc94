// Stand-in for the Unity engine's Transform and RectTransform: parent and children, sibling
// order, local and world translation, scale and rotation (no rendering).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Vector3 _localScale = Vector3.one;
        private Quaternion _localRotation = Quaternion.identity;

        internal void CopyLocal(Transform src)
        {
            _localPosition = src._localPosition;
            _localScale = src._localScale;
            _localRotation = src._localRotation;
            if (this is RectTransform && src is RectTransform)
                ((RectTransform)this).CopyRect((RectTransform)src);
        }

        public Transform parent
        {
            get { return _parent; }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(_children).GetEnumerator();
        }

        internal void SetParentRaw(Transform p)
        {
            if (_parent != null)
                _parent._children.Remove(this);
            _parent = p;
            if (p != null)
                p._children.Add(this);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent)
                return;
            Vector3 world = position;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            SetParentRaw(p);
            // Only position and scale are kept here; Unity also keeps the world rotation, which
            // this stub leaves as the old local rotation under the new parent.
            if (worldPositionStays)
            {
                position = world;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            if (gameObject._isLive)
            {
                if (p != null && !p.gameObject._isLive)
                    p.gameObject.Live(false);
                bool nowActive = gameObject.activeInHierarchy;
                if (nowActive != wasActive)
                    EngineLoop.HierarchyActiveChanged(gameObject, nowActive);
            }
            else if (p != null && p.gameObject._isLive)
            {
                gameObject.Live(true);
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0 ? a : a / b;
        }

        public Transform Find(string n)
        {
            Transform cur = this;
            if (string.IsNullOrEmpty(n))
                return this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur._children)
                {
                    if (c.gameObject.name == part && !c._destroyed)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                    return null;
                cur = next;
            }
            return cur;
        }

        public int GetSiblingIndex()
        {
            // A root transform always reports 0 here, where Unity gives its place among the
            // scene's root objects.
            return _parent == null ? 0 : _parent._children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // Does nothing for a root here, where Unity reorders the scene's root objects.
            if (_parent == null)
                return;
            _parent._children.Remove(this);
            index = Mathf.Clamp(index, 0, _parent._children.Count);
            _parent._children.Insert(index, this);
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = _localScale;
                for (Transform t = _parent; t != null; t = t._parent)
                    s = Vector3.Scale(s, t._localScale);
                return s;
            }
        }

        public Vector3 position
        {
            get
            {
                Vector3 p = _localPosition;
                for (Transform t = _parent; t != null; t = t._parent)
                    p = t._localRotation * Vector3.Scale(p, t._localScale) + t._localPosition;
                return p;
            }
            set
            {
                if (_parent == null)
                {
                    _localPosition = value;
                    return;
                }
                Vector3 pp = _parent.position;
                Vector3 ps = _parent.lossyScale;
                Vector3 d = Quaternion.Inverse(_parent.rotation) * (value - pp);
                _localPosition = new Vector3(Div(d.x, ps.x), Div(d.y, ps.y), Div(d.z, ps.z));
            }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion r = _localRotation;
                for (Transform t = _parent; t != null; t = t._parent)
                    r = t._localRotation * r;
                return r;
            }
            set
            {
                _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
            }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            // Setting uses only x and y, giving a rotation about z; Unity turns the right axis
            // toward the full vector.
            set { rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        internal void CopyRect(RectTransform src)
        {
            sizeDelta = src.sizeDelta;
        }
    }
}
