// Stand-in for Unity's UnityEngine.Debug and StackTraceUtility, writing to the console's error stream (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Each log level writes one prefixed line to standard error, and the context argument is
    /// ignored.
    /// </summary>
    public class Debug
    {
        public static void Log(object message) => Write(null, message);
        public static void Log(object message, Object context) => Write(null, message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);

        static void Write(string kind, object message) => Console.Error.WriteLine(kind + (message ?? "Null"));
    }

    public class StackTraceUtility
    {
        public static string ExtractStackTrace() => Environment.StackTrace;
    }
}
