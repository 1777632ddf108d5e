// Stand-in for the Unity engine's UnityEngine.StackTraceUtility: stack traces as text.
using System;

namespace UnityEngine
{
    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return Environment.StackTrace;
        }

        public static string ExtractStringFromException(object exception)
        {
            return exception == null ? string.Empty : exception.ToString();
        }
    }
}
