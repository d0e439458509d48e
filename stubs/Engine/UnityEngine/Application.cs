// Unity engine stand-in: Application (scenes, paths), PlayerPrefs (file-backed), Resources, WWW, AssetBundle, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string m_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static string persistentDataPath { get { return m_PersistentDataPath; } set { m_PersistentDataPath = value; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever host it runs on, unlike Unity, which reports
        /// the actual platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        // No outside network on this host.
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) { EngineHost.LoadLevel(name, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadLevel(name, true); }
        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { PlayerPrefs.Save(); EngineHost.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // One JSON file, PlayerPrefs.json, in Application.persistentDataPath; read on first use after the path is set.
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<char, string>> store;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, KeyValuePair<char, string>> Store
        {
            get
            {
                if (store != null && loadedFrom == FilePath) return store;
                loadedFrom = FilePath;
                store = new Dictionary<string, KeyValuePair<char, string>>();
                if (File.Exists(loadedFrom))
                    foreach (KeyValuePair<string, string[]> kv in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(loadedFrom)))
                        store[kv.Key] = new KeyValuePair<char, string>(kv.Value[0][0], kv.Value[1]);
                return store;
            }
        }

        static void Set(string key, char type, string value) { Store[key] = new KeyValuePair<char, string>(type, value); }
        static string Get(string key, char type)
        {
            KeyValuePair<char, string> v;
            return Store.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void DeleteKey(string key) { Store.Remove(key); }
        public static void Save()
        {
            Dictionary<string, string[]> file = new Dictionary<string, string[]>();
            foreach (KeyValuePair<string, KeyValuePair<char, string>> kv in Store)
                file[kv.Key] = new[] { kv.Value.Key.ToString(), kv.Value.Value };
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(file));
        }
    }

    // Assets are blanks named after their path (the last part of it), one per path and type; a prefab
    // holds what the host registered for its path (or for a "*" rule the path begins with).
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        /// <summary>
        /// Never returns null in this stub: a missing path still gives a named blank asset, unlike
        /// Unity, which returns null when nothing is found.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = cache[key] = Blank(path.Substring(path.LastIndexOf('/') + 1), systemTypeInstance);
            if (o is GameObject) EngineHost.BuildPrefab(path, (GameObject)o);
            return o;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Reports done at once and frees nothing, unlike Unity, which unloads assets over the
        /// following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDoneValue = true, progressValue = 1f }; }

        internal static Object Blank(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, false) { placeholder = true };
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, false) { placeholder = true };
                return type == typeof(Transform) ? go.transform : go.AddComponent(type);
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    // file:// URLs are read from disk; every other URL fails (this host has no outside network).
    public class WWW : IDisposable
    {
        readonly string m_Url;
        readonly byte[] m_Bytes;
        readonly string m_Error;

        public WWW(string url)
        {
            m_Url = url;
            if (url.StartsWith("file://"))
            {
                try { m_Bytes = File.ReadAllBytes(url.Substring(7)); }
                catch (Exception e) { m_Error = e.Message; }
            }
            else m_Error = "Could not resolve host: no network";
        }

        /// <summary>
        /// Always done and at full progress, because the file read or failure has already happened
        /// in the constructor, unlike Unity's download, which completes over frames.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return m_Error; } }
        public string text { get { return m_Bytes == null ? "" : Encoding.UTF8.GetString(m_Bytes); } }
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bytes == null) { Debug.LogError("WWW: no asset bundle: " + m_Error); return null; }
                return new AssetBundle { name = Path.GetFileNameWithoutExtension(m_Url) };
            }
        }
        /// <summary>
        /// Always a blank 2x2 texture that ignores the downloaded bytes, unlike Unity, which
        /// decodes the image data.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(m_Url) }; } }
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Resources.Blank(name, typeof(GameObject)); } }
        public Object Load(string name) { return Resources.Blank(name, typeof(GameObject)); }
        public Object Load(string name, Type type) { return Resources.Blank(name, type); }
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
