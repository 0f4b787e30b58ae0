// Stand-in for Unity's engine API (UnityEngine): the frame loop and object bookkeeping behind Object/GameObject/
// MonoBehaviour (messages, Start, Update, coroutines, Invoke, Destroy, Instantiate, scene loads), Time and Host,
// the host program's hooks (stand-in only; see Host below).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host program's hooks into the engine stand-in (player and tests drive the frames through it).</summary>
    public static class Host
    {
        public static Action<string> SceneLoader;
        public static string PendingScene { get { return Runtime.s_PendingScene; } }
        public static bool QuitRequested;
        public static float FrameTime = 1f / 30f;
        public static event Action OnUpdate;

        public static void Frame() { Runtime.Frame(); }
        public static void Frames(int n) { for (int i = 0; i < n; i++) Runtime.Frame(); }
        public static void BeginSceneBuild() { Runtime.BeginBuild(); }
        public static void EndSceneBuild() { Runtime.EndBuild(); }
        public static void Reset() { Runtime.Reset(); OnUpdate = null; }
        /// <summary>Blocks until the game's web requests in flight are answered (before the host stops the server they go to).</summary>
        public static void WaitRequests() { WWW.WaitInFlight(); }
        public static IEnumerable<Object> LiveObjects(Type t) { return Runtime.Live(t); }
        /// <summary>Marks a GameObject hierarchy as an asset (a prefab): outside the scene, it gets no messages and is not found.</summary>
        public static void MakeAsset(GameObject prefab) { Runtime.MakeAsset(prefab); }

        internal static void RaiseUpdate()
        {
            var h = OnUpdate;
            if (h == null) return;
            foreach (Action a in h.GetInvocationList())
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Runtime.s_InFixed ? fixedDeltaTime : Runtime.s_DeltaTime; } }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Advances only by Host.FrameTime on each simulated frame, however long the frame really
        /// took, unlike Unity, where this follows the wall clock since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Runtime.s_RealTime; } }
        public static float unscaledDeltaTime { get { return Runtime.s_UnscaledDelta; } }
    }

    internal sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public double At; public float Repeat; }

    internal static class Runtime
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static List<Component> s_BuildList;
        internal static string s_PendingScene;
        static readonly List<AsyncOperation> s_SceneOps = new List<AsyncOperation>();
        internal static string s_LoadedLevel = "";
        static bool s_QuitSent;

        internal static double s_Time, s_FixedTime, s_RealTime;
        internal static float s_DeltaTime, s_UnscaledDelta;
        internal static int s_FrameCount;
        internal static bool s_InFixed;
        const double Eps = 1e-5;

        // ---------------- registration ----------------
        internal static void Register(GameObject g) { s_GameObjects.Add(g); }
        static bool InScene(Component c) { return !c.m_Destroyed && c.m_GameObject != null && !c.m_GameObject.m_Asset; }

        internal static Component AddComponent(GameObject g, Type t)
        {
            if (Object.IsNull(g)) throw new NullReferenceException("AddComponent on a destroyed GameObject");
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) { Debug.LogError("AddComponent: cannot add " + t); return null; }
            if (t == typeof(Transform) && g.m_Transform != null) return g.m_Transform;
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (g.GetComponent(rc.m_Type) == null) AddComponent(g, rc.m_Type);
            var c = (Component)Activator.CreateInstance(t, true);
            c.m_GameObject = g;
            g.m_Components.Add(c);
            s_Components.Add(c);
            AfterCreate(c);
            return c;
        }

        static void AfterCreate(Component c)
        {
            if (!(c is MonoBehaviour)) { c.m_Awoken = true; return; }
            if (c.m_GameObject.m_Asset) return;
            if (s_BuildList != null) { s_BuildList.Add(c); return; }
            if (c.m_GameObject.activeInHierarchy) Awaken(c);
        }

        static void Awaken(Component c)
        {
            if (c.m_Awoken || c.m_Destroyed) return;
            c.m_Awoken = true;
            CallMessage(c, "Awake");
            var b = c as Behaviour;
            if (b != null && b.m_Enabled && !c.m_Destroyed && c.m_GameObject.activeInHierarchy) CallMessage(c, "OnEnable");
        }

        internal static void BeginBuild() { if (s_BuildList == null) s_BuildList = new List<Component>(); }
        internal static void EndBuild()
        {
            var l = s_BuildList; s_BuildList = null;
            if (l == null) return;
            foreach (var c in l)
                if (InScene(c) && c.m_GameObject.activeInHierarchy) Awaken(c);
        }

        internal static void MakeAsset(GameObject g)
        {
            foreach (var t in g.transform.SelfAndDescendants()) t.m_GameObject.m_Asset = true;
        }

        // ---------------- active / enabled ----------------
        internal static HashSet<GameObject> ActiveSet(GameObject g)
        {
            var s = new HashSet<GameObject>();
            foreach (var t in g.transform.SelfAndDescendants()) if (t.m_GameObject.activeInHierarchy) s.Add(t.m_GameObject);
            return s;
        }

        internal static void SetActive(GameObject g, bool value)
        {
            if (g.m_ActiveSelf == value) return;
            var before = ActiveSet(g);
            g.m_ActiveSelf = value;
            ActiveChanged(g, before);
        }

        internal static void ActiveChanged(GameObject g, HashSet<GameObject> before)
        {
            if (g.m_Asset) return;
            foreach (var t in g.transform.SelfAndDescendants())
            {
                var go = t.m_GameObject;
                bool was = before.Contains(go), now = go.activeInHierarchy;
                if (was == now) continue;
                foreach (var c in go.m_Components.ToArray())
                {
                    if (c.m_Destroyed) continue;
                    if (now)
                    {
                        if (!go.activeInHierarchy) break;
                        if (!c.m_Awoken) { if (s_BuildList == null || !s_BuildList.Contains(c)) Awaken(c); }
                        else if (c is Behaviour b && b.m_Enabled && c is MonoBehaviour) CallMessage(c, "OnEnable");
                    }
                    else if (c is MonoBehaviour mb)
                    {
                        if (mb.m_Awoken && mb.m_Enabled) CallMessage(c, "OnDisable");
                        StopCoroutines(mb);
                    }
                }
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value) return;
            b.m_Enabled = value;
            if (!(b is MonoBehaviour) || b.m_Destroyed || b.m_GameObject == null || b.m_GameObject.m_Asset || !b.m_GameObject.activeInHierarchy) return;
            if (!b.m_Awoken) { if (value && (s_BuildList == null || !s_BuildList.Contains(b))) Awaken(b); return; }
            CallMessage(b, value ? "OnEnable" : "OnDisable");
        }

        // ---------------- messages ----------------
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            string key = t.TypeHandle.Value + "|" + name + "|" + argc;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo zero = null;
            for (var ty = t; ty != null && ty != typeof(MonoBehaviour) && m == null; ty = ty.BaseType)
                foreach (var mi in ty.GetMethods(F))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n == argc) { m = mi; break; }
                    if (n == 0 && zero == null) zero = mi;
                }
            m = m ?? zero;
            s_Methods[key] = m;
            return m;
        }

        /// <summary>Calls a message by name; an exception is logged and the frame goes on.</summary>
        internal static object CallMessage(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name, 0);
            if (m == null) return null;
            return Invoke(c, m, null);
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            int n = m.GetParameters().Length;
            try { return m.Invoke(c, n == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static void Send(GameObject g, string name, object[] args)
        {
            bool any = false;
            foreach (var c in g.m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                var m = FindMethod(c.GetType(), name, args.Length);
                if (m == null) continue;
                any = true;
                Invoke(c, m, args);
            }
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void BroadcastAll(string name)
        {
            foreach (var c in s_Components.ToArray())
                if (c is MonoBehaviour && InScene(c) && c.m_Awoken && c.m_GameObject.activeInHierarchy)
                    CallMessage(c, name);
        }

        // ---------------- finding ----------------
        internal static IEnumerable<GameObject> SceneGameObjects()
        {
            foreach (var g in s_GameObjects.ToArray()) if (!g.m_Destroyed && !g.m_Asset) yield return g;
        }

        internal static IEnumerable<Object> Live(Type t)
        {
            if (t == typeof(GameObject) || t == typeof(Object))
            {
                foreach (var g in SceneGameObjects()) yield return g;
                if (t == typeof(GameObject)) yield break;
            }
            foreach (var c in s_Components.ToArray()) if (InScene(c) && t.IsInstanceOfType(c)) yield return c;
        }

        internal static IEnumerable<Object> FindActive(Type t)
        {
            foreach (var o in Live(t))
            {
                var g = o as GameObject ?? ((Component)o).m_GameObject;
                if (g.activeInHierarchy) yield return o;
            }
        }

        internal static GameObject FindGameObject(string name)
        {
            foreach (var g in SceneGameObjects()) if (g.activeInHierarchy && g.name == name) return g;
            return null;
        }

        // ---------------- destruction ----------------
        internal static void Destroy(Object o)
        {
            if (!Object.IsNull(o) && !s_PendingDestroy.Contains(o)) s_PendingDestroy.Add(o);
        }

        internal static void DontDestroy(Object o)
        {
            var g = o as GameObject ?? (o as Component)?.m_GameObject;
            if (g != null) g.transform.root.m_GameObject.m_DontDestroy = true;
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is Transform tr) o = tr.m_GameObject;
            if (o is GameObject g)
            {
                var all = new List<Transform>(g.transform.SelfAndDescendants());
                foreach (var t in all)
                    if (t.m_GameObject.activeInHierarchy && !t.m_GameObject.m_Asset)
                        foreach (var c in t.m_GameObject.m_Components.ToArray())
                            if (c is MonoBehaviour mb && mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed) CallMessage(c, "OnDisable");
                foreach (var t in all)
                    if (!t.m_GameObject.m_Asset)
                        foreach (var c in t.m_GameObject.m_Components.ToArray())
                            if (c is MonoBehaviour && c.m_Awoken && !c.m_Destroyed) CallMessage(c, "OnDestroy");
                if (g.transform.m_Parent != null) g.transform.m_Parent.m_Children.Remove(g.transform);
                foreach (var t in all)
                {
                    var go = t.m_GameObject;
                    foreach (var c in go.m_Components) { c.m_Destroyed = true; s_Components.Remove(c); }
                    go.m_Destroyed = true;
                    s_GameObjects.Remove(go);
                }
            }
            else if (o is Component c)
            {
                var go = c.m_GameObject;
                if (c is MonoBehaviour mb && !go.m_Asset && mb.m_Awoken)
                {
                    if (mb.m_Enabled && go.activeInHierarchy) CallMessage(c, "OnDisable");
                    CallMessage(c, "OnDestroy");
                }
                c.m_Destroyed = true;
                go.m_Components.Remove(c);
                s_Components.Remove(c);
            }
            else o.m_Destroyed = true;
        }

        // ---------------- Instantiate ----------------
        static readonly HashSet<Type> s_EngineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        internal static Object Clone(Object original)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? ((Component)original).m_GameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool building = s_BuildList != null;
            if (!building) s_BuildList = new List<Component>();
            var srcT = srcGo.transform;
            var root = CloneTree(srcT, null, map);
            root.m_GameObject.name = srcGo.name + "(Clone)";
            root.position = srcT.position;
            root.rotation = srcT.rotation;
            root.localScale = srcT.localScale;
            // copy fields, redirecting references into the clone
            foreach (var kv in map)
            {
                if (!(kv.Key is Component sc) || sc is Transform) continue;
                var dc = (Component)kv.Value;
                if (sc is Behaviour sb) ((Behaviour)dc).m_Enabled = sb.m_Enabled;
                for (var ty = sc.GetType(); ty != null && !s_EngineBases.Contains(ty); ty = ty.BaseType)
                    foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(dc, Redirect(f.GetValue(sc), map, 0, Serialized(f)));
            }
            if (!building)
            {
                var l = s_BuildList; s_BuildList = null;
                foreach (var c in l) if (InScene(c) && c.m_GameObject.activeInHierarchy) Awaken(c);
            }
            return (Object)map[original];
        }

        static Transform CloneTree(Transform src, Transform parent, Dictionary<object, object> map)
        {
            var sg = src.m_GameObject;
            var g = new GameObject(sg.name);
            g.m_ActiveSelf = sg.m_ActiveSelf;
            g.tag = sg.tag; g.layer = sg.layer;
            map[sg] = g; map[src] = g.m_Transform;
            var t = g.m_Transform;
            if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            t.localPosition = src.localPosition; t.localRotation = src.localRotation; t.localScale = src.localScale;
            foreach (var c in sg.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var dc = (Component)Activator.CreateInstance(c.GetType(), true);
                dc.m_GameObject = g;
                g.m_Components.Add(dc);
                s_Components.Add(dc);
                map[c] = dc;
                AfterCreate(dc);
            }
            foreach (var ch in src.m_Children.ToArray()) CloneTree(ch, t, map);
            return t;
        }

        static bool Serialized(FieldInfo f) { return (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false); }

        // Object references into the clone are redirected; arrays, lists and dictionaries are copied, and so are
        // [Serializable] plain classes in fields Unity serialises (public or [SerializeField]); anything else is shared.
        static object Redirect(object v, Dictionary<object, object> map, int depth, bool serialized)
        {
            if (v == null) return null;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            if (depth > 4 || v is string || v is Delegate) return v;
            var vt = v.GetType();
            if (vt.IsValueType && !vt.IsGenericType) return v;
            if (v is Array a)
            {
                var r = (Array)a.Clone();
                for (int i = 0; i < r.Length; i++) r.SetValue(Redirect(r.GetValue(i), map, depth + 1, serialized), i);
                return r;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)v) r.Add(Redirect(e, map, depth + 1, serialized));
                return r;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var r = (IDictionary)Activator.CreateInstance(vt);
                foreach (DictionaryEntry e in (IDictionary)v) r[Redirect(e.Key, map, depth + 1, serialized)] = Redirect(e.Value, map, depth + 1, serialized);
                return r;
            }
            if (serialized && vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false) && vt.Namespace != "System" && !vt.FullName.StartsWith("System."))
            {
                var r = MemberwiseCloneOf(v);
                for (var ty = vt; ty != null && ty != typeof(object); ty = ty.BaseType)
                    foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.FieldType.IsPrimitive) f.SetValue(r, Redirect(f.GetValue(v), map, depth + 1, Serialized(f)));
                return r;
            }
            return v;
        }

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCloneOf(object o) { return s_MemberwiseClone.Invoke(o, null); }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (Object.IsNull(owner) || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (owner == null ? "" : owner.name) + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.m_LastStepFrame = s_FrameCount;
            co.m_Wait = null;
            try
            {
                if (!co.m_Routine.MoveNext()) { co.m_Done = true; return; }
            }
            catch (Exception e) { co.m_Done = co.m_Failed = true; Debug.LogException(e); return; }
            var y = co.m_Routine.Current;
            if (y is WaitForSeconds w) { co.m_Wait = w; co.m_WaitUntil = s_Time + w.m_Seconds; }
            else if (y is IEnumerator e) co.m_Wait = StartCoroutine(co.m_Owner, e);
            else if (y is Coroutine || y is AsyncOperation || y is WWW) co.m_Wait = y;
        }

        static bool Ready(Coroutine co)
        {
            if (co.m_LastStepFrame >= s_FrameCount) return false;
            var w = co.m_Wait;
            if (w == null) return true;
            if (w is WaitForSeconds) return s_Time + Eps >= co.m_WaitUntil;
            if (w is Coroutine c)
            {
                if (c.m_Failed) co.m_Done = co.m_Failed = true;   // a nested routine that threw stops its caller too
                return c.m_Done && !c.m_Failed;
            }
            if (w is AsyncOperation a) return a.isDone;
            if (w is WWW www) return www.isDone;
            // Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes
            // on the next frame's coroutine pass. Unity resumes WaitForEndOfFrame at the end of
            // the same frame and WaitForFixedUpdate after the next FixedUpdate.
            return true;
        }

        static void RunCoroutines()
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (Object.IsNull(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
                if (Ready(co)) Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in s_Coroutines) if (co.m_Owner == (object)owner) co.m_Done = true;
        }

        // ---------------- Invoke ----------------
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, At = s_Time + Math.Max(0f, time), Repeat = repeat });
        }
        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (Object.IsNull(e.Owner)) { s_Invokes.Remove(e); continue; }
                if (s_Time + Eps < e.At || !s_Invokes.Contains(e)) continue;
                if (e.Repeat > 0f) e.At += e.Repeat; else s_Invokes.Remove(e);
                CallMessage(e.Owner, e.Method);
            }
        }

        // ---------------- the frame ----------------
        static bool Runs(Component c)
        {
            return c is MonoBehaviour mb && InScene(c) && mb.m_Awoken && mb.m_Enabled && c.m_GameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            foreach (var c in s_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.m_Started || !Runs(c)) continue;
                mb.m_Started = true;
                var r = CallMessage(c, "Start") as IEnumerator;
                if (r != null) StartCoroutine(mb, r);
            }
        }

        static void RunMessage(string name, bool needStarted)
        {
            foreach (var c in s_Components.ToArray())
            {
                if (!Runs(c) || (needStarted && !((MonoBehaviour)c).m_Started)) continue;
                var m = FindMethod(c.GetType(), name, 0);
                if (m != null) Invoke(c, m, null);
            }
        }

        /// <summary>
        /// Rigidbodies are only moved by gravity, velocity and angular velocity integrated over dt.
        /// There is no drag, mass, collision or contact response here, unlike Unity's physics
        /// engine.
        /// </summary>
        static void StepBodies(float dt)
        {
            foreach (var c in s_Components.ToArray())
            {
                var rb = c as Rigidbody;
                if (rb == null || !InScene(c) || !c.m_GameObject.activeInHierarchy) continue;
                if (rb.useGravity) rb.velocity += Physics.gravity * dt;
                var t = c.transform;
                t.position += rb.velocity * dt;
                var av = rb.angularVelocity;
                if (av.sqrMagnitude > 1e-12f) t.rotation = Quaternion.AngleAxis(av.magnitude * dt * Mathf.Rad2Deg, av) * t.rotation;
            }
        }

        internal static void Frame()
        {
            s_FrameCount++;
            s_DeltaTime = Host.FrameTime * Time.timeScale;
            s_UnscaledDelta = Host.FrameTime;
            s_Time += s_DeltaTime;
            s_RealTime += Host.FrameTime;

            RunStarts();
            float fdt = Time.fixedDeltaTime;
            if (fdt > 0f)
            {
                while (s_FixedTime + fdt <= s_Time + Eps)
                {
                    s_FixedTime += fdt;
                    s_InFixed = true;
                    try { RunMessage("FixedUpdate", true); StepBodies(fdt); }
                    finally { s_InFixed = false; }
                }
            }
            RunStarts();
            RunMessage("Update", true);
            WWW.WaitInFlight();
            RunCoroutines();
            Host.RaiseUpdate();
            RunInvokes();
            RunMessage("LateUpdate", true);

            while (s_PendingDestroy.Count > 0)
            {
                var l = s_PendingDestroy.ToArray(); s_PendingDestroy.Clear();
                foreach (var o in l) DestroyNow(o);
            }
            if (Host.QuitRequested && !s_QuitSent) { s_QuitSent = true; BroadcastAll("OnApplicationQuit"); }
            if (s_PendingScene != null) LoadScene();
        }

        internal static AsyncOperation RequestScene(string name)
        {
            s_PendingScene = name;
            var op = new AsyncOperation();
            s_SceneOps.Add(op);
            return op;
        }

        static void LoadScene()
        {
            var name = s_PendingScene;
            foreach (var g in s_GameObjects.ToArray())
                if (!g.m_Destroyed && !g.m_Asset && g.transform.m_Parent == null && !g.m_DontDestroy) DestroyNow(g);
            s_PendingDestroy.Clear();
            s_PendingScene = null;
            s_LoadedLevel = name;
            var loader = Host.SceneLoader;
            if (loader != null)
            {
                try { loader(name); } catch (Exception e) { Debug.LogException(e); }
            }
            else Debug.LogWarning("No scene loader for " + name);
            foreach (var op in s_SceneOps) op.m_Done = true;
            s_SceneOps.Clear();
        }

        internal static void Reset()
        {
            foreach (var c in s_Components) c.m_Destroyed = true;
            foreach (var g in s_GameObjects) g.m_Destroyed = true;
            s_Components.Clear(); s_GameObjects.Clear();
            s_Coroutines.Clear(); s_Invokes.Clear(); s_PendingDestroy.Clear();
            s_BuildList = null; s_PendingScene = null; s_SceneOps.Clear(); s_LoadedLevel = "";
            s_Time = s_FixedTime = s_RealTime = 0; s_DeltaTime = s_UnscaledDelta = 0f; s_FrameCount = 0;
            s_InFixed = false; s_QuitSent = false;
            Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
            Host.QuitRequested = false;
        }
    }
}
