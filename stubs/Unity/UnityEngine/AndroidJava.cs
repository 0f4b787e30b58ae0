// Stands in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass) and for the Java side the
// game calls through it: the 163 SDK's sign-in and billing on the current activity, and the Android
// share and window calls. Sign-in signs this machine's user in; billing answers unpaid. Their answers
// reach the "SDK163" object on a later frame, as UnitySendMessage's would. Other calls only log.
using System;
using System.Collections.Generic;
using LitJson;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Only a test sets this: then the billing stand-in answers paid ("0") instead of unpaid ("1").</summary>
        public static bool BillingAnswersPaid = false;

        const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public override string ToString() { return className; }

        public void Call(string methodName, params object[] args)
        {
            Log("Call", methodName, args);
            if (className != Activity) return;
            if (methodName == "authenticateUser")
            {
                string uid = Environment.UserName;
                var user = new Dictionary<string, string>
                {
                    { "uid", string.IsNullOrEmpty(uid) ? "player" : uid },
                    { "devId", SystemInfo.deviceUniqueIdentifier },
                    { "token", "local-" + Guid.NewGuid().ToString("N") },
                };
                SendLater("loginSuccessCallback", JsonMapper.ToJson(user));
            }
            else if (methodName == "pay")
            {
                SendLater("payDone", BillingAnswersPaid ? "0" : "1");
            }
        }

        public T Call<T>(string methodName, params object[] args) { Log("Call", methodName, args); return Result<T>(methodName); }

        public T CallStatic<T>(string methodName, params object[] args) { Log("CallStatic", methodName, args); return Result<T>(methodName); }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject(Activity);
            return Result<T>(fieldName);
        }

        // A Java object for object results, so chained calls work; the default of any other type.
        T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            return default(T);
        }

        void Log(string kind, string member, object[] args)
        {
            Debug.Log("Android " + kind + " " + className + "." + member + "(" + (args == null ? "" : string.Join(", ", args)) + ")");
        }

        // UnitySendMessage("SDK163", method, arg) from the Java side: delivered on the next frame.
        static void SendLater(string method, string arg)
        {
            float sentAt = Time.realtimeSinceStartup;
            Action deliver = null;
            deliver = delegate
            {
                if (Time.realtimeSinceStartup <= sentAt) return;
                Host.OnUpdate -= deliver;
                GameObject go = GameObject.Find("SDK163");
                if (go == null) Debug.Log("UnitySendMessage: object SDK163 not found for " + method);
                else go.SendMessage(method, arg);
            };
            Host.OnUpdate += deliver;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
