/*
 * Central logging front end. The short public overloads (the d, w, err and e families, with
 * optional context object, tag and format arguments) all pass into one private log method. log
 * stamps each entry with wall-clock time and Unity's frame count and derives a message string and
 * a stack trace. It writes to the Unity console when enable_buildin is set, then raises
 * logCallBackEvent with the same data. Subscribers therefore still receive every entry when
 * console output is switched off. The "t" variants behave exactly like the plain overloads that
 * take a tag.
 */
using System;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// 调式 Log
    /// </summary>
    public static class LogPro
    {
        /// <summary>
        /// LogCallBack
        /// </summary>
        public delegate void LogCallBack(System.DateTime time, int frame, LogPro.LogType type, string tag, string message, string stack);

        /// <summary>
        /// Log 日志等级
        /// </summary>
        public enum LogType
        {
            Log,
            Warning,
            Error,
            /// <summary>
            /// Entries of this level bypass the formatted text and go to Debug.LogException.
            /// </summary>
            Exception
        }

        /// <summary>
        /// 是否开启Unity 内置LOG
        /// </summary>
        public static bool enable_buildin = true;
        
        /// <summary>
        /// LOG回调
        /// </summary>
        public static event LogCallBack logCallBackEvent;

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void d(UnityEngine.Object context, string tag, object message)
        {
            // Each overload only picks a level and fills any missing context or tag with null. A
            // null context links no object in the console, and a null tag prints as "[]".
            log(context, LogType.Log, tag, message);
        }

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void d(UnityEngine.Object context, object message)
        {
            log(context, LogType.Log, null, message);
        }

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void d(string tag, object message)
        {
            log(null, LogType.Log, tag, message);
        }

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void d(object message)
        {
            log(null, LogType.Log, null, message);
        }

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void dt(UnityEngine.Object context, string tag, object message)
        {
            // Identical to d with a tag; the extra name adds no behaviour.
            log(context, LogType.Log, tag, message);
        }

        /// <summary>
        /// Debug  Log
        /// </summary>
        public static void dt(string tag, object message)
        {
            log(null, LogType.Log, tag, message);
        }

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void dtf(UnityEngine.Object context, string tag, string format, params object[] args)
        {
            // string.Format runs here before log is reached, so a format string that does not
            // match its arguments throws FormatException in the caller and nothing is logged.
            log(context, LogType.Log, tag, string.Format(format, args));
        }

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void dtf(string tag, string format, params object[] args)
        {
            log(null, LogType.Log, tag, string.Format(format, args));
        }

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void df(UnityEngine.Object context, string format, params object[] args)
        {
            log(context, LogType.Log, null, string.Format(format, args));
        }

        /// <summary>
        /// Debug Log
        /// </summary>
        public static void df(string format, params object[] args)
        {
            log(null, LogType.Log, null, string.Format(format, args));
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void w(UnityEngine.Object context, string tag, object message)
        {
            // The warning family mirrors the d family; only the level passed to log differs.
            log(context, LogType.Warning, tag, message);
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void w(UnityEngine.Object context, object message)
        {
            log(context, LogType.Warning, null, message);
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void w(string tag, object message)
        {
            log(null, LogType.Warning, tag, message);
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void w(object message)
        {
            log(null, LogType.Warning, null, message);
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void wt(UnityEngine.Object context, string tag, object message)
        {
            log(context, LogType.Warning, tag, message);
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void wt(string tag, object message)
        {
            log(null, LogType.Warning, tag, message);
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void wtf(UnityEngine.Object context, string tag, string format, params object[] args)
        {
            log(context, LogType.Warning, tag, string.Format(format, args));
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void wtf(string tag, string format, params object[] args)
        {
            log(null, LogType.Warning, tag, string.Format(format, args));
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void wf(UnityEngine.Object context, string format, params object[] args)
        {
            log(context, LogType.Warning, null, string.Format(format, args));
        }

        /// <summary>
        /// Warning
        /// </summary>
        public static void wf(string format, params object[] args)
        {
            log(null, LogType.Warning, null, string.Format(format, args));
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void err(UnityEngine.Object context, string tag, object message)
        {
            // The error family mirrors the d family at Error level; it logs text and does not call
            // Debug.LogException.
            log(context, LogType.Error, tag, message);
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void err(UnityEngine.Object context, object message)
        {
            log(context, LogType.Error, null, message);
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void err(string tag, object message)
        {
            log(null, LogType.Error, tag, message);
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void err(object message)
        {
            log(null, LogType.Error, null, message);
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void errt(UnityEngine.Object context, string tag, object message)
        {
            log(context, LogType.Error, tag, message);
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void errt(string tag, object message)
        {
            log(null, LogType.Error, tag, message);
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void errtf(UnityEngine.Object context, string tag, string format, params object[] args)
        {
            log(context, LogType.Error, tag, string.Format(format, args));
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void errtf(string tag, string format, params object[] args)
        {
            log(null, LogType.Error, tag, string.Format(format, args));
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void errf(UnityEngine.Object context, string format, params object[] args)
        {
            log(context, LogType.Error, null, string.Format(format, args));
        }

        /// <summary>
        /// Error
        /// </summary>
        public static void errf(string format, params object[] args)
        {
            log(null, LogType.Error, null, string.Format(format, args));
        }

        /// <summary>
        /// Exception
        /// </summary>
        public static void e(UnityEngine.Object context, Exception exception)
        {
            // These are the only callers that pass the Exception level. The fixed "Exception" tag
            // reaches only subscribers, because console output for this level does not show tags.
            log(context, LogType.Exception, "Exception", exception);
        }

        /// <summary>
        /// Exception
        /// </summary>
        public static void e(Exception exception)
        {
            log(null, LogType.Exception, "Exception", exception);
        }

        /// <summary>
        /// LOG
        /// </summary>
        private static void log(UnityEngine.Object context, LogType type, string tag, object message)
        {
            // Captured once so the console line and the event report the same time and frame.
            DateTime time = System.DateTime.Now;
            int frame = Time.frameCount;

            // Any Exception passed as a message takes the exception path, even through d or w. For
            // example, d(ex) still logs at Log level, but the text is ex.Message and the stack
            // comes from ex.
            Exception exception = message as Exception;

            string message_str = null;
            string stack_str = null;

            if(exception == null)
            {
                // Formatting through {0} turns a null message into an empty string instead of
                // failing.
                message_str = string.Format("{0}", message);
                stack_str = StackTraceUtility.ExtractStackTrace();
                // Drops everything before the third line of the captured trace; "A\nB\nC" becomes
                // "C". With fewer than two newlines, the index works out to 0 and the whole trace
                // is kept.
                stack_str = stack_str.Substring(stack_str.IndexOf('\n', 1 + stack_str.IndexOf('\n')) + 1);
            }
            else
            {
                message_str = exception.Message;
                // The stack comes from where the exception was thrown, not from the logging call
                // site.
                stack_str = StackTraceUtility.ExtractStringFromException(exception);
            }

            if (enable_buildin)
            {
                if (type == LogType.Exception)
                {
                    // Every caller that passes the Exception level supplies a non-null exception,
                    // so the original object and its own trace reach the console.
                    Debug.LogException(exception, context);
                }
                else
                {
                    // Produces lines such as "08:15:02.347 @912 [Net] done": time to the
                    // millisecond, frame count, tag in brackets, then the text.
                    var msg = string.Format("{0:HH:mm:ss.fff}" +
                  " @{1}" +
                  " [{2}]" +
                  " {3}"
                    , time, frame, tag, message_str);

                    // No Exception case is needed, since that level was handled above.
                    switch (type)
                    {

                        case LogType.Log:
                            Debug.Log(msg, context);
                            break;
                        case LogType.Warning:
                            Debug.LogWarning(msg, context);
                            break;
                        case LogType.Error:
                            Debug.LogError(msg, context);
                            break;
                    }
                }
            }

            // The event is null when no one has subscribed.
            if (logCallBackEvent != null)
            {
                // Exceptions from subscribers are discarded so logging never fails the caller. A
                // throwing subscriber still stops any later subscribers in the invocation list
                // from running for that entry.
                try {
                    logCallBackEvent(time, frame, type, tag, message_str, stack_str);

                } catch {
                }
            }
        }
    }
}
