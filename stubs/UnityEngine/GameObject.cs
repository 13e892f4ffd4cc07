// Engine stand-in (UnityEngine): game objects and components. AddComponent runs Awake and OnEnable at once on an
// active object; SetActive and `enabled` fire OnEnable/OnDisable only on a real change; GameObject.Find sees
// active objects only, by name or by path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool activeSelf = true;
        internal bool isAsset;
        internal bool keep;
        string m_tag = "Untagged";
        int m_layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            base.SetName(name);
            bool rect = components.Contains(typeof(RectTransform));
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            this.components.Add(m_transform);
            Engine.Register(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return m_tag; }
            // This stub keeps any string as the tag. Unity throws for a tag that is not defined.
            set { m_tag = value; }
        }

        public int layer
        {
            get { return m_layer; }
            // Any number is accepted here. Unity logs an error for a layer outside 0 to 31.
            set { m_layer = value; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed || !activeSelf) return false;
                Transform p = m_transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
            {
                m_transform.BecomeRect();
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            Serializer.FillDefaults(c);
            components.Add(c);
            c.Attached();
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        // A path ("Canvas/UI") names an object under its parents; a leading '/' asks for a root.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != parts[i]) { ok = false; break; }
                }
                if (ok && rooted && t.parent != null) ok = false;
                if (ok) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        // Lifecycle state, kept here so that a copy of a component never copies it.
        internal bool awoken;
        internal bool started;
        internal bool live;

        public GameObject gameObject { get { return m_gameObject; } }

        public Transform transform { get { return m_gameObject.transform; } }

        public string tag { get { return m_gameObject.tag; } }

        internal override string GetName() { return m_gameObject.name; }
        internal override void SetName(string value) { m_gameObject.name = value; }

        internal virtual void Attached() { }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.components.OfType<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return m_gameObject.components.Where(type.IsInstanceOfType).ToArray();
        }

        // Depth first, this object first; children only when active.
        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            return FindIn(transform, type, true);
        }

        static Component FindIn(Transform t, Type type, bool self)
        {
            // The object it is called on is searched even when it is inactive. Unity returns a
            // component only from an active object, so on an inactive one it gives null.
            if (self || t.gameObject.activeInHierarchy)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            foreach (Transform child in t.children.ToArray())
            {
                if (!child.gameObject.activeInHierarchy) continue;
                Component c = FindIn(child, type, false);
                if (c != null) return c;
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }
}
