/*
 * Wraps log4net so the application gets four file logs at start-up that it can read, reconfigure,
 * clear and copy. The static constructor attaches debug, info, warn and error file appenders to
 * the root logger, and each one truncates its file. The info, warn and error appenders pass only
 * their own level range, while debug has no level filter. Per-logger levels set through
 * ConfigureLogger are mirrored into a LogSettings store and persisted as a pipe-separated file. A
 * current-user registry value switches trace output on or off, and counters plus size thresholds
 * feed the HealthChanged and TraceEnabledChanged events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Filter;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Microsoft.Win32;

namespace com.mivenia.query.common.logging
{
    public static class LogManager
    {
        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";

        private const string MiveniaShowTraceKey = "ShowTrace";

        private const string MiveniaTraceFilePathKey = "TraceFile";

        /// <summary>
        /// Byte thresholds that CheckSize compares against file length: above 5,000,000 bytes
        /// raises the warning flag, and above 100,000,000 bytes raises the error flag.
        /// </summary>
        public const long LogFileSizeForWarning = 5000000;

        public const long LogFileSizeForError = 100000000;

        private static int _countErrors;

        private static int _countInfos;

        private static int _countWarnings;

        /// <summary>
        /// Set only by ReadLogSettings, when the registry holds a non-empty ShowTrace value. While
        /// it is false, the IsTraceEnabled setter writes nothing back and MiveniaTraceFile returns
        /// null.
        /// </summary>
        private static bool _tracingInRegistryFound;
        /// <summary>
        /// Starts true and the static constructor sets it true again. ReadLogSettings forces it to
        /// false before consulting the registry.
        /// </summary>
        private static bool _bTraceEnabled = true;
        
        public enum Logfiles
        {
            Information,
            Warning, 
            Error,
            Trace,
            MiveniaTrace
        }
        
        public delegate void TraceEnabledChangedEvent(bool isTraceEnabled, bool isSizeWarning, bool isSizeError);
        public static event TraceEnabledChangedEvent TraceEnabledChanged;

        public delegate void HealthChangedEvent(int countInformations, int countWarnings, int countErrors);
        public static event HealthChangedEvent HealthChanged;
        
        
        /// <summary>
        /// _indentString always holds _indentLen spaces. The pair grows when a Tracer is created
        /// and shrinks when one is disposed, and it is shared across all loggers.
        /// </summary>
        private static string _indentString = "";
        private static int _indentLen;
        /// <summary>
        /// Maps logger names to level names and persists them as one name|level line per logger.
        /// The file sits in the log folder under the application path.
        /// </summary>
        public class LogSettings
        {
            private readonly Dictionary<string, string> _logSettings = new Dictionary<string, string>();
            private readonly string _fileName = Io.ApplicationPath + "\\log\\logsettings";

            public void Configure(string logger, string setting)
            {
                // Assignment through the indexer, so reconfiguring the same logger replaces its
                // earlier level instead of throwing on a duplicate key.
                _logSettings[logger] = setting;
            }

            /// <summary>
            /// Overwrites the file with only the pairs currently held, in dictionary enumeration
            /// order.
            /// </summary>
            public void Write()
            {
                using (var writer = new StreamWriter(_fileName))
                {
                    int ct = 0;
                    foreach (var key in _logSettings.Keys)
                    {
                        ct++;
                        writer.WriteLine(key + "|" + _logSettings[key]);
                    }
                    Logger.Info("Anzahl geschriebener Einstellungen: " + ct);
                }

            }

            public void Read()
            {
                using (var tracer = LogManager.GetTracer(Logger))
                {
                   
                    // The dictionary is cleared and then refilled indirectly. When Read runs on
                    // LogManager's own Settings instance, as ReadLogSettings does, each
                    // ConfigureLogger call below puts the pair back into this same dictionary.
                    _logSettings.Clear();
                    
                    int ct = 0; 
                    if (File.Exists(_fileName))
                    {
                        // Opened with FileShare.ReadWrite so the read still succeeds if another
                        // handle has the file open for writing.
                        var fr = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        using (var reader = new StreamReader(fr, Encoding.Default))
                        {
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                ct++;
                                // Each line is expected as name|level. For example, the line
                                // Data.Loader|DEBUG sets logger Data.Loader to DEBUG.
                                string[] s = line.Split('|');
                                Logger.Info("Configuring: " + s[0] + " as " + s[1]);
                                LogManager.ConfigureLogger(s[0], s[1]);
                            }
                        }
                    }
                    Logger.Info("Anzahl geleseneer Einstellungen: " + ct);
                }
            }

            private static readonly ILog Logger = LogManager.GetLogger(typeof(LogSettings));
        }

        private static readonly LogSettings Settings = new LogSettings();

        
        private static FileAppender _debugAppender;
        private static FileAppender _errorAppender;
        private static FileAppender _warnAppender;
        private static FileAppender _infoAppender;

        private static string _debugFile;
        private static string _errorFile;
        private static string _warningFile;
        private static string _infoFile;

        /// <summary>
        /// Returns the size in whole decimal megabytes, truncated. For example, a 5,600,000-byte
        /// file returns 5 and sets warning but not error. The flags are only ever raised, never
        /// cleared, so passing the same pair through several calls gives an OR over all the files.
        /// A null or empty name or a missing file returns 0 and leaves the flags untouched.
        /// </summary>
        private static long CheckSize(string fileName, ref bool warning, ref bool error)
        {
            System.IO.FileInfo f = null;
            long sizeInMb = 0;
            if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                f = new FileInfo(fileName);
            }
            if (f != null && f.Length > LogFileSizeForWarning)
            {
                warning = true;
            }
            if (f != null && f.Length > LogFileSizeForError)
            {
                error = true;
            }
            if (f != null)
            {
                sizeInMb = f.Length/(1000*1000);
            }
            return sizeInMb;
        }

        /// <summary>
        /// The caller must initialise warn and error, because this method can only set them to
        /// true.
        /// </summary>
        public static void GetFileSize(Logfiles logtype, out long sizeInMegaByte, ref bool warn, ref bool error)
        {
            sizeInMegaByte = 0;
            switch (logtype)
            {
                case Logfiles.Information:
                {
                    sizeInMegaByte = CheckSize(_infoFile, ref warn, ref error);
                    break;
                }
                case Logfiles.Warning:
                {
                    sizeInMegaByte = CheckSize(_warningFile, ref warn, ref error);
                    break;
                }
                case Logfiles.Error:
                {
                    sizeInMegaByte = CheckSize(_errorFile, ref warn, ref error);
                    break;
                }
                case Logfiles.Trace:
                {
                    sizeInMegaByte = CheckSize(_debugFile, ref warn, ref error);
                    break;
                }
                case Logfiles.MiveniaTrace:
                {
                    // MiveniaTraceFile reads the registry on every access. It is null unless
                    // tracing was found there, and a null path gives size 0.
                    sizeInMegaByte = CheckSize(MiveniaTraceFile, ref warn, ref error);
                    break;
                }
            }
        }
       
        private static void OnHeathChanged(int countInformations, int countWarnings, int countErrors)
        {
            if(HealthChanged != null)
            {
                HealthChanged(countInformations, countWarnings, countErrors);
            }
        }

        /// <summary>
        /// Sizes are checked only when at least one listener is subscribed. All five files feed the
        /// same two flags, so a single oversized file is enough to report a warning or an error.
        /// </summary>
        private static void OnTraceEnabledChanged(bool isTraceEnabled)
        {
            if (TraceEnabledChanged != null)
            {
                bool w = false;
                bool e = false;
                CheckSize(_debugFile, ref w, ref e);
                CheckSize(_errorFile, ref w, ref e);
                CheckSize(_warningFile, ref w, ref e);
                CheckSize(_infoFile, ref w, ref e);
                CheckSize(MiveniaTraceFile, ref w, ref e);
                TraceEnabledChanged(isTraceEnabled, w, e);
            }
        }

        /// <summary>
        /// Re-raises TraceEnabledChanged with the current state so listeners can refresh their size
        /// warnings, for example after a log file was deleted.
        /// </summary>
        public static void CheckLogfiles()
        {
            OnTraceEnabledChanged(_bTraceEnabled);
        }

        public static bool IsTraceEnabled
        {
            get
            {
                return _bTraceEnabled;
            }
            set
            {
                // Listeners are notified before anything is persisted. The registry write happens
                // only when ReadLogSettings found a ShowTrace value, and any failure while writing
                // is swallowed.
                _bTraceEnabled = value;
                OnTraceEnabledChanged(value);
                if (_tracingInRegistryFound)
                {
                    try
                    {
                        using (var key = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                        {
                            if (key != null)
                            {
                                // Writes the same ja/nein strings that ReadLogSettings compares
                                // against, without regard to case.
                                key.SetValue(MiveniaShowTraceKey, value ? "ja" : "nein");
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public static string Indentation
        {
            get { return _indentString; }
        }

        public static string DebugFile
        {
            get { return _debugFile; }
        }

        public static string ErrorFile
        {
            get { return _errorFile; }
        }

        public static string WarningFile
        {
            get { return _warningFile; }
        }

        public static string InfoFile
        {
            get { return _infoFile; }
        }

        /// <summary>
        /// Returns the path stored under TraceFile. The result is null when tracing was not found
        /// in the registry, when the key is missing, or when the value is absent.
        /// </summary>
        public static string MiveniaTraceFile
        {
            get
            {
                if (_tracingInRegistryFound)
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        if (key != null)
                        {
                            return (string)key.GetValue(MiveniaTraceFilePathKey);
                        }
                    }
                }
                return null;
            }
        }

        public static int CountErrors
        {
            get
            {
                return _countErrors;
            }
        }

        public static int CountInfos
        {
            get
            {
                return _countInfos;
            }
        }

        public static int CountWarnings
        {
            get
            {
                return _countWarnings;
            }
        }

        /// <summary>
        /// Every change to a counter raises HealthChanged with all three current counts.
        /// </summary>
        public static void AddError()
        {
            _countErrors++;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void AddInfo()
        {
            _countInfos++;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void AddWarning()
        {
            _countWarnings++;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        private static void IncreaseIndendation()
        {
            // Verschieben der Anfangssymbole eines jeden Eintrags um ein Zeichen nach rechts
            _indentString += " ";
            _indentLen++;
        }

        private static void DecreaseIndendation()
        {
            // Verschieben der Anfangssymbole eines jeden Eintrags um ein Zeichen nach links
            if (_indentLen > 0)
            {
                _indentLen--;
            }
            // The string is rebuilt from the length rather than trimmed, and the length never
            // drops below zero. An unmatched Dispose therefore leaves the indentation at zero
            // instead of going negative.
            _indentString = new string(' ', _indentLen);
        }

        /// <summary>
        /// The appenders are attached before IsTraceEnabled is set, because its setter raises
        /// TraceEnabledChanged, which inspects the appender file paths. At this point
        /// _tracingInRegistryFound is still false, so no registry write occurs.
        /// </summary>
        static LogManager()
        {
            InitDebugAppender();
            InitInfoAppender();
            InitWarnAppender();
            InitErrorAppender();

            var hierarchy1 = (Hierarchy) global::log4net.LogManager.GetRepository();
            var root = (hierarchy1).Root;

            IsTraceEnabled = true;
            root.Repository.Configured = true;
        }

        /// <summary>
        /// Both overloads set AppendToFile to false, so each start and each Clear call begins with
        /// an empty file. The LevelRangeFilter passes levelMin through levelMax inclusive.
        /// ActivateOptions must come after the property assignments, since it applies them and
        /// opens the file.
        /// </summary>
        private static FileAppender AddAppender(string pathLogfile, string layoutAppender, Level levelMin, Level levelMax)
        {
            log4net.Repository.Hierarchy.Logger root = ((Hierarchy)global::log4net.LogManager.GetRepository()).Root;
            var appender = new FileAppender();
            appender.AppendToFile = false;
            appender.File = pathLogfile;
            appender.Layout = new PatternLayout(layoutAppender);
            var filter = new LevelRangeFilter();
            filter.LevelMax = levelMax;
            filter.LevelMin = levelMin;
            appender.AddFilter(filter);
            appender.Threshold = Level.All;
            appender.ActivateOptions();
            root.AddAppender(appender);
            return appender;
        }

        private static FileAppender AddAppender(string pathLogfile, string layoutAppender)
        {
            log4net.Repository.Hierarchy.Logger root = ((Hierarchy)global::log4net.LogManager.GetRepository()).Root;
            var appender = new FileAppender();
            appender.AppendToFile = false;
            appender.File = pathLogfile;
            appender.Layout = new PatternLayout(layoutAppender);
            appender.Threshold = Level.All;
            appender.ActivateOptions();
            root.AddAppender(appender);
            return appender;
        }

        private static void InitDebugAppender()
        {
            // No filter is added, so the debug file receives every event that reaches the root
            // logger at any level.
            _debugAppender = AddAppender("log/debug.log", "[%-5level] [%date] %indentation%message [%class.%method|%file:%line]%newline");
            _debugFile = _debugAppender.File;
        }

        private static void InitInfoAppender()
        {
            _infoAppender = AddAppender("log/info.log", "%message%newline", Level.Info, Level.Info);
            _infoFile = _infoAppender.File;
        }

        private static void InitWarnAppender()
        {
            _warnAppender = AddAppender("log/warn.log", "%message%newline", Level.Warn, Level.Warn);
            _warningFile = _warnAppender.File;
        }

        private static void InitErrorAppender()
        {
            // The range runs from Error to Fatal, so fatal events also land in the error file.
            _errorAppender = AddAppender("log/error.log", "[%class.%method %file:%line \t%message%newline", Level.Error, Level.Fatal);
            _errorFile = _errorAppender.File;
        }

        /// <summary>
        /// The appender has to be closed to release the file before it can be deleted. A fresh
        /// appender for the same path is then created and attached to the root logger.
        /// </summary>
        public static void ClearDebug()
        {
            _debugAppender.Close();
            var fix = new FileInfo(_debugFile);
            fix.Delete();
            InitDebugAppender();
        }

        /// <summary>
        /// Works like ClearDebug, but also resets the info counter and reports the new counts.
        /// </summary>
        public static void ClearInfo()
        {
            _infoAppender.Close();
            var fix = new FileInfo(_infoFile);
            fix.Delete();
            InitInfoAppender();
            _countInfos = 0;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void ClearWarning()
        {
            _warnAppender.Close();
            var fix = new FileInfo(_warningFile);
            fix.Delete();
            InitWarnAppender();
            _countWarnings = 0;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        public static void ClearError()
        {
            _errorAppender.Close();
            var fix = new FileInfo(_errorFile);
            fix.Delete();
            InitErrorAppender();
            _countErrors = 0;
            OnHeathChanged(_countInfos, _countWarnings, _countErrors);
        }

        /// <summary>
        /// Every failure is swallowed. With no trace path in the registry, FileInfo receives null
        /// and throws, so nothing is deleted.
        /// </summary>
        public static void ClearMiveniaLogfile()
        {
            try
            {
                var fix = new FileInfo(MiveniaTraceFile);
                fix.Delete();
                CheckLogfiles();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the live debug log to a fixed file name inside path, replacing any earlier copy,
        /// and returns that name.
        /// </summary>
        public static string SaveDebug(string path)
        {
            string file = path + @"\lorneRa-Debug.txt";
            var fix = new FileInfo(_debugFile);
            fix.CopyTo(file, true);
            return file;
        }

        public static string SaveInfo(string path)
        {
            string file = path + @"\lorneRa-Info.txt";
            var fix = new FileInfo(_infoFile);
            fix.CopyTo(file, true);
            return file;
        }

        public static string SaveWarning(string path)
        {
            string file = path + @"\lorneRa-Warning.txt";
            var fix = new FileInfo(_warningFile);
            fix.CopyTo(file, true);
            return file;
        }

        public static string SaveError(string path)
        {
            string file = path + @"\lorneRa-Error.txt";
            var fix = new FileInfo(_errorFile);
            fix.CopyTo(file, true);
            return file;
        }
        
        /// <summary>
        /// Stored logger levels are applied first, then the trace state is taken from the registry.
        /// Tracing is forced off and the found flag cleared beforehand, so with no key, no value or
        /// an empty value tracing stays off and later toggles are not written back. Any non-empty
        /// value marks the registry as found, but only ja, in any case, turns tracing on.
        /// </summary>
        public static void ReadLogSettings()
        {
            Settings.Read();
            try
            {
                // Pruefen ob es Registrierungseintraege gibt fuer die Debug-Ausgabe nach File
                _tracingInRegistryFound = false;
                IsTraceEnabled = false;
                using (var key = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                {
                    if (key != null)
                    {
                        string enabled = (String)key.GetValue(MiveniaShowTraceKey);
                        if (!string.IsNullOrEmpty(enabled))
                        {
                            _tracingInRegistryFound = true;
                            if (enabled.Equals("ja", StringComparison.OrdinalIgnoreCase))
                            {
                                IsTraceEnabled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                IsTraceEnabled = false;
            }
        }

        public static void StoreLogSettings()
        {
            Settings.Write();
        }

        /// <summary>
        /// The level is looked up by name in the hierarchy's level map, for example DEBUG or WARN.
        /// The pair is then recorded in Settings so StoreLogSettings can persist it.
        /// </summary>
        public static void ConfigureLogger(string loggerName, string levelName)
        {
            log4net.ILog log = global::log4net.LogManager.GetLogger(loggerName);
            log4net.Repository.Hierarchy.Logger l = (log4net.Repository.Hierarchy.Logger)log.Logger;
            l.Level = l.Hierarchy.LevelMap[levelName];
            Settings.Configure(loggerName, levelName);
        }

        /// <summary>
        /// Returns an empty string when the logger has no level of its own and inherits one.
        /// </summary>
        public static string GetLoggerLevel(string loggerName)
        {
            log4net.ILog log = global::log4net.LogManager.GetLogger(loggerName);
            log4net.Repository.Hierarchy.Logger l = (log4net.Repository.Hierarchy.Logger)log.Logger;
            string level = "";
            if (l.Level != null)
            {
                level = l.Level.ToString();
            }
            return level;
        }
        
        /// <summary>
        /// Meant for a using block. Construction writes + and indents, and Dispose un-indents and
        /// writes -, so nested blocks pair up in the debug output.
        /// </summary>
        public static Tracer GetTracer(ILog log)
        {
            return new Tracer(log);
        }

        public class Tracer : IDisposable
        {
            private readonly ILog _logger;

            public Tracer(ILog log)
            {
                // The lock is on the ILog instance, so only tracers sharing a logger are
                // serialised with each other, even though the indentation fields are global.
                lock (log)
                {
                    _logger = log;
                    _logger.Trace("+");
                    IncreaseIndendation();
                }
            }

            public void Dispose()
            {
                lock (_logger)
                {
                    DecreaseIndendation();
                    _logger.Trace("-");
                }
            }
        }

        /// <summary>
        /// Returns the log4net logger wrapped in Logger rather than the raw instance.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            var log = global::log4net.LogManager.GetLogger(type);
            return new Logger(log);
        }
    }
}
