using System;
using System.Collections.Generic;
using System.Linq;
using Managed.Common.Logging;
using NLog;

namespace OnvifLogging
{
    public static class LoggerExtensions
    {
        [IgnoreStackFrame]
        public static IDisposable BeginScope(this ILogger logger, IEnumerable<KeyValuePair<string, object>> properties)
        {
            // A collection that is already read-only is passed through without copying; any other
            // sequence is materialised once so a lazy Select is not re-enumerated by NLog.
            return NLog.ScopeContext.PushProperties(properties as IReadOnlyCollection<KeyValuePair<string, object>> ?? properties.ToArray());
        }
        [IgnoreStackFrame]
        public static IDisposable BeginScope<TScope>(this ILogger logger, TScope scope)
        {
            // Scopes that are key/value sequences become scope properties, which is where
            // ResourceTarget reads ResourceId; anything else becomes nested state, shown by
            // ${scopenested} in the layout.
            var kv = scope as IEnumerable<KeyValuePair<string, object>>;
            if (kv != null)
                return logger.BeginScope(kv);
            else
                return NLog.ScopeContext.PushNestedState(scope);
        }
        [IgnoreStackFrame]
        public static IDisposable BeginScope(this ILogger logger, IEnumerable<(string key, object value)> values)
        {
            return logger.BeginScope(values.Select(x => new KeyValuePair<string, object>(x.key, x.value)));
        }
        [IgnoreStackFrame]
        public static IDisposable BeginScope(this ILogger logger, params (string key, object value)[] values)
        {
            return logger.BeginScope(values.Select(x => new KeyValuePair<string, object>(x.key, x.value)));
        }

        /// <summary>
        /// Simply measures duration time of Debug log entry, doesn't write Debug events itself
        /// </summary>
        [IgnoreStackFrame]
        public static IDisposable DebugDuration(this ILogger logger, string text = null)
        {
            // A null logger yields a null IDisposable, which a using statement accepts, so callers
            // can time blocks without checking for a logger.
            return logger == null ? null : logger.LogDuration(LogLevel.Debug, text);
        }

        /// <summary>
        /// Simply measures duration time of Debug log entry, doesn't write Debug events itself
        /// </summary>
        [IgnoreStackFrame]
        public static IDisposable DebugDuration(this ILogger logger, Func<TimeSpan, string> text)
        {
            return logger == null ? null : logger.LogDuration(LogLevel.Debug, text);
        }

        /// <summary>
        /// Simply measures duration time of defined Log Level entry, doesn't write the log events itself
        /// </summary>
        [IgnoreStackFrame]
        public static IDisposable LogDuration(this ILogger logger, LogLevel logLevel, string text = null)
        {
            // Example: text "Query" gives "Query elapsed 00:00:01.5000000"; null text gives
            // "Elapsed 00:00:01.5000000".
            return logger == null ? null : logger.LogDuration(logLevel, span => text == null ? $"Elapsed {span}" : $"{text} elapsed {span}");
        }

        /// <summary>
        /// Simply measures duration time of defined Log Level entry, doesn't write the log events itself
        /// </summary>
        [IgnoreStackFrame]
        public static IDisposable LogDuration(this ILogger logger, LogLevel logLevel, Func<TimeSpan, string> text)
        {
            // This overload has no null check on the logger. When the level is off, no stopwatch
            // is started and null is returned, so nothing is written at dispose.
            return logger.IsEnabled(logLevel) ? new DurationLogger(logger, logLevel, text) : null;
        }

        /// <summary>
        /// Simply measures duration time of trace log entry, doesn't write trace events itself
        /// </summary>
        [IgnoreStackFrame]
        public static IDisposable TraceDuration(this ILogger logger, string text = null)
        {
            return logger == null ? null : logger.LogDuration(LogLevel.Trace, text);
        }

        /// <summary>
        /// Simply measures duration time of trace log entry, doesn't write trace events itself
        /// </summary>
        [IgnoreStackFrame]
        public static IDisposable TraceDuration(this ILogger logger, Func<TimeSpan, string> text)
        {
            return logger == null ? null : logger.LogDuration(LogLevel.Trace, text);
        }
    }
}
