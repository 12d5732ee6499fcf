/*
 * Adapts a log4net logger to ILog so that each record names the application code that made the
 * call rather than this wrapper. Each logging call first checks its level. It then walks the stack
 * past its own frames to the first other frame and keeps that frame's class, method, file and line
 * in instance fields. These values, with LogManager.Indentation, are copied into log4net thread
 * context properties before the message is forwarded. After writing, info, warning, error and
 * fatal calls increment LogManager's matching counter; debug and trace calls increment none.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Core;
using log4net.Repository;

namespace com.mivenia.framework.common.logging
{
    public class Logger : ILog, IDisposable
    {
        /// <summary>
        /// Written to every location property when the caller cannot be determined.
        /// </summary>
        private const String Na = "?";

        /// <summary>
        /// Compared against 'ReflectedType.FullName.MethodName' of each stack frame, so these must
        /// match the namespace, class and method names exactly. Renaming or moving these types
        /// stops the walk from skipping their frames.
        /// </summary>
        private const String LocalMethodDebug = "com.mivenia.framework.common.logging.Logger.Debug";
        private const String LocalMethodInfo = "com.mivenia.framework.common.logging.Logger.Info";
        private const String LocalMethodWarn = "com.mivenia.framework.common.logging.Logger.Warn";
        private const String LocalMethodError = "com.mivenia.framework.common.logging.Logger.Error";
        private const String LocalMethodFatal = "com.mivenia.framework.common.logging.Logger.Fatal";
        private const String LocalMethodGetcallerlocation = "com.mivenia.framework.common.logging.Logger.GetCallerLocation";
        private const String LocalMethodTrace = "com.mivenia.framework.common.logging.Logger.Trace";
        /// <summary>
        /// Reflection names nested types with '+' and constructors with '.ctor', which is how
        /// Tracer's constructor appears in a stack frame.
        /// </summary>
        private const String LocalMethodCtor = "com.mivenia.framework.common.logging.LogManager+Tracer..ctor";
        private const String LocalMethodDispose = "com.mivenia.framework.common.logging.LogManager+Tracer.Dispose";
        private const String LocalMethodGettracer = "com.mivenia.framework.common.logging.LogManager.GetTracer";

        /// <summary>
        /// Receives every forwarded call; every level check except trace is passed on to it.
        /// </summary>
        private readonly log4net.ILog _log;
        /// <summary>
        /// These four hold the location found by the most recent GetCallerLocation call on this
        /// instance and keep it between calls.
        /// </summary>
        private String _className = Na;
        private String _fileName = Na;
        private String _lineNumber = Na;
        private String _methodName = Na;

        /// <summary>
        /// Used by the level methods. The result is ignored, so those methods log even when the
        /// location is unknown.
        /// </summary>
        private void GetCallerLocation(String caller)
        {
            GetCallerLocation(caller, null, null, null);
        }

        /// <summary>
        /// Walks up the stack until a frame's method matches none of the given names, then stores
        /// that frame's location. Example for Debug called from a method M: frame 1 is the
        /// one-argument GetCallerLocation and frame 2 is Logger.Debug, and both are skipped; frame
        /// 3 is M and ends the loop. Returns false when the stack runs out or any exception occurs.
        /// </summary>
        private Boolean GetCallerLocation(String caller, String caller2, String caller3, String caller4)
        {
            try
            {
                // skip frames with the caller location
                Int32 skipFrames = 0;
                StackFrame stackFrame;
                MethodBase callerMethodBase;
                Boolean allowMore;
                // With only one caller name, just that method, its *Format variant and
                // GetCallerLocation itself are skipped; the tracer path also skips the tracer
                // constructor, Dispose and GetTracer.
                Boolean loggerCreateBypass = caller2 == null && caller3 == null && caller4 == null;
                do
                {
                    // The counter is increased before use, so the first frame examined is index 1,
                    // this method's caller; the true argument asks for file and line information.
                    stackFrame = new StackFrame(skipFrames = skipFrames + 1, true);
                    callerMethodBase = stackFrame.GetMethod();

                    // GetMethod returns null past the top of the stack, so a stack made only of
                    // skipped frames ends here.
                    if (callerMethodBase == null)
                    {
                        return false;
                    }
                    String source = String.Format("{0}.{1}", callerMethodBase.ReflectedType.FullName, callerMethodBase.Name);
                    allowMore = loggerCreateBypass ? (source == caller || source == caller + "Format" || source == LocalMethodGetcallerlocation) : (source == caller || source == caller2 || source == caller3 || source == caller4 || source == LocalMethodGetcallerlocation);
                }
                while (allowMore);

                _methodName = callerMethodBase.Name;

                // File and line need debugging symbols; without them the file name is null and the
                // line number is 0.
                _fileName = Path.GetFileName(stackFrame.GetFileName());
                _lineNumber = stackFrame.GetFileLineNumber().ToString(NumberFormatInfo.InvariantInfo);

                if (callerMethodBase.DeclaringType != null)
                {
                    _className = callerMethodBase.DeclaringType.FullName;
                }

                return true;
            }
            catch (Exception)
            {
                // A failure during the walk sets all four values to '?', so data from an earlier
                // call is not printed.
                _className = Na;
                _fileName = Na;
                _lineNumber = Na;
                _methodName = Na;
                return false;
            }
            finally
            {
                // Runs on every exit, on success or failure, so the thread context always gets the
                // fields as they stand after the walk.
                LoggingEventCreated();
            }
        }

        /// <summary>
        /// Wraps the given log4net logger; all output goes through it.
        /// </summary>
        public Logger(log4net.ILog logger)
        {
            _log = logger;
        }

        private void LoggingEventCreated()
        {
            // Stock log4net cannot change an event's location, so the location found by the last
            // GetCallerLocation call and the indentation go to the thread's context properties,
            // which the layouts print with %property{...}.
            ThreadContext.Properties["class"] = _className;
            ThreadContext.Properties["method"] = _methodName;
            ThreadContext.Properties["file"] = _fileName;
            ThreadContext.Properties["line"] = _lineNumber;
            // Captured for each event, so each record carries the indentation that was current
            // when it was written.
            ThreadContext.Properties["indentation"] = LogManager.Indentation;
        }

        #region ILog Members

        public Boolean IsDebugEnabled
        {
            get { return _log.IsDebugEnabled; }
        }

        public Boolean IsErrorEnabled
        {
            get { return _log.IsErrorEnabled; }
        }

        public Boolean IsFatalEnabled
        {
            get { return _log.IsFatalEnabled; }
        }

        public Boolean IsInfoEnabled
        {
            get { return _log.IsInfoEnabled; }
        }

        public Boolean IsWarnEnabled
        {
            get { return _log.IsWarnEnabled; }
        }

        public Boolean IsTraceEnabled
        {
            // Trace is switched on or off globally through LogManager rather than for each logger.
            get { return LogManager.IsTraceEnabled; }
        }

        public void Trace(Object traceSign)
        {
            // Trace output needs both switches and is written at debug level.
            if (IsTraceEnabled && IsDebugEnabled)
            {
                // Because the tracer frames are also skipped, the record names the code that used
                // the tracer. Unlike the other levels, nothing is written when the location cannot
                // be found.
                if (GetCallerLocation(LocalMethodTrace, LocalMethodCtor, LocalMethodDispose, LocalMethodGettracer))
                {
                    _log.Debug(traceSign);
                }
            }
        }

        /// <summary>
        /// Debug overloads write without updating any LogManager counter.
        /// </summary>
        public void Debug(Object message)
        {
            if (IsDebugEnabled)
            {
                // The location must be in the thread context before the log4net call creates the
                // event that reads it.
                GetCallerLocation(LocalMethodDebug);
                _log.Debug(message);
            }
        }

        public void Debug(Object message, Exception exception)
        {
            if (IsDebugEnabled)
            {
                GetCallerLocation(LocalMethodDebug);
                _log.Debug(message, exception);
            }
        }

        public void DebugFormat(String format, Object arg0)
        {
            if (IsDebugEnabled)
            {
                GetCallerLocation(LocalMethodDebug);
                _log.DebugFormat(format, arg0);
            }
        }

        public void DebugFormat(String format, Object arg0, Object arg1)
        {
            if (IsDebugEnabled)
            {
                GetCallerLocation(LocalMethodDebug);
                _log.DebugFormat(format, arg0, arg1);
            }
        }

        public void DebugFormat(String format, Object arg0, Object arg1, Object arg2)
        {
            if (IsDebugEnabled)
            {
                GetCallerLocation(LocalMethodDebug);
                _log.DebugFormat(format, arg0, arg1, arg2);
            }
        }

        /// <summary>
        /// Error and Fatal both count toward LogManager's error counter.
        /// </summary>
        public void Error(Object message)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                _log.Error(message);
                // Counted only after the write and only when the level is enabled, so suppressed
                // messages are not counted.
                LogManager.AddError();
            }
        }

        public void Error(Object message, Exception exception)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                _log.Error(message, exception);
                LogManager.AddError();
            }
        }

        public void ErrorFormat(String format, Object arg0)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                _log.ErrorFormat(format, arg0);
                LogManager.AddError();
            }
        }

        public void ErrorFormat(String format, Object arg0, Object arg1)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                _log.ErrorFormat(format, arg0, arg1);
                LogManager.AddError();
            }
        }

        public void ErrorFormat(String format, Object arg0, Object arg1, Object arg2)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                _log.ErrorFormat(format, arg0, arg1, arg2);
                LogManager.AddError();
            }
        }

        public void Fatal(Object message)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                _log.Fatal(message);
                LogManager.AddError();
            }
        }

        public void Fatal(Object message, Exception exception)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                _log.Fatal(message, exception);
                LogManager.AddError();
            }
        }

        public void FatalFormat(String format, Object arg0)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                _log.FatalFormat(format, arg0);
                LogManager.AddError();
            }
        }

        public void FatalFormat(String format, Object arg0, Object arg1)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                _log.FatalFormat(format, arg0, arg1);
                LogManager.AddError();
            }
        }

        public void FatalFormat(String format, Object arg0, Object arg1, Object arg2)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                _log.FatalFormat(format, arg0, arg1, arg2);
                LogManager.AddError();
            }
        }

        public void Info(Object message)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                _log.Info(message);
                // Each enabled Info call increments LogManager's info counter.
                LogManager.AddInfo();
            }
        }

        public void Info(Object message, Exception exception)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                _log.Info(message, exception);
                LogManager.AddInfo();
            }
        }

        public void InfoFormat(String format, Object arg0)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                _log.InfoFormat(format, arg0);
                LogManager.AddInfo();
            }
        }

        public void InfoFormat(String format, Object arg0, Object arg1)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                _log.InfoFormat(format, arg0, arg1);
                LogManager.AddInfo();
            }
        }

        public void InfoFormat(String format, Object arg0, Object arg1, Object arg2)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                _log.InfoFormat(format, arg0, arg1, arg2);
                LogManager.AddInfo();
            }
        }

        public void Warn(Object message)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                _log.Warn(message);
                // Each enabled Warn call increments LogManager's warning counter.
                LogManager.AddWarning();
            }
        }

        public void Warn(Object message, Exception exception)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                _log.Warn(message, exception);
                LogManager.AddWarning();
            }
        }

        public void WarnFormat(String format, Object arg0)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                _log.WarnFormat(format, arg0);
                LogManager.AddWarning();
            }
        }

        public void WarnFormat(String format, Object arg0, Object arg1)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                _log.WarnFormat(format, arg0, arg1);
                LogManager.AddWarning();
            }
        }

        public void WarnFormat(String format, Object arg0, Object arg1, Object arg2)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                _log.WarnFormat(format, arg0, arg1, arg2);
                LogManager.AddWarning();
            }
        }

        /// <summary>
        /// Does nothing: no resources are held here, and the wrapped log4net logger is not
        /// disposed.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
