// Engine stand-in (UnityEngine): what the engine's serializer does for the scripts. A new component's serialized
// fields start as the serializer leaves them (arrays and lists empty, strings "", [Serializable] classes filled in),
// and Instantiate copies a whole object tree with its components and their serialized fields, re-pointing the
// references inside the copy at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Serializer decides which fields count as serialized and gives null ones on new objects empty
    /// strings, empty arrays and lists, or new [Serializable] instances. Cloner copies a GameObject
    /// tree component by component and records each original object against its copy, compared by
    /// reference. It then copies the serialized field values through that record, so references
    /// inside the tree point into the copy.
    /// </summary>
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool Own(Type t) { return t.Assembly == typeof(Serializer).Assembly; }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (Own(t) ? !f.IsInitOnly : Serialized(f)) yield return f;
                }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return Serializable(f.FieldType);
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays and lists whose elements are themselves arrays or lists also pass here,
            // although Unity does not serialize nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            return Own(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool Filled(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsArray && !t.IsGenericType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > 6 || Own(target.GetType())) return;
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialized(f) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (Filled(ft))
                    {
                        object o = Activator.CreateInstance(ft);
                        FillDefaults(o, depth + 1);
                        f.SetValue(target, o);
                    }
                }
        }
    }

    internal static class Cloner
    {
        sealed class ByReference : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (go == null)
            {
                // Objects outside a GameObject tree get a shallow memberwise copy here, so arrays,
                // lists and class instances in their fields stay shared with the original, whereas
                // Unity duplicates the serialized data.
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(new ByReference());
            Engine.BeginLoad();
            GameObject root;
            try
            {
                root = CopyTree(go, map);
                foreach (KeyValuePair<object, object> pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, typeof(Component), 0);
                root.name = go.name + "(Clone)";
                Transform t = root.transform;
                if (go.transform.parent != null)
                {
                    t.position = go.transform.position;
                    t.rotation = go.transform.rotation;
                    t.localScale = go.transform.lossyScale;
                }
                if (position.HasValue)
                {
                    t.SetParent(parent, false);
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
                else if (parent != null) t.SetParent(parent, worldStays);
            }
            finally
            {
                Engine.EndLoad();
            }
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            if (source.transform is RectTransform) copy.transform.BecomeRect();
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            copy.keep = false;
            Transform from = source.transform, to = copy.transform;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            RectTransform rf = from as RectTransform;
            if (rf != null) ((RectTransform)to).m_SizeDelta = rf.m_SizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
                Engine.ComponentAdded(n);
            }
            foreach (Transform child in from.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.m_Parent = to;
                to.children.Add(cc.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, Type stop, int depth)
        {
            foreach (FieldInfo f in Serializer.SerializedFields(from.GetType(), stop))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : v;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (v is Delegate || !Serializer.Serializable(t) || t.Assembly == typeof(Cloner).Assembly && t.IsValueType) return v;
            object clone = FormatterServices.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(clone, CopyValue(f.GetValue(v), map, depth + 1));
            return clone;
        }
    }
}
