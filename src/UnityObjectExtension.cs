/*
 * Adds logging shortcuts to any UnityEngine.Object that forward to the matching Galnenix Logger
 * method. Each one uses the receiving object as the log context unless a context is given. The
 * Logger alias keeps calls pointing at Galnenix.Logging.Logger rather than UnityEngine.Logger.
 */
using UnityEngine;
using Logger = Galnenix.Logging.Logger;

namespace Galnenix
{
    public static class UnityObjectExtension
    {
        public static void Log(this Object unityObject, string message, UnityEngine.Object context = null)
        {
            // Unity's == on Object also treats a destroyed object as null, so a destroyed context
            // is replaced by the receiver too.
            if (context == null)
            {
                context = unityObject;
            }

            // No categories are passed, so this event carries an empty category array.
            Logger.Log(message, context);
        }

        public static void LogDebug(this Object unityObject, string message, UnityEngine.Object context = null)
        {
            if (context == null)
            {
                context = unityObject;
            }

            Logger.LogDebug(message, context);
        }

        public static void LogInfo(this Object unityObject, string message, UnityEngine.Object context = null)
        {
            if (context == null)
            {
                context = unityObject;
            }

            Logger.LogInfo(message, context);
        }

        public static void LogWarning(this Object unityObject, string message, UnityEngine.Object context = null)
        {
            if (context == null)
            {
                context = unityObject;
            }

            Logger.LogWarning(message, context);
        }

        public static void LogError(this Object unityObject, string message, UnityEngine.Object context = null)
        {
            if (context == null)
            {
                context = unityObject;
            }

            Logger.LogError(message, context);
        }

        public static void LogSuccess(this Object unityObject, string message, UnityEngine.Object context = null)
        {
            if (context == null)
            {
                context = unityObject;
            }

            Logger.LogSuccess(message, context);
        }
    }
}
