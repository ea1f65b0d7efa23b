// Stand-in for UnityEngine.Debug and UnityEngine.Application (not Unity): log lines go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarning(string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }
    }

    public static class Application
    {
        /// <summary>
        /// A writable field that stays empty until Engine.Boot sets it. In Unity it is a read-only
        /// property that gives a folder chosen for each platform.
        /// </summary>
        public static string persistentDataPath = "";

        // The host ends the program (Engine.Quit); there is nothing to do here.
        public static void Quit()
        {
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
