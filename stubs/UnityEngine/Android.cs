// Stand-in for the Android activity and its ad SDK: every call is written to the log as [android] method(args).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void CallStatic(string methodName, params object[] args) { Debug.Log("[android] " + methodName + "(" + string.Join(", ", args) + ")"); }

        /// <summary>AdSwitch answers the environment variable AD_SWITCH as an int (0 when unset); other calls answer default.</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            if (methodName == "AdSwitch" && typeof(T) == typeof(int))
            {
                int.TryParse(Environment.GetEnvironmentVariable("AD_SWITCH"), out int v);
                return (T)(object)v;
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject();
            return default(T);
        }
    }
}
