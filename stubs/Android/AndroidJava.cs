// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass (Unity engine's bridge to the Android phone app): prints and records each call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string className;

        /// <summary>
        /// The constructor arguments are ignored and no Java object is created, unlike Unity, which
        /// constructs one through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        static string Arg(object a)
        {
            if (a == null) return "null";
            if (a is bool b) return b ? "true" : "false";
            return Convert.ToString(a, CultureInfo.InvariantCulture);
        }

        T Answer<T>(string member, object[] args)
        {
            string key = className + "." + member;
            string line = args == null ? key : key + "(" + string.Join(", ", args.Select(Arg)) + ")";
            Calls.Add(line);
            Console.WriteLine("android: " + line);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(member);
            // Any result type other than AndroidJavaObject comes back as default(T) here, whereas
            // Unity returns the Java method's or field's value.
            return default(T);
        }

        public void Call(string method, params object[] args) { Answer<object>(method, args); }
        public T Call<T>(string method, params object[] args) { return Answer<T>(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return Answer<T>(method, args); }
        public T GetStatic<T>(string field) { return Answer<T>(field, null); }
        public void Dispose() { }

        public static void Reset()
        {
            Calls.Clear();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
