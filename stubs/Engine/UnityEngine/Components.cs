// Unity engine stand-in: built-in components and assets as plain state (nothing is drawn, played or simulated).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.Scene())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }
        /// <summary>
        /// The position is ignored, so the ray always starts at the camera and points along its
        /// forward axis; Unity instead casts the ray through the given screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
    }

    public class Skybox : Behaviour { public Material material; }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get { return m_Playing; } }
        /// <summary>
        /// Play only sets a flag, so isPlaying stays true until Stop is called, even for a clip
        /// that does not loop; in Unity it turns false once a non-looping clip ends.
        /// </summary>
        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float length;
    }

    // Clips are named states; nothing plays, so nothing is ever left playing.
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (name == null) return new AnimationState();
                // Any name creates and keeps a new state, and a null name gives a fresh state that
                // is not kept; Unity returns null for a clip the component does not hold.
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool isPlaying { get { return false; } }
        public bool IsPlaying(string name) { return false; }
        public bool Play() { return true; }
        public bool Play(string animation) { this[animation].time = 0f; return true; }
        public void CrossFade(string animation) { this[animation].time = 0f; }
        public void CrossFade(string animation, float fadeLength) { CrossFade(animation); }
        public void Stop() { }
        public void Stop(string name) { }
        public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
    }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }


    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }
    }

    // One material of its own per renderer, made on first use, as Unity does when .material(s) is read.
    public class Renderer : Component
    {
        Material[] m_Materials;
        public bool enabled = true;
        public Material[] materials
        {
            get { if (m_Materials == null) m_Materials = new[] { new Material { name = name } }; return m_Materials; }
            set { m_Materials = value; }
        }
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones = new Transform[0]; }
    public class Mesh : Object { }

    public class Collider : Component
    {
        public bool enabled = true;
        // No physics: a ray hits nothing.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
    }
    public class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
