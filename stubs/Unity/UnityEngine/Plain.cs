// Stand-in for Unity's engine API (UnityEngine): physics bodies and colliders, renderers, materials, textures,
// cameras, lights, sky and lightmaps, audio, animation, particles, Input, Screen, Handheld, SystemInfo, Resources.
// Plain: these hold the values set on them and do nothing else (Rigidbody is moved by Host.Frame).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---------------- physics ----------------
    public enum ForceMode { Force, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        public float mass = 1f, drag;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
            else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
            else velocity += force / mass * Time.fixedDeltaTime;
        }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, LocalSize())); } }
        internal virtual Vector3 LocalSize() { return Vector3.one; }
    }
    public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; internal override Vector3 LocalSize() { return size; } }
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; internal override Vector3 LocalSize() { return Vector3.one * radius * 2f; } }

    public struct ContactPoint { public Vector3 point, normal; }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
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
        byte[] m_Data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] data) { m_Data = data; return data != null; }
        public byte[] EncodeToPNG() { return m_Data ?? new byte[0]; }
    }

    public class Shader : Object
    {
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
        Material[] m_Materials = { new Material() };
        public bool enabled = true;
        public Material material { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, farClipPlane = 1000f, orthographicSize = 5f, depth, aspect = 16f / 9f;
        public bool orthographic;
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
            if (orthographic) return new Vector3(0.5f + l.x / (2f * orthographicSize * aspect), 0.5f + l.y / (2f * orthographicSize), l.z);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Math.Max(l.z, 1e-4f);
            return new Vector3(0.5f + l.x / (2f * h * aspect), 0.5f + l.y / (2f * h), l.z);
        }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
    }

    public class Skybox : Behaviour { public Material material; }
    public static class RenderSettings { public static Material skybox; public static bool fog; }
    public sealed class LightmapData { public Texture2D lightmapFar, lightmapNear; }
    public static class LightmapSettings { public static LightmapData[] lightmaps = new LightmapData[0]; }

    // ---------------- audio ----------------
    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, mute, playOnAwake = true;
        bool m_Playing;
        public bool isPlaying { get { return m_Playing && enabled && gameObject.activeInHierarchy; } }
        public void Play() { m_Playing = clip != null; }
        public void PlayOneShot(AudioClip c) { }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    // ---------------- animation ----------------

    public class AnimationEvent
    {
        public string functionName, stringParameter;
        public float time, floatParameter;
        public int intParameter;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public float length = 1f;
        public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); } }
        public void AddEvent(AnimationEvent e) { m_Events.Add(e); }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip = new AnimationClip();
        public bool playAutomatically = true;
        public bool isPlaying { get { return false; } }   // a state counts as finished
        public bool Play() { return clip != null; }
        public bool Play(string name) { return true; }
        public void CrossFade(string name) { }
        public void Stop() { }
        public bool IsPlaying(string name) { return false; }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public int length { get { return keys.Length; } }
        public Keyframe this[int i] { get { return keys[i]; } }
        public int AddKey(float time, float value)
        {
            var l = new List<Keyframe>(keys) { new Keyframe(time, value) };
            l.Sort((a, b) => a.time.CompareTo(b.time)); keys = l.ToArray();
            return l.FindIndex(k => k.time == time);
        }
        /// <summary>Piecewise smooth (Hermite) between keys, flat outside them.</summary>
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                var a = keys[i - 1]; var b = keys[i];
                if (t > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                float u = (t - a.time) / dt, u2 = u * u, u3 = u2 * u;
                return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent + (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float s = t1 == t0 ? 0f : (v1 - v0) / (t1 - t0);
            return new AnimationCurve(new Keyframe(t0, v0, 0f, s), new Keyframe(t1, v1, s, 0f));
        }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
    }


    public struct AnimatorStateInfo
    {
        internal int m_NameHash;
        public float normalizedTime { get { return 1f; } }
        public float length { get { return 1f; } }
        public int nameHash { get { return m_NameHash; } }
        public int shortNameHash { get { return m_NameHash; } }
        public int fullPathHash { get { return m_NameHash; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == m_NameHash; }
    }

    public struct AnimationInfo { public AnimationClip clip; public float weight; }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        readonly Dictionary<int, int> m_States = new Dictionary<int, int>();
        public float speed = 1f;
        T Get<T>(string n) { object v; return m_Params.TryGetValue(n, out v) && v is T t ? t : default(T); }
        public void SetBool(string n, bool v) { m_Params[n] = v; }
        public bool GetBool(string n) { return Get<bool>(n); }
        public void SetInteger(string n, int v) { m_Params[n] = v; }
        public int GetInteger(string n) { return Get<int>(n); }
        public void SetFloat(string n, float v) { m_Params[n] = v; }
        public float GetFloat(string n) { return Get<float>(n); }
        public void SetTrigger(string n) { m_Params[n] = true; }
        public void ResetTrigger(string n) { m_Params.Remove(n); }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { m_States[Math.Max(0, layer)] = StringToHash(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) { Play(stateName, layer); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { int h; m_States.TryGetValue(layer, out h); return new AnimatorStateInfo { m_NameHash = h }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return GetCurrentAnimatorStateInfo(layer); }
        public AnimationInfo[] GetCurrentAnimationClipState(int layer) { return new AnimationInfo[0]; }
        public bool IsInTransition(int layer) { return false; }
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (var ch in name ?? "") h = h * 31 + ch; return h; } }
    }

    // ---------------- particles ----------------
    public class ParticleSystem : Component
    {
        bool m_Playing;
        public bool playOnAwake = true, loop = true;
        public float duration = 5f, startSize = 1f, time;
        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }
        public bool isPaused { get { return false; } }
        public void Play() { m_Playing = true; }
        public void Play(bool withChildren) { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public void Stop(bool withChildren) { m_Playing = false; }
        public void Clear() { }
    }

    // ---------------- input, screen, device ----------------
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public static class Screen
    {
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
        /// <summary>The art is missing: a blank placeholder of the asked type (a GameObject prefab is a blank asset GameObject with an Animator).</summary>
        /// <summary>Untyped, the game loads its pet models (chong/BB_&lt;id&gt;) and its share picture (jieytu, a texture).</summary>
        public static Object Load(string path) { return Load(path, path == "jieytu" ? typeof(Texture2D) : typeof(GameObject)); }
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
