/*
 * Records log messages in a static in-memory list and forwards them to Unity's console. Every
 * public entry point wraps its text in a LogEvent with a category and passes it through AddFirst,
 * which puts it at the head of the shared list and raises OnLog. The direct Log* methods also
 * write to Debug.Log, Debug.LogWarning or Debug.LogError, keeping their context object.
 * AddEventsFromUnityLog records console messages without writing them again.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Galnenix.Logging
{
    public static class Logger
    {
        public const string ErrorCategory = "Error";
        public const string WarningCategory = "Warning";
        public const string SuccessCategory = "Success";
        public const string DebugCategory = "Debug";
        public const string InfoCategory   = "Info";

        /// <summary>
        /// Newest events sit at the head because every insertion goes through AddFirst. LogEvents
        /// returns this same list, not a copy, so any change a caller makes is seen by every later
        /// reader.
        /// </summary>
        static readonly LinkedList<LogEvent> Events = new LinkedList<LogEvent>();

        [NotNull]
        public static LinkedList<LogEvent> LogEvents
        {
            get { return Events; }
        }

        /// <summary>
        /// Raised synchronously inside AddFirst after the event is already in the list, so handlers
        /// can read it back through LogEvents.
        /// </summary>
        public static event Action<LogEvent> OnLog;
        
        /// <summary>
        /// Takes the parameters of Unity's log-message callback. Accepted messages are stored and
        /// OnLog is raised, but nothing is written back to the console.
        /// </summary>
        public static void AddEventsFromUnityLog(string condition, string stackTrace, LogType type)
        {
            // Conditions starting with "[" or ": " are this logger's own lines and are ignored
            // entirely.
            if (condition.StartsWith("[") || condition.StartsWith(": "))
            {
                return;
            }

            // For condition "Boom" and stackTrace "at A()", the stored text is "Boom\nat A()".
            var text = string.Format("{0}\n{1}", condition, stackTrace);

            switch (type)
            {
                case LogType.Log:
                    AddFirst(new LogEvent(text, null, InfoCategory));
                    break;
                case LogType.Error:
                    AddFirst(new LogEvent(text, null, ErrorCategory));
                    break;
                case LogType.Warning:
                    AddFirst(new LogEvent(text, null, WarningCategory));
                    break;
                // Exception and Assert share the Error category with Error, so they can't be told
                // apart by category.
                case LogType.Exception:
                    AddFirst(new LogEvent(text, null, ErrorCategory));
                    break;
                case LogType.Assert:
                    AddFirst(new LogEvent(text, null, ErrorCategory));
                    break;
                // Any LogType value not listed above is dropped without being recorded.
                default:
                    break;
            }
        }

        public static void LogError(string errorText, UnityEngine.Object context = null)
        {
            AddErrorEvent(new LogEvent(errorText, context, ErrorCategory));
        }

        public static void LogWarning(string warningText, UnityEngine.Object context = null)
        {
            AddWarningEvent(new LogEvent(warningText, context, WarningCategory));
        }

        public static void LogSuccess(string successText, UnityEngine.Object context = null)
        {
            AddLogEvent(new LogEvent(successText, context, SuccessCategory));
        }

        public static void LogInfo(string infoText, UnityEngine.Object context = null)
        {
            AddLogEvent(new LogEvent(infoText, context, InfoCategory));
        }

        public static void LogDebug(string debugText, UnityEngine.Object context = null)
        {
            AddLogEvent(new LogEvent(debugText, context, DebugCategory));
        }

        /// <summary>
        /// When no categories are passed, params supplies an empty array and the event carries no
        /// category.
        /// </summary>
        public static void Log(string text, UnityEngine.Object context = null, params string[] categories)
        {
            AddLogEvent(new LogEvent(text, context, categories));
        }

        /// <summary>
        /// Success, Info, Debug and custom-category events all go through this method, so Unity
        /// shows them at its plain log level.
        /// </summary>
        private static void AddLogEvent(LogEvent logEvent)
        {
            AddFirst(logEvent);

            Debug.Log(logEvent.Content, logEvent.Context);
        }

        private static void AddWarningEvent(LogEvent logEvent)
        {
            AddFirst(logEvent);

            Debug.LogWarning(logEvent.Content, logEvent.Context);
        }

        private static void AddErrorEvent(LogEvent logEvent)
        {
            AddFirst(logEvent);

            Debug.LogError(logEvent.Content, logEvent.Context);
        }

        /// <summary>
        /// The one place events are stored, shared by direct calls and Unity-captured messages. The
        /// null check skips raising OnLog when nothing is subscribed.
        /// </summary>
        private static void AddFirst(LogEvent logEvent)
        {
            Events.AddFirst(logEvent);

            if (OnLog != null)
            {
                OnLog(logEvent);
            }
        }

        /// <summary>
        /// Because events are added at the head, Last is the oldest event. On an empty list Last is
        /// null, so reading Value throws a NullReferenceException.
        /// </summary>
        public static LogEvent GetLast()
        {
            return LogEvents.Last.Value;
        }
    }
}
