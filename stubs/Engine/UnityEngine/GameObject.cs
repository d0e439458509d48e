// Unity engine stand-in: GameObject (components, active state, Find by name/path/tag, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool inScene;
        internal bool keepOnLoad;
        // A blank placeholder answers for the scene content it stands for: asked for an engine or widget
        // component or a child it lacks, it gets a blank one.
        internal bool placeholder;
        Transform m_Transform;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, !EngineHost.BuildingPrefab) { }
        // A scene object is registered at once; otherwise it is an asset-like blank (prefab, placeholder).
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.gameObjectValue = this;
            components.Add(m_Transform);
            if (scene) EngineHost.AddToScene(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return true;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            EngineHost.RefreshActive(this);
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in m_Transform.SelfAndDescendants()) t.gameObject.activeSelfValue = state;
            EngineHost.RefreshActive(this);
        }

        // Components
        public Component AddComponent(Type componentType) { return AddComponentInternal(componentType, 0); }

        internal Component AddComponentInternal(Type componentType, int depth)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponentInternal(r.m_Type0, depth);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectValue = this;
            Serialization.FillPlaceholders(c, depth);
            components.Add(c);
            if (inScene && !EngineHost.Building) EngineHost.Wake(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return placeholder ? Blank(type) : null;
        }
        Component Blank(Type type)
        {
            if (type == null || type.Assembly != typeof(Object).Assembly || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
            return AddComponentInternal(type, 1);
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return placeholder ? Blank(typeof(Object).Assembly.GetType("UnityEngine." + type) ?? typeof(Object).Assembly.GetType(type)) : null;
        }
        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }
        public Component GetComponentInChildren(Type type)
        {
            foreach (Transform t in m_Transform.SelfAndDescendants())
                if (t.gameObject.activeInHierarchy)
                {
                    Component c = t.gameObject.GetComponent(type);
                    if (c != null) return c;
                }
            return null;
        }
        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Transform t in m_Transform.SelfAndDescendants())
                if (t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents(type));
            return list.ToArray();
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        // Messages
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // Inactive objects receive no messages.
            if (!(activeInHierarchy && Messages.Send(this, methodName, value)) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        // Finding
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Split('/');
            if (name.StartsWith("/"))
            {
                foreach (GameObject go in EngineHost.Scene())
                {
                    if (go.transform.parent != null || go.name != parts[1] || !go.activeSelf) continue;
                    Transform t = go.transform;
                    for (int i = 2; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.Scene())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != parts[i]) break;
                }
                if (i < 0) return go;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            // Any tag string is accepted here, and a tag nobody uses just yields an empty array.
            // Unity instead throws a UnityException when the tag is not defined in the project's
            // tag list.
            foreach (GameObject go in EngineHost.Scene()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
