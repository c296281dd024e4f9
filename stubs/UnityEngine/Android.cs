// Stand-in for Unity's AndroidJavaObject / AndroidJavaClass (not the real engine). There is no Java
// side here: each Call prints "Android: Method(arg1, arg2)" on standard output and does nothing else,
// and Dispose has no Java reference to release.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
            Console.Out.WriteLine("Android: " + methodName + "(" + string.Join(", ", Array.ConvertAll(args, Format)) + ")");
            Console.Out.Flush();
        }

        /// <summary>
        /// An object field (such as UnityPlayer.currentActivity) gives a new AndroidJavaObject.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// An array argument prints as [a, b].
        /// </summary>
        private static string Format(object arg)
        {
            if (arg == null)
            {
                return "null";
            }
            if (arg is Array array && !(arg is string))
            {
                var items = new string[array.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i] = Format(array.GetValue(i));
                }
                return "[" + string.Join(", ", items) + "]";
            }
            return Convert.ToString(arg, CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
