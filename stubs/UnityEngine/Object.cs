// Engine stand-in (UnityEngine): the base of every engine object, with the engine's null rule (a destroyed object
// compares equal to null and is false), Destroy at the end of the frame, Instantiate as a copy of a whole tree,
// DontDestroyOnLoad and the Find*OfType look-ups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return this == o;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go == null) return;
            // Walks up from a child to its root and keeps the whole tree; Unity expects a root
            // object or a component on one here and logs a warning when given a child.
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // Objects on active game objects only, as the engine gives them; the array is of the asked type.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Clone(original, parent, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, true, position, rotation);
        }
    }
}
