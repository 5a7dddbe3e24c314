// Stand-in for UnityEngine's Debug and Application: log lines to the console, exceptions also to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Exception }

    public static class Debug
    {
        /// <summary>
        /// Only LogException reaches logMessageReceived here; in Unity, warnings and errors raise
        /// that event too.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); Application.CallLogCallback(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception); }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void CallLogCallback(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}
