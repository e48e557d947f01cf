/*
 * Plays the game code's and the engine's part: logs through the library and hands it lines as
 * Unity's log callback would. Lines starting "Debug." are what the engine's console shows.
 */
using System;
using Galnenix;
using Galnenix.Logging;
using UnityEngine;
using Logger = Galnenix.Logging.Logger;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Logger.OnLog += logEvent => Console.WriteLine("OnLog: " + logEvent.Content);

            UnityEngine.Object player = new UnityEngine.Object { name = "Player" };
            UnityEngine.Object enemy = new UnityEngine.Object { name = "Enemy" };

            player.LogInfo("spawned");
            player.LogWarning("low health", enemy);
            Logger.LogError("save failed");
            Logger.LogSuccess("level loaded", player);
            Logger.Log("hi", null, "AI", "Net");

            Logger.AddEventsFromUnityLog("Shader not found", "at Renderer.Load()", LogType.Warning);
            Logger.AddEventsFromUnityLog("NullReferenceException", "at Enemy.Update()", LogType.Exception);
            Logger.AddEventsFromUnityLog("[Info]: ignored", "at Logger.Log()", LogType.Log);

            Console.WriteLine("History, newest first:");
            foreach (LogEvent logEvent in Logger.LogEvents)
            {
                Console.WriteLine("  {0:HH:mm:ss} {1}", logEvent.Time, logEvent.Content.Replace("\n", " | "));
            }

            Console.WriteLine("GetLast: " + Logger.GetLast().Content);
        }
    }
}
