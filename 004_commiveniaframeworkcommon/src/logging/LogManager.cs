/*
 * Static front end over log4net. The static constructor attaches four file appenders to the root
 * logger: debug takes every level, info and warn take only their own level, and error takes Error
 * through Fatal. It also keeps counters of infos, warnings and errors that raise HealthChanged,
 * and a trace switch that is mirrored to a current-user registry value and raises
 * TraceEnabledChanged together with size flags for the log files. Tracer objects from GetTracer
 * write a "+" and a "-" line and share one indentation. The nested LogSettings class stores
 * per-logger levels in a text file and replays them through ConfigureLogger.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.Win32;

using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;

using com.mivenia.framework.common;

namespace com.mivenia.framework.common.logging
{
    public static class LogManager
    {
        #region private fields

        /// <summary>
        /// These counters change only through AddError, AddInfo and AddWarning, and the matching
        /// Clear method sets each back to zero.
        /// </summary>
        private static int _countErrors = 0;
        private static int _countInfos = 0;
        private static int _countWarnings = 0;

        /// <summary>
        /// This flag is set only by ReadLogSettings when the registry value is non-empty. It
        /// controls whether IsTraceEnabled writes back to the registry and whether MiveniaTraceFile
        /// returns a path.
        /// </summary>
        private static bool _tracingInRegistryFound = false;
        private static bool _bTraceEnabled = true;
        /// <summary>
        /// These two fields move together: one space per open Tracer, so after two nested tracers
        /// the length is 2 and the string holds two spaces.
        /// </summary>
        private static string _indentString = "";
        private static int _indentLen = 0;

        #endregion

        static readonly LogSettings Settings;

        #region static constructor

        /// <summary>
        /// Settings is created before the appenders. The assignment to IsTraceEnabled writes
        /// nothing to the registry, because the registry flag is still false at this point.
        /// </summary>
        static LogManager() {
            Settings = new LogSettings();

            InitDebugAppender();
            InitInfoAppender();
            InitWarnAppender();
            InitErrorAppender();

            Hierarchy hierarchy = (Hierarchy) log4net.LogManager.GetRepository();
            log4net.Repository.Hierarchy.Logger root = hierarchy.Root;

            IsTraceEnabled = true;

            // Marking the repository as configured lets log4net treat this setup in code as
            // complete without a config file.
            root.Repository.Configured = true;
        }

        #endregion

        /// <summary>
        /// Stored logger levels are loaded first, and then the trace switch is taken from the
        /// registry.
        /// </summary>
        public static void ReadLogSettings() {
            Settings.Read();

            try {
                // Tracing stays off unless the registry value reads "ja" in any letter case; a
                // missing or empty value leaves it off. Switching it off here must not overwrite
                // the stored value of an earlier read before it is read again.
                _tracingInRegistryFound = false;
                IsTraceEnabled = false;
                using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true)) {
                   if (registryKey != null) {
                        // The value is cast to string, so a registry value of another type throws;
                        // the catch below handles this and leaves tracing off.
                        string result = (string)registryKey.GetValue(MiveniaShowTraceKey);
                        if (!string.IsNullOrEmpty(result)) {
                            _tracingInRegistryFound = true;

                            if (result.Equals("ja", StringComparison.OrdinalIgnoreCase)) {
                                // With the registry flag now set, this assignment writes "ja" back
                                // to the registry, which is the value it just read.
                                IsTraceEnabled = true;
                            }
                        }
                    }
                }

            } catch (Exception) {
                // If the exception is thrown after the value was found, for example by an event
                // handler, this assignment also writes "nein" back to the registry.
                IsTraceEnabled = false;
            }
        }

        /// <summary>
        /// Overwrites the settings file with every level recorded through ConfigureLogger since the
        /// last Read.
        /// </summary>
        public static void StoreLogSettings() {
            Settings.Write();
        }

        public static void ConfigureLogger(string loggerName, string levelName) {
            log4net.ILog logger = log4net.LogManager.GetLogger(loggerName);
            log4net.Repository.Hierarchy.Logger log = (log4net.Repository.Hierarchy.Logger) logger.Logger;

            // The level is set on the named logger itself and also recorded in Settings, so a
            // later StoreLogSettings persists it.
            log.Level = log.Hierarchy.LevelMap[levelName];

            Settings.Configure(loggerName, levelName);
        }

        public static string GetLoggerLevel(string loggerName) {
            log4net.ILog logger = log4net.LogManager.GetLogger(loggerName);
            log4net.Repository.Hierarchy.Logger log = (log4net.Repository.Hierarchy.Logger) logger.Logger;

            string result = "";
            // A logger without its own level inherits one from its parent; for such a logger this
            // method returns an empty string.
            if (log.Level != null) {
                result = log.Level.ToString();
            }
            return result;
        }

        /// <summary>
        /// determines the size of a logfile in megabyte and whether it exceeds the size limits
        /// </summary>
        public static void GetFileSize(Logfiles logtype, out long sizeInMegaByte, ref bool warn, ref bool error) {
            // The flags are ref parameters and are only ever set to true, never cleared, so the
            // caller supplies their starting values. An enum value not listed below leaves the
            // size at 0.
            sizeInMegaByte = 0L;

            switch (logtype) {
                case Logfiles.Information:
                    sizeInMegaByte = CheckSize(_infoFile, ref warn, ref error);
                    break;
                case Logfiles.Warning:
                    sizeInMegaByte = CheckSize(_warningFile, ref warn, ref error);
                    break;
                case Logfiles.Error:
                    sizeInMegaByte = CheckSize(_errorFile, ref warn, ref error);
                    break;
                case Logfiles.Trace:
                    sizeInMegaByte = CheckSize(_debugFile, ref warn, ref error);
                    break;
                case Logfiles.MiveniaTrace:
                    // The trace file path comes from the registry; when it is null, CheckSize
                    // returns 0 and sets no flag.
                    sizeInMegaByte = CheckSize(MiveniaTraceFile, ref warn, ref error);
                    break;
            }
        }

        public static event TraceEnabledChangedEvent TraceEnabledChanged;

        public static event HealthChangedEvent HealthChanged;

        public enum Logfiles {
            Information,
            Warning,
            Error,
            Trace,
            MiveniaTrace
        }

        /// <summary>
        /// The two size flags cover all five log files together, not only the trace file.
        /// </summary>
        public delegate void TraceEnabledChangedEvent(bool isTraceEnabled, bool isSizeWarning, bool isSizeError);

        public delegate void HealthChangedEvent(int countInformations, int countWarnings, int countErrors);

        private static void OnHeathChanged(int countInformations, int countWarnings, int countErrors) {
            if (HealthChanged != null) {
                HealthChanged(countInformations, countWarnings, countErrors);
            }
        }

        /// <summary>
        /// The file sizes are checked only when there is a subscriber. The flags combine across
        /// files: one file of 6,000,000 bytes and four small ones give warn true and error false.
        /// </summary>
        private static void OnTraceEnabledChanged(bool isTraceEnabled) {
            if (TraceEnabledChanged != null) {
                bool warn = false, error = false;

                CheckSize(_debugFile, ref warn, ref error);
                CheckSize(_errorFile, ref warn, ref error);
                CheckSize(_warningFile, ref warn, ref error);
                CheckSize(_infoFile, ref warn, ref error);
                CheckSize(MiveniaTraceFile, ref warn, ref error);

                TraceEnabledChanged(isTraceEnabled, warn, error);
            }
        }

        /// <summary>
        /// Raises the event again with the current switch, without changing the switch or the
        /// registry.
        /// </summary>
        public static void CheckLogfiles() {
            OnTraceEnabledChanged(_bTraceEnabled);
        }

        public static bool IsTraceEnabled {
            get { return _bTraceEnabled; }
            // Every assignment raises TraceEnabledChanged, even when the value is unchanged. The
            // registry is written only after ReadLogSettings has found a value there, and any
            // failure during that write is ignored.
            set {
                _bTraceEnabled = value;

                OnTraceEnabledChanged(value);

                if (_tracingInRegistryFound) {
                    try {
                        using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true)) {
                            // Eintrag: Wert speichern
                            if (registryKey != null)
                                registryKey.SetValue(MiveniaShowTraceKey, value ? "ja" : "nein");
                        }

                    } catch (Exception) {}
                }
            }
        }

        public static string Indentation {
            get {
                return _indentString;
            }
        }

        /// <summary>
        /// files where to log the messages for debugging
        /// </summary>
        public static string DebugFile {
            get { return _debugFile; }
        }

        public static string ErrorFile {
            get { return _errorFile; }
        }

        public static string WarningFile {
            get { return _warningFile; }
        }

        public static string InfoFile {
            get { return _infoFile; }
        }

        /// <summary>
        /// The registry is read again on each access. The result is null when no value was found
        /// earlier or the key is now missing.
        /// </summary>
        public static string MiveniaTraceFile {
            get {
                if (_tracingInRegistryFound) {
                    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true)) {
                        if (registryKey != null) {
                            return (string)registryKey.GetValue(MiveniaTraceFilePathKey);
                        }
                    }
                }
                return null;
            }
        }

        public static int CountErrors {
            get { return _countErrors; }
        }

        public static int CountInfos {
            get { return _countInfos; }
        }

        public static int CountWarnings {
            get { return _countWarnings; }
        }

        public static void AddError() {
            _countErrors++;
            
            // The three counts are passed in the order infos, warnings, errors, matching the
            // HealthChangedEvent parameters.
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void AddInfo() {
            _countInfos++;
            
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void AddWarning() {
            _countWarnings++;
            
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        private static void IncreaseIndendation() {
            _indentString += " ";

            _indentLen++;
        }

        private static void DecreaseIndendation() {
            // The length never goes below zero, so an extra Dispose leaves an empty indentation
            // instead of throwing.
            if (_indentLen > 0) {
                _indentLen--;
            }
            _indentString = new string(' ', _indentLen);
        }

        #region Handling Logfiles

        /// <summary>
        /// The LevelRangeFilter drops events outside the inclusive range from levelMin to levelMax.
        /// The threshold is All, so only the filter limits what is written. Because AppendToFile is
        /// false, ActivateOptions opens the file truncated, and each start or Clear begins with an
        /// empty file.
        /// </summary>
        private static FileAppender AddAppender(string pathLogfile, string layoutAppender, Level levelMin, Level levelMax) {
            log4net.Repository.Hierarchy.Logger root = ((Hierarchy) log4net.LogManager.GetRepository()).Root;

            FileAppender fileAppender = new FileAppender();

            fileAppender.AppendToFile = false;
            fileAppender.File = pathLogfile;

            fileAppender.Layout = new log4net.Layout.PatternLayout(layoutAppender);

            log4net.Filter.LevelRangeFilter filter = new log4net.Filter.LevelRangeFilter();
            filter.LevelMax = levelMax;
            filter.LevelMin = levelMin;
            fileAppender.AddFilter(filter);

            fileAppender.Threshold = Level.All;

            fileAppender.ActivateOptions();
            root.AddAppender(fileAppender);

            return fileAppender;
        }

        /// <summary>
        /// With no filter, this appender writes every level that reaches the root logger.
        /// </summary>
        private static FileAppender AddAppender(string pathLogfile, string layoutAppender) {
            log4net.Repository.Hierarchy.Logger root = ((Hierarchy) log4net.LogManager.GetRepository()).Root;

            FileAppender fileAppender = new FileAppender();

            fileAppender.AppendToFile = false;
            fileAppender.File = pathLogfile;

            fileAppender.Layout = new log4net.Layout.PatternLayout(layoutAppender);

            fileAppender.Threshold = Level.All;

            fileAppender.ActivateOptions();
            root.AddAppender(fileAppender);

            return fileAppender;
        }

        private static void InitDebugAppender() {
            _debugAppender = AddAppender("log/debug.log", "[%-5level] [%date] %property{indentation}%message [%property{class}.%property{method}|%property{file}:%property{line}]%newline");

            // The path is read back from the appender, so Clear, Save and CheckSize all use the
            // file this appender writes.
            _debugFile = _debugAppender.File;
        }

        private static void InitInfoAppender() {
            _infoAppender = AddAppender("log/info.log", "%message%newline", Level.Info, Level.Info);

            _infoFile = _infoAppender.File;
        }

        private static void InitWarnAppender() {
            _warnAppender = AddAppender("log/warn.log", "%message%newline", Level.Warn, Level.Warn);

            _warningFile = _warnAppender.File;
        }

        private static void InitErrorAppender() {
            _errorAppender = AddAppender("log/error.log", "[%property{class}.%property{method} %property{file}:%property{line} \t%message%newline", Level.Error, Level.Fatal);

            _errorFile = _errorAppender.File;
        }

        public static void ClearDebug() {
            // The appender is closed before the delete so that its file handle is released.
            // Re-initialising then adds a new appender that writes to an empty file.
            _debugAppender.Close();

            FileInfo fileToDelete = new FileInfo(_debugFile);
            fileToDelete.Delete();

            InitDebugAppender();
        }

        public static void ClearInfo() {
            _infoAppender.Close();

            FileInfo fileToDelete = new FileInfo(_infoFile);
            fileToDelete.Delete();

            InitInfoAppender();

            // The info counter is reset together with its file, and subscribers are told the new
            // counts.
            _countInfos = 0;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void ClearWarning() {
            _warnAppender.Close();

            FileInfo fileToDelete = new FileInfo(_warningFile);
            fileToDelete.Delete();

            InitWarnAppender();

            _countWarnings = 0;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void ClearError() {
            _errorAppender.Close();

            FileInfo fileToDelete = new FileInfo(_errorFile);
            fileToDelete.Delete();

            InitErrorAppender();

            _countErrors = 0;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void ClearMiveniaLogfile() {
            try {
                // When no trace file path is known, the FileInfo constructor throws, and the empty
                // catch swallows it along with any delete failure.
                FileInfo fileToDelete = new FileInfo(MiveniaTraceFile);
                fileToDelete.Delete();

                CheckLogfiles();
            } catch (Exception) {
                // evtl. durch anderen Prozess blockiert
            }
        }

        public static string SaveDebug(string path) {
            // The copy replaces any file of that name in the target directory. A missing source
            // file makes CopyTo throw to the caller.
            string filename = path + "\\miveniaGFX-Debug.txt";

            FileInfo fileToCopy = new FileInfo(_debugFile);
            fileToCopy.CopyTo(filename, true);

            return filename;
        }

        public static string SaveInfo(string path) {
            string filename = path + "\\miveniaGFX-Info.txt";

            FileInfo fileToCopy = new FileInfo(_infoFile);
            fileToCopy.CopyTo(filename, true);

            return filename;
        }

        public static string SaveWarning(string path) {
            string filename = path + "\\miveniaGFX-Warning.txt";

            FileInfo fileToCopy = new FileInfo(_warningFile);
            fileToCopy.CopyTo(filename, true);

            return filename;
        }

        public static string SaveError(string path) {
            string filename = path + "\\miveniaGFX-Error.txt";

            FileInfo fileToCopy = new FileInfo(_errorFile);
            fileToCopy.CopyTo(filename, true);

            return filename;
        }

        #endregion

        #region Private Methods and Fields

        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private const string MiveniaShowTraceKey = "ShowTrace";
        private const string MiveniaTraceFilePathKey = "TraceFile";

        /// <summary>
        /// Both limits are in bytes: 5,000,000 bytes for a warning and 100,000,000 bytes for an
        /// error.
        /// </summary>
        public const long LogFileSizeForWarning = 5000000L;
        public const long LogFileSizeForError = 100000000L;

        /// <summary>
        /// Both comparisons are strict, and the size is counted in whole decimal megabytes. A file
        /// of exactly 5,000,000 bytes sets no flag and gives 5; one of 150,000,000 bytes sets both
        /// flags and gives 150. A missing file gives 0.
        /// </summary>
        private static long CheckSize(string fileName, ref bool warning, ref bool error) {
            FileInfo file = null;
            long size = 0L;

            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName)) {
                file = new FileInfo(fileName);
            }

            if (file != null && file.Length > LogFileSizeForWarning) {
                warning = true;
            }

            if (file != null && file.Length > LogFileSizeForError) {
                error = true;
            }

            if (file != null) {
                size = file.Length / 1000000;   // Megabyte
            }
            return size;
        }

        /// <summary>
        /// Each Clear method replaces the matching appender, and the file fields are updated along
        /// with them.
        /// </summary>
        private static FileAppender _debugAppender;
        private static FileAppender _errorAppender;
        private static FileAppender _warnAppender;
        private static FileAppender _infoAppender;

        private static string _debugFile;
        private static string _errorFile;
        private static string _warningFile;
        private static string _infoFile;

        #endregion

        /// <summary>
        /// log etwas im Debug-Logfile
        /// </summary>
        public class Tracer : IDisposable {
            /// <summary>
            /// The lock is taken on the ILog object, so it orders only tracers that use the same
            /// logger, while the indentation is shared by all of them.
            /// </summary>
            private readonly ILog _logger;

            public Tracer(ILog log)
            {
                lock (log) {
                    _logger = log;
                    
                    // The "+" line is written before the indentation grows, and Dispose shrinks it
                    // before writing "-", so both lines of one tracer get the same indentation.
                    _logger.Trace("+");

                    LogManager.IncreaseIndendation();
                }
            }

            public void Dispose() {
                lock (_logger) {
                    LogManager.DecreaseIndendation();

                    _logger.Trace("-");
                }
            }
        }

        public class LogSettings
        {
            /// <summary>
            /// Maps a logger name to a level name; a later Configure call for the same logger
            /// replaces the earlier entry.
            /// </summary>
            private readonly Dictionary<string, string> _logSettings = new Dictionary<string, string>();
            private readonly string _fileName = Io.ApplicationPath + @"\log\logsettings";
            private static readonly ILog Logger = LogManager.GetLogger(typeof(LogSettings));

            public void Configure(string logger, string setting)
            {
                _logSettings[logger] = setting;
            }

            /// <summary>
            /// Writes one "name|level" line per entry, in dictionary order, overwriting the earlier
            /// file.
            /// </summary>
            public void Write()
            {
                using (TextWriter w = new StreamWriter(_fileName))
                {
                    int count = 0;
                    foreach (string key in _logSettings.Keys)
                    {
                        ++count;
                        w.WriteLine(key + "|" + _logSettings[key]);
                    }
                    Logger.Info("Anzahl geschriebener Einstellungen: " + count);
                }
            }

            public void Read()
            {
                using (LogManager.GetTracer(Logger))
                {
                    // The dictionary is cleared and then filled again through ConfigureLogger, so
                    // a Read followed by a Write reproduces the same entries.
                    _logSettings.Clear();

                    int count = 0;
                    if (File.Exists(_fileName))
                    {
                        // FileShare.ReadWrite lets the file be read while another handle has it
                        // open for writing.
                        using (FileStream stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (StreamReader infoFile = new StreamReader(stream, System.Text.Encoding.Default))
                        {
                            while (true)
                            {
                                string record = infoFile.ReadLine();

                                if (record == null) break;

                                count++;

                                // The line "a.b|DEBUG" gives the name "a.b" and the level "DEBUG",
                                // and any further fields are ignored. A line without '|' has no
                                // second element, so reading it throws.
                                string[] result = record.Split('|');
                                Logger.Info("Configuring: " + result[0] + " as " + result[1]);
                                LogManager.ConfigureLogger(result[0], result[1]);
                            }
                        }
                    }

                    Logger.Info("Anzahl geleseneer Einstellungen: " + count);
                }
            }
        }

        /// <summary>
        /// A new Tracer is made on each call. It is meant for a using block, so that Dispose writes
        /// the closing line and restores the indentation.
        /// </summary>
        public static Tracer GetTracer(ILog log) {
            return new Tracer(log);
        }

        /// <summary>
        /// Abgewandelter Logger ...
        /// </summary>
        /// <param name="type"> the type we want to log </param>
        /// <returns> org.apache.log4net.ILogger (wrapper implementation) </returns>
        public static ILog GetLogger(System.Type type) {
            // A new wrapper is made on each call around the log4net logger for the type.
            log4net.ILog logger = log4net.LogManager.GetLogger(type);
            return new Logger(logger);
        }
    }
}
