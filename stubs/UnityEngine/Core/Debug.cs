// Stand-in of the Unity engine: Debug, whose lines go to EngineHost.LogHandler (plain stand-in, not Unity's code).
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        /// <summary>
        /// This reads a host setting that defaults to false, whereas in the Unity Editor it is
        /// always true.
        /// </summary>
        public static bool isDebugBuild => EngineHost.IsDebugBuild;
        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => EngineHost.LogHandler?.Invoke(LogType.Log, Text(message));
        public static void LogWarning(object message) => EngineHost.LogHandler?.Invoke(LogType.Warning, Text(message));
        public static void LogError(object message) => EngineHost.LogHandler?.Invoke(LogType.Error, Text(message));
        public static void LogException(Exception exception) =>
            EngineHost.LogHandler?.Invoke(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace
                + (exception.InnerException != null ? "\n---> " + exception.InnerException : ""));
    }
}
