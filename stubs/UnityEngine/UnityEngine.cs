/*
 * A plain stand-in for the Unity engine, which does not run here: only the members that the
 * library and its example call. Debug writes one console line with the level, the message and
 * the context's name.
 */
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Log,
        Warning,
        Error,
        Exception,
        Assert
    }

    public class Object
    {
        public string name { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message, Object context)
        {
            Write("Debug.Log", message, context);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Debug.LogWarning", message, context);
        }

        public static void LogError(object message, Object context)
        {
            Write("Debug.LogError", message, context);
        }

        private static void Write(string level, object message, Object context)
        {
            if (context == null)
            {
                Console.WriteLine("{0}: {1}", level, message);
            }
            else
            {
                Console.WriteLine("{0}: {1} ({2})", level, message, context.name);
            }
        }
    }
}
