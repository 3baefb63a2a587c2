// Stand-in for Unity's Android bridge (the device is not here): objects keep what is set or put on them,
// static calls and fields give new objects named after them, and a void Call such as startActivity is logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            values[args.Length == 2 ? args[0].ToString() : methodName] = args.Last();
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args) =>
            Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public override string ToString() =>
            values.Count == 0 ? className : className + " {" + string.Join(", ", values.Select(kv => kv.Key + "=" + kv.Value)) + "}";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) =>
            (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(className + "." + fieldName));

        public T CallStatic<T>(string methodName, params object[] args) =>
            (T)(object)new AndroidJavaObject(className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }
}
