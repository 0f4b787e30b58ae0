// Stand-in for Unity's engine API (UnityEngine): Debug, Application, PlayerPrefs (empty), yield instructions,
// AsyncOperation and the script attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Each message goes to standard error on a single line, with its newlines turned into " |
        /// ", rather than to Unity's console and log.
        /// </summary>
        static void Write(string kind, object message)
        {
            var s = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(kind + s.Replace("\r", "").Replace("\n", " | "));
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static string s_DataPath, s_Persistent;
        /// <summary>
        /// Always LinuxPlayer, unlike Unity, which reports the platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate = -1;

        /// <summary>The Assets folder: env GAME_ASSETS, else a folder "Assets" found walking up from the current and the program's folders.</summary>
        public static string dataPath
        {
            get
            {
                if (s_DataPath != null) return s_DataPath;
                var env = Environment.GetEnvironmentVariable("GAME_ASSETS");
                if (!string.IsNullOrEmpty(env)) return s_DataPath = Path.GetFullPath(env);
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        var a = Path.Combine(d.FullName, "Assets");
                        if (Directory.Exists(a)) return s_DataPath = a;
                    }
                return s_DataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            }
        }
        public static string persistentDataPath
        {
            get
            {
                if (s_Persistent == null)
                {
                    s_Persistent = Path.Combine(Path.GetTempPath(), "game-persistent");
                    Directory.CreateDirectory(s_Persistent);
                }
                return s_Persistent;
            }
        }

        public static string loadedLevelName { get { return Runtime.s_LoadedLevel; } }
        public static void LoadLevel(string name) { Runtime.RequestScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Runtime.RequestScene(name); }
        public static void Quit() { Host.QuitRequested = true; }
        /// <summary>
        /// Only logs the file name and writes no file, unlike Unity, which saves a picture of the
        /// screen.
        /// </summary>
        public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename); }
    }

    // The game keeps its values in PlayerSave's own table: nothing stores anything here.
    public static class PlayerPrefs
    {
        public static bool HasKey(string key) { return false; }
        public static void DeleteAll() { }
    }

    // ---------------- yield instructions ----------------
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal System.Collections.IEnumerator m_Routine;
        internal bool m_Done, m_Failed;
        internal object m_Wait;
        internal double m_WaitUntil;
        internal int m_LastStepFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone { get { return m_Done; } }
    }

    // ---------------- attributes ----------------
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type;
        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
