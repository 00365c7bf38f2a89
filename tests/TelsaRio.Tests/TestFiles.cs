/*
 * Helpers shared by the viewer tests: temporary log files, a sample NLog layout and lines, a
 * default-parser scope, and waits that turn the library's background load and filtering into
 * blocking calls. The assembly attribute runs tests one at a time, since they all change the same
 * AppConfig singleton and UI state. Repository finds the checkout root for tests that start other
 * built programs.
 */
using System;
using System.IO;
using System.Threading;
using Bellavex.LogParser;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelsaRio.Tests
{
    /// <summary>Log files written by the tests, and the library's load as the viewer calls it.</summary>
    static class TestFiles
    {
        /// <summary>
        /// Four fields separated by '|'. The level is uppercased to match INFO, WARN and ERROR in
        /// the lines below.
        /// </summary>
        public const string NLogPattern = "${longdate}|${level:uppercase=true}|${logger}|${message}";

        /// <summary>
        /// Line index 3 has no date or separators, so a parser meets a line that does not fit its
        /// pattern.
        /// </summary>
        public static readonly string[] NLogLines =
        {
            "2024-01-02 10:00:00.0000|INFO|App.Main|starting alpha",
            "2024-01-02 10:00:01.5000|WARN|App.Disk|disk low",
            "2024-01-02 10:00:03.0000|ERROR|App.Main|failed beta",
            "   at App.Main.Run() continuation",
            "2024-01-02 10:01:03.0000|INFO|App.Main|done alpha",
        };

        public static string Write(params string[] lines)
        {
            // A new GUID folder per call lets every file keep the name test.log without
            // collisions. Write() with no lines makes an empty file.
            var dir = Path.Combine(Path.GetTempPath(), "telsario-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, "test.log");
            File.WriteAllLines(path, lines);
            return path;
        }

        public static ParserDefinition NLogParser()
        {
            var def = new ParserDefinition { ParserName = "NLog test" };
            def.SetParser(ParserDefinition.ParserTypes.NLog, NLogPattern);
            return def;
        }

        /// <summary>Makes the NLog test parser the default one, as a user does in the parsers dialog, until disposed.</summary>
        public static IDisposable DefaultNLogParser()
        {
            // True makes the added parser the default.
            AppConfig.Instance.ParserDefinitions.SetParserDefinition(NLogParser(), true);
            return new DefaultParserReset();
        }

        /// <summary>
        /// Dispose removes every definition, not only the NLog one, and clears the default name.
        /// </summary>
        sealed class DefaultParserReset : IDisposable
        {
            public void Dispose()
            {
                AppConfig.Instance.ParserDefinitions.RemoveAllParserDefinitions();
                AppConfig.Instance.ParserDefinitions.DefaultParserName = string.Empty;
            }
        }

        public static LogFile Load(string path, IParserDefinition def)
        {
            var loaded = new ManualResetEventSlim();
            var logFile = new LogFile(path, -1);
            // The event reports progress with a finished flag; only the final call releases the
            // wait. Subscribing before Open ensures the event cannot be missed.
            logFile.LogFileLoadEvent += finished => { if (finished) loaded.Set(); };
            logFile.Open(def, AppConfig.Instance.AppPreferencesConfig.Encoding);
            // Fails the test if loading takes more than 10 seconds.
            Assert.True(loaded.Wait(10000), "file not loaded");
            return logFile;
        }

        /// <summary>Applies a filter set and waits for the filter thread to hand back the filtered lines.</summary>
        public static void Apply(LogFile logFile, Action action)
        {
            var filtered = new ManualResetEventSlim();
            LogFile.DoNotifyFilter handler = i => filtered.Set();
            // Subscribing before the action runs ensures the notification cannot be missed.
            logFile.OnDoNotifyFilter += handler;
            action();
            Assert.True(filtered.Wait(10000), "filter not applied");
            // Unsubscribes so later filter runs do not signal this disposed-of wait.
            logFile.OnDoNotifyFilter -= handler;
        }
    }

    static class Repository
    {
        /// <summary>The checkout's root: the folder that holds TelsaRio.sln.</summary>
        public static string Root
        {
            get
            {
                var dir = Path.GetDirectoryName(typeof(Repository).Assembly.Location);
                // Walks up parent folders from the test assembly until one holds the solution
                // file. TrimEnd drops a trailing separator so each step really moves up. If none
                // is found, the root's parent is null and Path.Combine throws.
                while (!File.Exists(Path.Combine(dir, "TelsaRio.sln")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }
                return dir;
            }
        }
    }
}
