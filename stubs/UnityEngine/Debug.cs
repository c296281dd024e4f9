// Stand-in for Unity's Debug and the inspector attributes (not the real engine). Debug.Log writes one
// line to standard output; errors go to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(Console.Out, message);
        }

        public static void LogError(object message)
        {
            Write(Console.Error, message);
        }

        private static void Write(System.IO.TextWriter writer, object message)
        {
            writer.WriteLine(message == null ? "Null" : message.ToString());
            writer.Flush();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Also read by the stand-in: Instantiate copies such fields, ScriptableObject JSON sets them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
