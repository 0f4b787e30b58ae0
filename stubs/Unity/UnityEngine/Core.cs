// Stand-in for Unity's engine API (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour.
// Written from the calls the game's scripts make; the frame loop lives in Runtime.cs (Host).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Cube is defined, with the value 3 that Unity gives it; Unity's other primitive kinds
    /// are absent.
    /// </summary>
    public enum PrimitiveType { Cube = 3 }

    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && m_Destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // --- creation / destruction ---
        public static Object Instantiate(Object original) { return Runtime.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Runtime.Clone(original); }
        public static void Destroy(Object obj) { Runtime.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { Runtime.DontDestroy(target); }

        // --- finding ---
        public static Object FindObjectOfType(Type type) { foreach (var o in Runtime.FindActive(type)) return o; return null; }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;          // a prefab/asset: outside the scene, gets no messages
        internal bool m_DontDestroy;
        string m_Tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; Runtime.Register(this); m_Transform = (Transform)AddComponent(typeof(Transform)); }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        /// <summary>
        /// Any string is accepted here, where Unity throws for a tag not defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
                return !m_Destroyed;
            }
        }
        public void SetActive(bool value) { Runtime.SetActive(this, value); }

        // --- components ---
        public Component AddComponent(Type type) { return Runtime.AddComponent(this, type); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { var l = new List<Component>(); Collect(type, l, true); return l.ToArray(); }
        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
        public Component GetComponentInChildren(Type type)
        {
            foreach (var t in transform.SelfAndDescendants())
                if (t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>();
            foreach (var t in transform.SelfAndDescendants()) t.gameObject.Collect(type, l, includeInactive);
            return l.ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return Cast<T>(GetComponentsInChildren(typeof(T), false)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
        public Component GetComponentInParent(Type type)
        {
            // Inactive parents are searched too, unlike Unity's GetComponentInParent, which
            // returns components on active GameObjects only.
            for (var t = transform; t != null; t = t.m_Parent) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        void Collect(Type type, List<Component> l, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) l.Add(c);
        }
        internal static T[] Cast<T>(Component[] a) { var r = new T[a.Length]; for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i]; return r; }

        // --- Unity 4 shortcuts ---
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        // --- messages ---
        public void SendMessage(string methodName, object value) { Runtime.Send(this, methodName, new[] { value }); }

        // --- finding ---
        public static GameObject Find(string name) { return Runtime.FindGameObject(name); }
        /// <summary>
        /// An undefined tag gives null here, where Unity throws; only active scene objects match,
        /// as in Unity.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in Runtime.SceneGameObjects()) if (g.m_Tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        /// <summary>
        /// Gives a MeshRenderer and BoxCollider but no MeshFilter, unlike Unity, whose cube also
        /// gets a MeshFilter holding the cube mesh.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString());
            g.AddComponent<MeshRenderer>();
            g.AddComponent<BoxCollider>();
            return g;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }
        public override string name { get { return m_GameObject == null ? "" : m_GameObject.name; } set { if (m_GameObject != null) m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
        public Collider collider { get { return m_GameObject.collider; } }
        public Camera camera { get { return m_GameObject.camera; } }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { Runtime.SetEnabled(this, value); } }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }
    }
}
