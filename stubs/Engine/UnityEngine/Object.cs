// Unity engine stand-in: UnityEngine.Object (a destroyed object compares equal to null), Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool destroyed;
        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            EngineHost.QueueDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.Scene())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public static Object Instantiate(Object original) { return Clone(original); }

        // Copies a GameObject with its children and components (public and [SerializeField] fields,
        // references inside the copied tree pointing at the copies), then wakes it like a new scene object.
        static Object Clone(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null)
            {
                // An original that is not a GameObject or a component (for example a
                // ScriptableObject) gets only a shallow memberwise copy here, so its arrays, lists
                // and [Serializable] class fields stay shared with the original. Unity's
                // Instantiate gives the copy its own instances of that serialized data.
                Object copy = (Object)MemberwiseCloneOf(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                Component src = kv.Key as Component;
                if (src == null || src is Transform) continue;
                foreach (FieldInfo f in Serialization.CopiedFields(src.GetType()))
                    f.SetValue(kv.Value, CopyValue(f.GetValue(src), map, 0));
            }
            EngineHost.AddToScene(root);
            EngineHost.Wake(root);
            return original is Component ? map[original] : root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false) { placeholder = src.placeholder };
            go.tag = src.tag; go.activeSelfValue = src.activeSelf;
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[src] = go; map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                // Engine and widget components are copied whole; a project script gets its serialized fields.
                bool engine = c.GetType().Assembly == typeof(Object).Assembly;
                Component nc = (Component)(engine ? MemberwiseCloneOf(c) : Activator.CreateInstance(c.GetType(), true));
                nc.gameObjectValue = go;
                nc.destroyed = false;
                MonoBehaviour mb = nc as MonoBehaviour;
                if (mb != null) mb.awoken = mb.onEnabled = mb.started = false;
                if (c is Behaviour) ((Behaviour)nc).enabledValue = ((Behaviour)c).enabled;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.children.ToArray())
                CopyTree(child.gameObject, map).transform.SetParentRaw(t);
            return go;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object uo = v as Object;
            if (!ReferenceEquals(uo, null)) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
            Array arr = v as Array;
            if (arr != null)
            {
                Array na = (Array)arr.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth), i);
                return na;
            }
            Type t = v.GetType();
            if (depth < 7 && Serialization.IsPlainSerializable(t))
            {
                object c = MemberwiseCloneOf(v);
                foreach (FieldInfo f in Serialization.Fields(t)) f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
                return c;
            }
            // Anything not handled above comes back as the same reference. This includes a List<T>
            // field, which is generic and so is never copied, so the original and the clone end up
            // sharing one list. Unity's Instantiate gives the clone its own list holding the
            // serialized elements.
            return v;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static object MemberwiseCloneOf(object o) { return memberwise.Invoke(o, null); }
    }

    // Which fields Unity would serialize, and the placeholders that stand for a scene's inspector references.
    internal static class Serialization
    {
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (cache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            cache[type] = list;
            return list;
        }

        internal static List<FieldInfo> CopiedFields(Type type)
        {
            if (type.Assembly != typeof(Object).Assembly) return Fields(type);
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return list;
        }

        internal static bool IsPlainSerializable(Type t)
        {
            // A [Serializable] class without a parameterless constructor fails this test, so it is
            // neither deep-copied nor filled with a new instance here. Unity still serializes such
            // classes.
            return t.IsClass && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType
                && (t.Namespace == null || !t.Namespace.StartsWith("System"))
                && t.Assembly != typeof(object).Assembly && t.GetConstructor(Type.EmptyTypes) != null;
        }

        // Null engine references become blank placeholders, null strings "", null arrays empty arrays, null [Serializable]
        // plain classes new instances (as a scene loaded by Unity would leave them).
        internal static void FillPlaceholders(object target, int depth)
        {
            if (depth > 2) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type ft = f.FieldType;
                object v = null;
                if (ft == typeof(string)) v = "";
                else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                else if (typeof(Object).IsAssignableFrom(ft)) v = Placeholder(ft, f.Name, depth);
                else if (IsPlainSerializable(ft))
                {
                    v = Activator.CreateInstance(ft);
                    FillPlaceholders(v, depth + 1);
                }
                if (v != null) f.SetValue(target, v);
            }
        }

        static object Placeholder(Type ft, string name, int depth)
        {
            if (ft.Assembly != typeof(Object).Assembly || ft.IsAbstract) return null;
            if (ft == typeof(GameObject)) return new GameObject(name, false) { placeholder = true };
            if (typeof(Component).IsAssignableFrom(ft))
            {
                GameObject go = new GameObject(name, false) { placeholder = true };
                if (ft == typeof(Transform)) return go.transform;
                if (ft == typeof(Component)) return go.transform;
                return go.AddComponentInternal(ft, depth + 1);
            }
            if (ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            Object o = (Object)Activator.CreateInstance(ft, true);
            o.name = name;
            return o;
        }
    }
}
