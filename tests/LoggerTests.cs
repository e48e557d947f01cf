/*
 * Tests the static Logger's history, its OnLog event and what reaches the console, with the
 * console captured in a StringWriter. The constructor clears the shared history, subscribes
 * Announce and redirects Console.Out, and Dispose undoes the subscription and the redirect.
 * Because Logger and Console.Out are process-wide, the assembly attribute below turns off parallel
 * tests so one test's lines cannot land in another's writer. Several theories call Logger and
 * UnityObjectExtension methods by name through reflection, so one body covers every level.
 */
using System;
using System.IO;
using System.Linq;
using Galnenix.Logging;
using UnityEngine;
using Xunit;
using Logger = Galnenix.Logging.Logger;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galnenix.Tests
{
    /// <summary>
    /// Logger is static: each test starts with an empty history, no listener of its own and the
    /// console read into a writer.
    /// </summary>
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// Each test compares this writer's whole text, so one stray Debug line fails it.
        /// </summary>
        private readonly StringWriter console = new StringWriter();
        private readonly TextWriter originalConsole = Console.Out;
        /// <summary>
        /// Holds the last event passed to OnLog and stays null when none was raised, which
        /// UnityLogBeginningWithABracketIsIgnored relies on.
        /// </summary>
        private LogEvent announced;
        private readonly UnityEngine.Object player = new UnityEngine.Object { name = "Player" };

        public LoggerTests()
        {
            // Clearing lets each test treat LogEvents.First as its own newest entry.
            Logger.LogEvents.Clear();
            Logger.OnLog += Announce;
            Console.SetOut(console);
        }

        public void Dispose()
        {
            // Without this, handlers from earlier test instances would keep running on later
            // tests' events.
            Logger.OnLog -= Announce;
            Console.SetOut(originalConsole);
        }

        private void Announce(LogEvent logEvent)
        {
            // OnLog is raised after the entry is stored.
            Assert.Same(logEvent, Logger.LogEvents.First.Value);
            announced = logEvent;
        }

        [Theory]
        [InlineData("LogError", "Error", "Debug.LogError")]
        [InlineData("LogWarning", "Warning", "Debug.LogWarning")]
        [InlineData("LogSuccess", "Success", "Debug.Log")]
        [InlineData("LogInfo", "Info", "Debug.Log")]
        [InlineData("LogDebug", "Debug", "Debug.Log")]
        public void LevelStoresItsCategoryAnnouncesAndReachesTheConsoleAtItsLevel(string method, string category, string level)
        {
            // For LogWarning this invokes Logger.LogWarning("hi", player), and the console should
            // read "Debug.LogWarning: [Warning]: hi (Player)".
            typeof(Logger).GetMethod(method).Invoke(null, new object[] { "hi", player });

            LogEvent head = Logger.LogEvents.First.Value;
            Assert.Same(head, announced);
            Assert.Equal(new[] { category }, head.Categories);
            Assert.Same(player, head.Context);
            Assert.Equal(level + ": [" + category + "]: hi (Player)" + Environment.NewLine, console.ToString());
        }

        [Fact]
        public void LogWithOwnCategoriesOrNoneGoesToDebugLog()
        {
            Logger.Log("hi", null, "AI", "Net");
            Assert.Same(announced, Logger.LogEvents.First.Value);
            Logger.Log("hi");

            Assert.Empty(Logger.LogEvents.First.Value.Categories);
            // With no categories the prefix is empty, so Content is ": hi" and the line reads
            // "Debug.Log: : hi".
            Assert.Equal("Debug.Log: [AI][Net]: hi" + Environment.NewLine + "Debug.Log: : hi" + Environment.NewLine, console.ToString());
        }

        [Theory]
        [InlineData(LogType.Log, "Info")]
        [InlineData(LogType.Warning, "Warning")]
        [InlineData(LogType.Error, "Error")]
        [InlineData(LogType.Exception, "Error")]
        [InlineData(LogType.Assert, "Error")]
        public void UnityLogIsFiledByTypeWithItsStackTraceAndNotWrittenBack(LogType type, string category)
        {
            Logger.AddEventsFromUnityLog("boom", "at Game.Update()", type);

            Assert.Same(announced, Logger.LogEvents.Single());
            Assert.Equal(new[] { category }, announced.Categories);
            // Text joins the condition and the stack trace with "\n".
            Assert.Equal("boom\nat Game.Update()", announced.Text);
            // An empty console shows that engine lines are stored but not sent back to Debug.
            Assert.Equal(string.Empty, console.ToString());
        }

        [Fact]
        public void UnityLogBeginningWithABracketIsIgnored()
        {
            // Content built from categories starts with "[", so such engine lines are taken as the
            // logger's own echoes and dropped.
            Logger.AddEventsFromUnityLog("[Info]: hi", "at Game.Update()", LogType.Log);

            Assert.Empty(Logger.LogEvents);
            Assert.Null(announced);
        }

        [Fact]
        public void UnityLogOfALineLoggedWithNoCategoriesIsIgnored()
        {
            Logger.Log("hi");
            // ": hi" matches what Logger.Log("hi") wrote, so it is dropped as an echo as well.
            Logger.AddEventsFromUnityLog(": hi", "at Game.Update()", LogType.Log);

            Assert.Single(Logger.LogEvents);
        }

        [Fact]
        public void HistoryIsNewestFirstAndGetLastIsTheOldest()
        {
            Logger.LogInfo("first");
            Logger.LogInfo("second");
            // Even with an empty stack trace the "\n" separator stays, giving "third\n".
            Logger.AddEventsFromUnityLog("third", string.Empty, LogType.Log);

            Assert.Equal(new[] { "third\n", "second", "first" }, Logger.LogEvents.Select(e => e.Text));
            // GetLast returns the tail of the newest-first list, which is the oldest entry.
            Assert.Equal("first", Logger.GetLast().Text);
        }

        [Fact]
        public void GetLastOnAnEmptyHistoryThrows()
        {
            Assert.Throws<NullReferenceException>(() => Logger.GetLast());
        }

        [Fact]
        public void ContentIsBuiltOnceAtTheFirstRead()
        {
            DateTime before = DateTime.Now;
            LogEvent logEvent = new LogEvent("hi", null, "AI", "Net");

            Assert.Equal("[AI][Net]: hi", logEvent.Content);
            // Content was read above, so the cached "[AI][Net]: hi" survives these changes.
            logEvent.Text = "changed";
            logEvent.Categories = new string[0];
            Assert.Equal("[AI][Net]: hi", logEvent.Content);
            Assert.Equal(": hi", new LogEvent("hi").Content);
            // Time is taken at construction in local time.
            Assert.Equal(DateTimeKind.Local, logEvent.Time.Kind);
            Assert.InRange(logEvent.Time, before, DateTime.Now);
        }

        [Theory]
        [InlineData("Log", "", "Debug.Log")]
        [InlineData("LogDebug", "[Debug]", "Debug.Log")]
        [InlineData("LogInfo", "[Info]", "Debug.Log")]
        [InlineData("LogWarning", "[Warning]", "Debug.LogWarning")]
        [InlineData("LogError", "[Error]", "Debug.LogError")]
        [InlineData("LogSuccess", "[Success]", "Debug.Log")]
        public void SceneObjectLogsWithItselfAsContextUnlessAnotherIsPassed(string method, string tags, string level)
        {
            UnityEngine.Object enemy = new UnityEngine.Object { name = "Enemy" };

            // A null context makes the extension use player itself as context.
            typeof(UnityObjectExtension).GetMethod(method).Invoke(null, new object[] { player, "hi", null });
            Assert.Same(player, announced.Context);
            typeof(UnityObjectExtension).GetMethod(method).Invoke(null, new object[] { player, "hi", enemy });
            Assert.Same(enemy, announced.Context);

            string line = level + ": " + tags + ": hi";
            Assert.Equal(line + " (Player)" + Environment.NewLine + line + " (Enemy)" + Environment.NewLine, console.ToString());
        }

        [Fact]
        public void CategoryHoldsItsName()
        {
            Assert.Equal("AI", new Category("AI").Name);
        }
    }
}
