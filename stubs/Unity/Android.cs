// Stand-in for the Android device behind Unity's AndroidJavaClass and AndroidJavaObject: java.io.File
// asks the real file system, an Intent keeps its action, type and extras, and the activity logs the
// intents it is asked to start.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly object[] args;
        public string action, type;
        public readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        /// <summary>The intents that the activity was asked to start, newest last.</summary>
        public static List<AndroidJavaObject> Started = new List<AndroidJavaObject>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public T Call<T>(string method, params object[] args)
        {
            object result = null;
            // Only these four Java methods are imitated; any other name is not run here, whereas
            // Unity would call it on the Java object.
            switch (method)
            {
                case "setAction": action = (string)args[0]; result = this; break;
                case "setType": type = (string)args[0]; result = this; break;
                case "putExtra": extras[(string)args[0]] = args[1]; result = this; break;
                case "exists": result = File.Exists((string)this.args[0]); break;
            }
            return (T)result;
        }

        public void Call(string method, params object[] args)
        {
            // startActivity only records and logs the intent; no activity is launched.
            if (method == "startActivity")
            {
                var intent = (AndroidJavaObject)args[0];
                Started.Add(intent);
                Debug.Log("startActivity " + intent);
            }
        }

        public override string ToString()
        {
            var list = new List<string>();
            foreach (var e in extras)
            {
                list.Add(e.Key + "=" + e.Value);
            }
            return className == "android.net.Uri" ? "file://" + ((AndroidJavaObject)args[0]).args[0] : $"{className}({action}, {type}, {string.Join("; ", list)})";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string field)
        {
            object value = className == "com.unity3d.player.UnityPlayer" ? new AndroidJavaObject("activity") : (object)("android.intent." + (field.StartsWith("ACTION_") ? "action." + field.Substring(7) : "extra." + field.Substring(6)));
            return (T)value;
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            return (T)(object)new AndroidJavaObject("android.net.Uri", args);
        }
    }
}
