/*
 * Exercises LogManager through a logger for this class: the line format in the debug file, tracer
 * indentation, the warning count with its HealthChanged event, and log levels and the trace switch
 * saved to the logsettings file and the registry. LogManager's state is static and shared by all
 * these tests, so each test compares with values it read before acting or restores what it
 * changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using Microsoft.Win32;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Framework
{
    public class LogManagerTests
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LogManagerTests));

        /// <summary>
        /// CallerLineNumber fills in the caller's line, and each test calls this on the same line
        /// as its log call, so the result equals the line the entry should name.
        /// </summary>
        private static int Line([CallerLineNumber] int line = 0)
        {
            return line;
        }

        private static string[] ReadLines(string file)
        {
            // FileShare.ReadWrite lets the file be opened while the logger still holds it open for
            // writing. Splitting on '\n' can leave a trailing '\r' on each line, which the
            // Contains and StartsWith checks ignore.
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd().Split('\n');
            }
        }

        [Fact]
        public void DebugLog_ShowsCallerLocationAndTracerIndentation()
        {
            LogManager.IsTraceEnabled = true;
            // The indentation is read first because other code may already have changed it; the
            // entry is expected to carry it followed by two spaces, written inside the two nested
            // tracers.
            string indentation = LogManager.Indentation;
            int line;
            using (LogManager.GetTracer(Log))
            using (LogManager.GetTracer(Log))
            {
                Log.Debug("eingerueckt-7f3"); line = Line();
            }

            string entry = ReadLines(LogManager.DebugFile).Single(l => l.Contains("eingerueckt-7f3"));
            Assert.StartsWith("[DEBUG]", entry);
            Assert.Contains("] " + indentation + "  eingerueckt-7f3 [tests.Framework.LogManagerTests.DebugLog_ShowsCallerLocationAndTracerIndentation|LogManagerTests.cs:" + line + "]", entry);
            // Once both tracers are disposed, the indentation must be back to its starting value.
            Assert.Equal(indentation, LogManager.Indentation);
        }

        [Fact]
        public void InfoFormat_ShowsTheCallerAsInfoDoes()
        {
            Log.InfoFormat("format-{0}", "7f3"); int line = Line();

            string entry = ReadLines(LogManager.DebugFile).Single(l => l.Contains("format-7f3"));
            Assert.Contains("[tests.Framework.LogManagerTests.InfoFormat_ShowsTheCallerAsInfoDoes|LogManagerTests.cs:" + line + "]", entry);
        }

        [Fact]
        public void Warnings_AreCountedReportedSavedAndCleared()
        {
            int[] health = null;
            LogManager.HealthChangedEvent handler = (infos, warnings, errors) => health = new[] { infos, warnings, errors };
            LogManager.HealthChanged += handler;
            try
            {
                // The count is static and other tests may already have logged warnings, so it is
                // checked relative to this value; health[1] is the warnings argument of the event.
                int before = LogManager.CountWarnings;
                Log.Warn("warnung-7f3");
                Assert.Equal(before + 1, LogManager.CountWarnings);
                Assert.Equal(before + 1, health[1]);

                string copy = LogManager.SaveWarning(Path.GetTempPath());
                Assert.Contains("warnung-7f3", File.ReadAllText(copy));
                File.Delete(copy);

                // Clearing must raise the event with zero warnings and empty the warning file, not
                // delete it.
                LogManager.ClearWarning();
                Assert.Equal(0, health[1]);
                Assert.Equal(0, new FileInfo(LogManager.WarningFile).Length);
            }
            finally
            {
                LogManager.HealthChanged -= handler;
            }
        }

        [Fact]
        public void LogSettings_StoredLevelsAreReadBack()
        {
            // WARN is saved as a "name|level" line, then ERROR is set in memory only, so reading
            // the settings back must bring WARN again.
            LogManager.ConfigureLogger("tests.Einstellung", "WARN");
            LogManager.StoreLogSettings();
            Assert.Contains("tests.Einstellung|WARN", File.ReadAllLines(Path.Combine(Io.ApplicationPath, "log", "logsettings")));

            LogManager.ConfigureLogger("tests.Einstellung", "ERROR");
            LogManager.ReadLogSettings();

            Assert.Equal("WARN", LogManager.GetLoggerLevel("tests.Einstellung"));
        }

        [Fact]
        public void ShowTrace_IsReadFromAndStoredToTheRegistry()
        {
            const string path = @"Software\VB and VBA Program Settings\PictureDB\picdb";
            // "JA" in this value switches trace on when settings are read; setting the property to
            // false writes "nein" back. The finally block turns trace on again and deletes the
            // value.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + path, "ShowTrace", "JA");
            try
            {
                LogManager.ReadLogSettings();
                Assert.True(LogManager.IsTraceEnabled);

                LogManager.IsTraceEnabled = false;
                Assert.Equal("nein", Registry.GetValue(@"HKEY_CURRENT_USER\" + path, "ShowTrace", null));
            }
            finally
            {
                LogManager.IsTraceEnabled = true;
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true))
                {
                    key.DeleteValue("ShowTrace");
                }
            }
        }
    }
}
