// Unity engine stand-in: Component, Behaviour, MonoBehaviour (coroutines) and message dispatch by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue.transform; } }
        public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
        public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }

        public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
        public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
        public Component[] GetComponents(Type type) { return gameObjectValue.GetComponents(type); }
        public Component GetComponentInChildren(Type type) { return gameObjectValue.GetComponentInChildren(type); }
        public Component[] GetComponentsInChildren(Type type) { return gameObjectValue.GetComponentsInChildren(type); }

        public Animation animation { get { return gameObjectValue.animation; } }
        public Collider collider { get { return gameObjectValue.collider; } }
        public Renderer renderer { get { return gameObjectValue.renderer; } }
        public Camera camera { get { return gameObjectValue.camera; } }
        public AudioSource audio { get { return gameObjectValue.audio; } }

        public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour) EngineHost.RefreshBehaviour((MonoBehaviour)this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
    }

    // Calls a method by name on every MonoBehaviour of an object, private ones and base-class ones included.
    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();

        static MethodInfo[] Candidates(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (cache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            return cache[key] = list.ToArray();
        }

        // With a value: the one-parameter overload that takes it, else the parameterless one.
        // Without: the parameterless one, else one taking a reference.
        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Candidates(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; continue; }
                Type pt = ps[0].ParameterType;
                bool fits = value == null ? !pt.IsValueType : pt.IsInstanceOfType(value);
                if (fits && one == null) one = m;
            }
            return value == null ? none ?? one : one ?? none;
        }

        internal static object Call(MethodInfo m, object target, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (value != null && !pt.IsInstanceOfType(value)) value = Convert.ChangeType(value, pt);
                args = new object[] { value };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { EngineHost.LogException(e.InnerException); return null; }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Find(c.GetType(), name, value);
                if (m == null) continue;
                any = true;
                object r = Call(m, c, value);
                if (r is IEnumerator) EngineHost.StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
            }
            return any;
        }
    }
}
