// Stand-in for Unity's Debug: the log goes to the console; exceptions are also kept for the host.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Set by the host: false keeps plain Debug.Log lines off the console (warnings, errors and exceptions still show).</summary>
        public static bool ShowLog = Environment.GetEnvironmentVariable("GAME_LOG") == "1";

        public static void Log(object message) { if (ShowLog) Console.WriteLine("[log] " + message); }
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) { if (ShowLog) Console.WriteLine("[warning] " + message); }
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
        public static void LogException(Exception exception)
        {
            EngineHost.Exceptions.Add(exception);
            Console.WriteLine("[exception] " + exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
    }
}
