// Stand-in for Unity's engine API (UnityEngine): physics bodies and colliders, renderers, materials, textures,
// cameras, lights, sky and lightmaps, audio, animation, particles, Input, Screen, Handheld, SystemInfo, Resources.
// Plain: these hold the values set on them and do nothing else (Rigidbody is moved by Host.Frame).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---------------- physics ----------------
    public enum ForceMode { Impulse = 1 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        // The game only pushes with an impulse; a body has mass 1 and the push turns nothing.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { velocity += force; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        // A unit box or sphere (diameter 1) scaled with its object.
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        /// <summary>No physics engine: the enabled colliders of active objects in the mask whose bounds come within radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            var l = new List<Collider>();
            foreach (Collider c in Runtime.FindActive(typeof(Collider)))
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var b = c.bounds;
                var p = Vector3.Max(b.min, Vector3.Min(b.max, position));
                if ((p - position).sqrMagnitude <= radius * radius) l.Add(c);
            }
            return l.ToArray();
        }
    }

    // ---------------- graphics ----------------
    public class Texture : Object
    {
        public int width = 4, height = 4;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Gives an empty array, unlike Unity, which returns the texture's pixels encoded as PNG.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new Shader for any name, unlike Unity, which returns null when no shader has
        /// that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { object v; return m_Props.TryGetValue("_MainTex", out v) ? (Texture)v : null; } set { m_Props["_MainTex"] = value; } }
        public Color GetColor(string n) { object v; return m_Props.TryGetValue(n, out v) ? (Color)v : Color.white; }
        public void SetColor(string n, Color c) { m_Props[n] = c; }
    }

    public class Renderer : Component
    {
        Material m_Material = new Material();
        /// <summary>
        /// Returns the same Material as sharedMaterial, unlike Unity, which makes a copy on first
        /// access so that changes touch only this renderer.
        /// </summary>
        public Material material { get { return m_Material; } set { m_Material = value; } }
        public Material sharedMaterial { get { return m_Material; } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, farClipPlane = 1000f, orthographicSize = 5f, aspect = 16f / 9f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main
        {
            get
            {
                foreach (Camera c in Runtime.FindActive(typeof(Camera))) if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = transform.InverseTransformPoint(p);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Math.Max(l.z, 1e-4f);
            return new Vector3(0.5f + l.x / (2f * h * aspect), 0.5f + l.y / (2f * h), l.z);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public static class RenderSettings { public static Material skybox; }
    public sealed class LightmapData { public Texture2D lightmapFar; }
    public static class LightmapSettings { public static LightmapData[] lightmaps = new LightmapData[0]; }

    // ---------------- audio ----------------
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        bool m_Playing;
        public bool isPlaying { get { return m_Playing && enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Nothing ever ends playback here: isPlaying stays true until Stop, a disable or a
        /// deactivated object, unlike Unity, where a clip that is not looping stops at its end.
        /// </summary>
        public void Play() { m_Playing = clip != null; }
        public void Stop() { m_Playing = false; }
        /// <summary>
        /// Does nothing, unlike Unity, which plays the clip at that point through a temporary
        /// source.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public class AudioListener : Behaviour { }

    // ---------------- animation ----------------
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        // No clip plays here, so its events never fire.
        public void AddEvent(AnimationEvent e) { }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip = new AnimationClip();
        public bool Play() { return clip != null; }
    }

    public class AnimationCurve { }

    public struct AnimatorStateInfo
    {
        internal int m_NameHash;
        /// <summary>
        /// Fixed at 1, as though every state has played through once, unlike Unity, where it grows
        /// with the time the state has played.
        /// </summary>
        public float normalizedTime { get { return 1f; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == m_NameHash; }
    }

    public struct AnimationInfo { public AnimationClip clip; }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> m_Params = new Dictionary<string, int>();
        readonly Dictionary<int, int> m_States = new Dictionary<int, int>();
        public void SetInteger(string n, int v) { m_Params[n] = v; }
        public int GetInteger(string n) { int v; m_Params.TryGetValue(n, out v); return v; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { m_States[Math.Max(0, layer)] = StringToHash(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { int h; m_States.TryGetValue(layer, out h); return new AnimatorStateInfo { m_NameHash = h }; }
        /// <summary>
        /// Always empty, unlike Unity, which lists the clips playing in that layer.
        /// </summary>
        public AnimationInfo[] GetCurrentAnimationClipState(int layer) { return new AnimationInfo[0]; }
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (var ch in name ?? "") h = h * 31 + ch; return h; } }
    }

    // ---------------- particles ----------------
    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public void Play() { }
    }

    // ---------------- input, screen, device ----------------
    // PlayerTest counts on Alpha0..Alpha9 and Keypad0..Keypad9 being consecutive.
    public enum KeyCode
    {
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        K = 107, L, M, N,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
    }
    public enum DeviceOrientation { LandscapeLeft = 3, LandscapeRight = 4 }
    public enum ScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }

    /// <summary>
    /// Every reading is fixed: no key, button, touch, axis or tilt is ever reported, unlike Unity,
    /// which reads the device.
    /// </summary>
    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, which reports the real window or display size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class SystemInfo
    {
        static string s_Id;
        /// <summary>A stable id of this machine: a hash of the machine and user names.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    var bytes = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    s_Id = Convert.ToHexString(bytes).ToLowerInvariant();
                }
                return s_Id;
            }
        }
    }

    // ---------------- resources ----------------
    public static class Resources
    {
        /// <summary>Untyped, the game loads its pet models (chong/BB_&lt;id&gt;) and its share picture (jieytu, a texture).</summary>
        public static Object Load(string path) { return Load(path, path == "jieytu" ? typeof(Texture2D) : typeof(GameObject)); }
        /// <summary>The art is missing: a blank placeholder of the asked type (a GameObject prefab is a blank asset GameObject with an Animator).</summary>
        public static Object Load(string path, Type type)
        {
            string name = path == null ? "" : path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                var g = new GameObject(name);
                g.m_Asset = true;
                g.AddComponent<Animator>();
                return g;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var g = new GameObject(name);
                g.m_Asset = true;
                if (type != typeof(Animator)) g.AddComponent<Animator>();
                return g.AddComponent(type);
            }
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(4, 4) { name = name };
            Object o;
            try { o = (Object)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return null; }
            o.name = name;
            return o;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        // MoonSharp sees an assembly named UnityEngine and lists Lua text assets through these: there are none.
        public static Object[] LoadAll(string path, Type type) { return (Object[])Array.CreateInstance(type, 0); }
    }

    public class TextAsset : Object { public string text { get { return ""; } } }
}
