/*
 * Convenience overloads over ILogger's two Log methods and BeginScope. Critical, Debug, Error,
 * Information and Warning each have five overloads: a message with format args, an exception plus
 * a message, a Func<string> generator, an exception plus a generator, and an exception alone.
 * Trace has these five plus one that logs the caller's member name. Each overload only fills in
 * the level and a null for any missing exception, message or args. Every method carries
 * TracingIgnoreStackFrame, which StackLayoutRenderer uses, together with its LoggerExtensions type
 * check, to skip these frames when it finds the source location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsavel.Diagnostics;

namespace Logging
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// Passes the fields on as a sequence of pairs. NLogLogger copies such a sequence, opens a
        /// mapped scope when it has items, and returns a no-op scope when it is empty.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static IDisposable BeginScope(this ILogger logger, IEnumerable<KeyValuePair<string, object>> fields)
        {
            return logger.BeginScope(fields.AsEnumerable());
        }

        /// <summary>
        /// Formats before the scope opens, even when nothing gets logged: BeginScope("Camera {0}",
        /// 7) opens the scope "Camera 7". string.Format throws FormatException when a placeholder
        /// index has no matching argument.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static IDisposable BeginScope(this ILogger logger, string name, params object[] args)
        {
            return logger.BeginScope(string.Format(name, args));
        }

        /// <summary>
        /// The caller chooses the level; the exception is always null here.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void Log(this ILogger logger, LogLevel level, string message, params object[] args)
        {
            logger.Log(level, null, message, args);
        }

        /// <summary>
        /// In the Critical group, the overloads without an exception pass null for it. The
        /// generator overloads leave building the text to the logger, which may never call the
        /// generator.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void LogCritical(this ILogger logger, string message, params object[] args)
        {
            logger.Log(LogLevel.Critical, null, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogCritical(this ILogger logger, Exception exception, string message, params object[] args)
        {
            logger.Log(LogLevel.Critical, exception, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogCritical(this ILogger logger, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Critical, null, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogCritical(this ILogger logger, Exception exception, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Critical, exception, messageGenerator);
        }

        /// <summary>
        /// Only the exception is logged; the message and the args are both null.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void LogCritical(this ILogger logger, Exception exception)
        {
            logger.Log(LogLevel.Critical, exception, null, null);
        }

        /// <summary>
        /// The Debug overloads follow the same five shapes as Critical, with only the level
        /// changed.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void LogDebug(this ILogger logger, string message, params object[] args)
        {
            logger.Log(LogLevel.Debug, null, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogDebug(this ILogger logger, Exception exception, string message, params object[] args)
        {
            logger.Log(LogLevel.Debug, exception, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogDebug(this ILogger logger, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Debug, null, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogDebug(this ILogger logger, Exception exception, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Debug, exception, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogDebug(this ILogger logger, Exception exception)
        {
            logger.Log(LogLevel.Debug, exception, null, null);
        }

        /// <summary>
        /// Error group: LogError(ex, "Failed {0}", id) reaches Log(Error, ex, "Failed {0}", [id]).
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void LogError(this ILogger logger, string message, params object[] args)
        {
            logger.Log(LogLevel.Error, null, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogError(this ILogger logger, Exception exception, string message, params object[] args)
        {
            logger.Log(LogLevel.Error, exception, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogError(this ILogger logger, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Error, null, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogError(this ILogger logger, Exception exception, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Error, exception, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogError(this ILogger logger, Exception exception)
        {
            logger.Log(LogLevel.Error, exception, null, null);
        }

        /// <summary>
        /// The Information overloads repeat the pattern at LogLevel.Information.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void LogInformation(this ILogger logger, string message, params object[] args)
        {
            logger.Log(LogLevel.Information, null, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogInformation(this ILogger logger, Exception exception, string message, params object[] args)
        {
            logger.Log(LogLevel.Information, exception, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogInformation(this ILogger logger, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Information, null, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogInformation(this ILogger logger, Exception exception, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Information, exception, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogInformation(this ILogger logger, Exception exception)
        {
            logger.Log(LogLevel.Information, exception, null, null);
        }

        /// <summary>
        /// Trace group; besides the usual five shapes, this level also has the caller-name overload
        /// below.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void LogTrace(this ILogger logger, string message, params object[] args)
        {
            logger.Log(LogLevel.Trace, null, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogTrace(this ILogger logger, Exception exception, string message, params object[] args)
        {
            logger.Log(LogLevel.Trace, exception, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogTrace(this ILogger logger, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Trace, null, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogTrace(this ILogger logger, Exception exception, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Trace, exception, messageGenerator);
        }

        /// <summary>Traces entry into the calling method.</summary>
        [TracingIgnoreStackFrame]
        public static void LogTrace(this ILogger logger, [System.Runtime.CompilerServices.CallerMemberName] string caller = null)
        {
            // The member name is logged as the message with null args. A call with one string,
            // such as LogTrace("x"), also binds here rather than to the params overload. C#
            // prefers a candidate that applies without params expansion, so "x" is logged as given
            // rather than formatted.
            logger.Log(LogLevel.Trace, null, caller, null);
        }

        /// <summary>
        /// Exception-only Trace entry; its null message and args match the exception-only overloads
        /// of the other levels.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void LogTrace(this ILogger logger, Exception exception)
        {
            logger.Log(LogLevel.Trace, exception, null, null);
        }

        /// <summary>
        /// The Warning overloads use the same five shapes as Critical.
        /// </summary>
        [TracingIgnoreStackFrame]
        public static void LogWarning(this ILogger logger, string message, params object[] args)
        {
            logger.Log(LogLevel.Warning, null, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogWarning(this ILogger logger, Exception exception, string message, params object[] args)
        {
            logger.Log(LogLevel.Warning, exception, message, args);
        }

        [TracingIgnoreStackFrame]
        public static void LogWarning(this ILogger logger, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Warning, null, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogWarning(this ILogger logger, Exception exception, Func<string> messageGenerator)
        {
            logger.Log(LogLevel.Warning, exception, messageGenerator);
        }

        [TracingIgnoreStackFrame]
        public static void LogWarning(this ILogger logger, Exception exception)
        {
            logger.Log(LogLevel.Warning, exception, null, null);
        }
    }
}
