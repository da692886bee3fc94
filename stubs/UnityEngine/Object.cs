// Stand-in for the Unity engine's UnityEngine.Object: name, instance id, a destroyed object that
// compares equal to null, Instantiate as a deep copy of a GameObject tree, deferred Destroy,
// DontDestroyOnLoad and the FindObjectOfType look-up. Plain C#, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId = 1;
        private readonly int _instanceId = _nextId++;
        internal bool _destroyed;

        public string name { get; set; }

        public override string ToString()
        {
            // GetType().Name gives the short type name, as in "Cube (GameObject)". Unity prints
            // the full type name, as in "Cube (UnityEngine.GameObject)".
            return (name ?? "") + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return this == (other as Object) && (other == null || other is Object);
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
                go = ((Component)target).gameObject;
            if (go != null)
                go.transform.root.gameObject._keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // In this stub, the clone is made live inside the call above, with Awake and OnEnable
            // sent, before position and rotation are set here. Unity differs: those callbacks
            // already see the given position and rotation.
            T copy = (T)Instantiate((Object)original, null, false);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // ScriptableObjects and art: a field-by-field copy.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                SceneCloner.CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject cloneGo = SceneCloner.CloneTree(srcGo, out Dictionary<Object, Object> map);
            cloneGo.name = srcGo.name + "(Clone)";
            if (parent != null)
                cloneGo.transform.SetParent(parent, worldPositionStays);
            cloneGo.Live(true);
            if (original is GameObject)
                return cloneGo;
            return map[original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type == typeof(GameObject))
                    return go;
                foreach (Component c in go.Components)
                    if (type.IsInstanceOfType(c))
                        return c;
            }
            return null;
        }
    }

    /// <summary>
    /// Copies GameObject trees and serialized fields the way Instantiate does.
    /// </summary>
    internal static class SceneCloner
    {
        public static GameObject CloneTree(GameObject src, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            GameObject root = CloneShape(src, map);
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            return root;
        }

        private static GameObject CloneShape(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name, src.transform is RectTransform, false);
            copy._activeSelf = src._activeSelf;
            copy.layer = src.layer;
            map[src] = copy;
            map[src.transform] = copy.transform;
            copy.transform.CopyLocal(src.transform);
            foreach (Component c in src.Components)
            {
                if (c is Transform)
                    continue;
                Component cc = copy.AttachComponent(c.GetType());
                if (c is Behaviour)
                    ((Behaviour)cc)._enabled = ((Behaviour)c)._enabled;
                map[c] = cc;
            }
            for (int i = 0; i < src.transform.childCount; i++)
            {
                GameObject child = CloneShape(src.transform.GetChild(i).gameObject, map);
                child.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        public static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                return false;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        public static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type cur = t; cur != null && cur != typeof(Object) && cur != typeof(object); cur = cur.BaseType)
            {
                foreach (FieldInfo f in cur.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f) || cur.Assembly == typeof(Object).Assembly && !f.IsStatic)
                        fields.Add(f);
            }
            return fields;
        }

        public static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly && (f.Name.StartsWith("_go") || f.Name == "_coroutines"))
                    continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        public static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null field of a [Serializable] class type stays null on the copy. Unity's
            // serializer differs: it gives the clone a new default instance for such a field.
            if (value == null)
                return null;
            Type t = value.GetType();
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType && t.Namespace == "UnityEngine")
                return value;
            if (t.IsArray)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(value is IDictionary) && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null))
            {
                object copy = Activator.CreateInstance(t);
                CopyFields(value, copy, map);
                return copy;
            }
            // A Dictionary in a public or [SerializeField] field ends up here, so the copy shares
            // the original's instance. Unity differs: it does not serialize dictionaries, so the
            // clone's field keeps whatever its own initializer made.
            return value;
        }
    }
}
