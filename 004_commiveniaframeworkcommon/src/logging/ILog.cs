/*
 * Logging contract with level-enabled flags. Each of five levels has a plain message call, a call
 * with an exception, and format overloads taking one to three arguments, and there is a separate
 * Trace call.
 */
using System;

namespace com.mivenia.framework.common.logging
{
	public interface ILog
	{
		Boolean IsDebugEnabled { get; }
		Boolean IsErrorEnabled { get; }
		Boolean IsFatalEnabled { get; }
		Boolean IsInfoEnabled { get; }
		Boolean IsWarnEnabled { get; }
		/// <summary>
		/// In Logger this flag comes from LogManager's global switch, not from the wrapped log4net
		/// logger.
		/// </summary>
		Boolean IsTraceEnabled { get; }

		void Debug(Object message);
		void Debug(Object message, Exception exception);
		void DebugFormat(String format, Object arg0);
		void DebugFormat(String format, Object arg0, Object arg1);
		void DebugFormat(String format, Object arg0, Object arg1, Object arg2);
		void Error(Object message);
		void Error(Object message, Exception exception);
		void ErrorFormat(String format, Object arg0);
		void ErrorFormat(String format, Object arg0, Object arg1);
		void ErrorFormat(String format, Object arg0, Object arg1, Object arg2);
		void Fatal(Object message);
		void Fatal(Object message, Exception exception);
		void FatalFormat(String format, Object arg0);
		void FatalFormat(String format, Object arg0, Object arg1);
		void FatalFormat(String format, Object arg0, Object arg1, Object arg2);
		void Info(Object message);
		void Info(Object message, Exception exception);
		void InfoFormat(String format, Object arg0);
		void InfoFormat(String format, Object arg0, Object arg1);
		void InfoFormat(String format, Object arg0, Object arg1, Object arg2);
		void Warn(Object message);
		void Warn(Object message, Exception exception);
		void WarnFormat(String format, Object arg0);
		void WarnFormat(String format, Object arg0, Object arg1);
		void WarnFormat(String format, Object arg0, Object arg1, Object arg2);

		/// <summary>
		/// Takes a trace marker rather than a message; Logger writes it at debug level and only
		/// when both trace and debug are enabled.
		/// </summary>
		void Trace(Object message);
	}
}
