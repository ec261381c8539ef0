// Stands in for UnityEngine.Debug: writes to the host's log.
using System;
using UnityStub;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Null logs empty text; Unity logs Null.
        /// </summary>
        public static void Log(object message) => Host.Write(message + "", false);

        public static void LogWarning(object message) => Host.Write("Warning: " + message, false);

        public static void LogError(object message) => Host.Write("Error: " + message, true);

        public static void LogException(Exception exception) => Host.Write("Exception: " + exception, true);
    }
}
