// Unity engine stand-in: the player loop (EngineHost, the host's side of Unity), Time, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float DeltaTime = 1f / 30f;
        /// <summary>Set by Application.Quit: the host ends the player.</summary>
        public static bool QuitRequested;

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<DestroyEntry> destroyQueue = new List<DestroyEntry>();
        static readonly Dictionary<string, List<KeyValuePair<string, Type[]>>> rosters = new Dictionary<string, List<KeyValuePair<string, Type[]>>>();
        static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        static string pendingLevel;
        static AsyncOperation pendingOp;
        static bool inFrame, loading;
        internal static bool Building;
        internal static double time;
        internal static int frameCount;

        class DestroyEntry { public Object obj; public double at; }

        // ---- host API ----
        public static void Register(string sceneName, string objectPath, params Type[] scripts)
        {
            List<KeyValuePair<string, Type[]>> list;
            if (!rosters.TryGetValue(sceneName, out list)) rosters[sceneName] = list = new List<KeyValuePair<string, Type[]>>();
            list.Add(new KeyValuePair<string, Type[]>(objectPath, scripts));
        }

        /// <summary>What a prefab holds: Resources.Load(path) gives a blank that build fills (its project
        /// scripts, tags, child points); a path ending in "*" stands for every path it begins (the longest wins).</summary>
        public static void RegisterPrefab(string path, Action<GameObject> build) { prefabs[path] = build; }
        // Objects made while a prefab is built are the prefab's own: assets, not scene objects.
        internal static bool BuildingPrefab;
        internal static void BuildPrefab(string path, GameObject prefab)
        {
            Action<GameObject> build;
            if (!prefabs.TryGetValue(path, out build))
            {
                string rule = "";
                foreach (string key in prefabs.Keys)
                    if (key.EndsWith("*") && path.StartsWith(key.TrimEnd('*')) && key.Length > rule.Length) rule = key;
                if (rule.Length == 0) return;
                build = prefabs[rule];
            }
            BuildingPrefab = true;
            try { build(prefab); }
            finally { BuildingPrefab = false; }
        }

        /// <summary>Holds the device at a tilt, as the player would (Input.acceleration).</summary>
        public static void SetAcceleration(Vector3 value) { Input.accelerationValue = value; }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunFor(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end && DeltaTime > 0f) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                frameCount++;
                time += DeltaTime;
                GameObject[] objs = scene.ToArray();
                foreach (MonoBehaviour mb in Behaviours(objs))
                    if (!mb.started && Runs(mb))
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                foreach (MonoBehaviour mb in Behaviours(objs)) if (mb.started && Runs(mb)) Call(mb, "Update");
                StepCoroutines();
                foreach (MonoBehaviour mb in Behaviours(objs)) if (mb.started && Runs(mb)) Call(mb, "LateUpdate");
                foreach (DestroyEntry d in destroyQueue.ToArray())
                    if (d.at <= time + 1e-6)
                    {
                        destroyQueue.Remove(d);
                        if (d.obj) DestroyNow(d.obj);
                    }
            }
            finally { inFrame = false; }
            if (pendingLevel != null)
            {
                string level = pendingLevel; AsyncOperation op = pendingOp;
                pendingLevel = null; pendingOp = null;
                LoadNow(level);
                if (op != null) { op.isDoneValue = true; op.progressValue = 1f; }
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) if (go && go.transform.parent == null) DestroyNow(go);
            scene.Clear(); coroutines.Clear(); destroyQueue.Clear(); rosters.Clear();
            prefabs.Clear();
            pendingLevel = null; pendingOp = null; Building = false; loading = false;
            time = 0; frameCount = 0; DeltaTime = 1f / 30f; QuitRequested = false;
            Application.loadedLevelName = "";
            Resources.cache.Clear();
            Input.accelerationValue = Vector3.zero;
        }

        // ---- scene ----
        internal static List<GameObject> Scene() { return scene; }

        internal static void AddToScene(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
                if (!t.gameObject.inScene) { t.gameObject.inScene = true; scene.Add(t.gameObject); }
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject[] objs)
        {
            foreach (GameObject go in objs)
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) yield return (MonoBehaviour)c;
            }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabledValue && mb.gameObjectValue.activeInHierarchy; }

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> lifecycle = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static void Call(MonoBehaviour mb, string method)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(mb.GetType(), method);
            MethodInfo m;
            if (!lifecycle.TryGetValue(key, out m)) lifecycle[key] = m = Messages.Find(mb.GetType(), method, null);
            if (m == null || m.GetParameters().Length != 0) return;
            object r = Messages.Call(m, mb, null);
            if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
        }

        // Awake and OnEnable of a new component, or of every component of a new tree (once active).
        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour) RefreshBehaviour((MonoBehaviour)c);
        }
        internal static void Wake(GameObject root)
        {
            foreach (Transform t in root.transform.SelfAndDescendants())
                foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
        }
        internal static void RefreshActive(GameObject go)
        {
            if (Building || !go.inScene) return;
            Wake(go);
        }
        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed || Building || !mb.gameObjectValue.inScene) return;
            bool active = mb.gameObjectValue.activeInHierarchy;
            if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.destroyed) return;
            bool on = active && mb.enabledValue;
            if (on && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable"); }
            else if (!on && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
            if (!active) StopCoroutines(mb);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            destroyQueue.Add(new DestroyEntry { obj = obj, at = time + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Transform> tree = new List<Transform>(go.transform.SelfAndDescendants());
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
                foreach (Transform t in tree)
                {
                    t.gameObject.destroyed = true;
                    RemoveRef(scene, t.gameObject);
                }
                if (go.transform.parent != null) RemoveRef(go.transform.parent.children, go.transform);
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (comp != null) { DestroyComponent(comp); RemoveRef(comp.gameObjectValue.components, comp); return; }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
                if (mb.awoken) Call(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            c.destroyed = true;
        }

        // ---- scenes ----
        internal static AsyncOperation LoadLevel(string name, bool async)
        {
            AsyncOperation op = async ? new AsyncOperation() : null;
            if (inFrame || loading || async) { pendingLevel = name; pendingOp = op; }
            else LoadNow(name);
            return op;
        }

        static void LoadNow(string name)
        {
            loading = true;
            try { Load(name); }
            finally { loading = false; }
        }

        static void Load(string name)
        {
            foreach (GameObject go in scene.ToArray())
                if (go && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            destroyQueue.RemoveAll(d => !d.obj);
            Application.loadedLevelName = name;
            List<KeyValuePair<string, Type[]>> roster;
            if (!rosters.TryGetValue(name, out roster)) return;
            Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
            List<GameObject> order = new List<GameObject>();
            Building = true;
            try
            {
                foreach (KeyValuePair<string, Type[]> entry in roster)
                {
                    string path = "";
                    GameObject parent = null;
                    foreach (string part in entry.Key.Trim('/').Split('/'))
                    {
                        path += "/" + part;
                        GameObject go;
                        if (!made.TryGetValue(path, out go))
                        {
                            made[path] = go = new GameObject(part);
                            if (parent != null) go.transform.SetParentRaw(parent.transform);
                            if (part == "Main Camera") { go.tag = "MainCamera"; go.AddComponent(typeof(Camera)); }
                            order.Add(go);
                        }
                        parent = go;
                    }
                    foreach (Type t in entry.Value) parent.AddComponent(t);
                }
            }
            finally { Building = false; }
            foreach (GameObject go in order) Wake(go);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObjectValue.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more || c.done) { c.done = true; coroutines.Remove(c); return; }
            object w = c.routine.Current;
            c.frame = frameCount;
            if (w is WaitForSeconds) c.resumeAt = time + ((WaitForSeconds)w).seconds;
            if (w is IEnumerator) w = StartCoroutine(c.owner, (IEnumerator)w);
            c.waiting = w;
        }

        static bool Ready(Coroutine c)
        {
            object w = c.waiting;
            if (w is WaitForSeconds) return time + 1e-6 >= c.resumeAt;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return frameCount > c.frame;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
                if (Ready(c)) Advance(c);
            }
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
        }

        // ---- misc ----
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        internal static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
    }

    public static class Time
    {
        public static float time { get { return (float)EngineHost.time; } }
        /// <summary>
        /// Each frame advances by the fixed DeltaTime the host sets, which is 1/30 s unless
        /// changed, rather than by measured time as in Unity.
        /// </summary>
        public static float deltaTime { get { return EngineHost.DeltaTime; } }
        /// <summary>
        /// This returns game time, so it stops when frames stop and follows DeltaTime; Unity
        /// returns wall-clock time.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)EngineHost.time; } }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waiting;
        internal double resumeAt;
        internal int frame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool isDoneValue;
        internal float progressValue;
        public bool isDone { get { return isDoneValue; } }
        /// <summary>
        /// Progress stays 0 until the level loads at the end of a Frame call and then jumps to 1;
        /// Unity reports progress along the way.
        /// </summary>
        public float progress { get { return progressValue; } }
    }
}
