/*
 * Logger helpers of two kinds. The BeginScope overloads turn key/value input into NLog
 * ScopeContext pushes, and disposing the returned IDisposable pops the scope. The duration helpers
 * create a DurationLogger and return null when the logger is null or the level is off; a using
 * statement accepts null, so callers can wrap code without checks. Every method carries
 * IgnoreStackFrame, so the stack renderer reports the caller's frame.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Managed.Common.Logging
{
    public static class LoggerExtensions
    {
        #region Static methods

        [IgnoreStackFrame]
        public static IDisposable BeginScope(this ILogger logger, IEnumerable<KeyValuePair<string,object>> properties)
        {
            // A sequence that already implements IReadOnlyCollection is passed on as is; other
            // sequences, such as the Select projections from the tuple overloads, are first copied
            // into an array.
            return ScopeContext.PushProperties(properties as IReadOnlyCollection<KeyValuePair<string,object>> ?? properties.ToArray());
        }

        [IgnoreStackFrame]
        public static IDisposable BeginScope<TScope>(this ILogger logger, TScope scope)
        {
            // A scope object that is itself a set of key/value pairs becomes properties; any other
            // object is pushed as nested state.
            if (scope is IEnumerable<KeyValuePair<string, object>> keyValues)
                return logger.BeginScope(keyValues);

            return ScopeContext.PushNestedState(scope);
        }

        [IgnoreStackFrame]
        public static IDisposable BeginScope(this ILogger logger, IEnumerable<(string Key, object Value)> values)
        {
            return logger.BeginScope(values.Select(x => new KeyValuePair<string,object>(x.Key, x.Value)));
        }

        [IgnoreStackFrame]
        public static IDisposable BeginScope(this ILogger logger, params (string Key, object Value)[] values)
        {
            return logger.BeginScope(values.Select(x => new KeyValuePair<string, object>(x.Key, x.Value)));
        }

        [IgnoreStackFrame]
        public static IDisposable DebugDuration(this ILogger logger, string text = null)
        {
            if (logger == null)
                return null;

            return logger.LogDuration(LogLevel.Debug, text);
        }

        [IgnoreStackFrame]
        public static IDisposable DebugDuration(this ILogger logger, Func<TimeSpan,string> text)
        {
            if (logger == null)
                return null;

            return logger.LogDuration(LogLevel.Debug, text);
        }

        [IgnoreStackFrame]
        public static IDisposable LogDuration(this ILogger logger, LogLevel logLevel, string text = null)
        {
            if (logger == null)
                return null;

            // Text "Load" gives "Load elapsed 00:00:01.5000000", and null gives "Elapsed
            // 00:00:01.5000000", which matches DurationLogger's default text.
            return logger.LogDuration(logLevel, span => $"{(text == null ? $"Elapsed {span}" : $"{text} elapsed {span}")}");
        }

        [IgnoreStackFrame]
        public static IDisposable LogDuration(this ILogger logger, LogLevel logLevel, Func<TimeSpan,string> text)
        {
            // The level is checked first, so no stopwatch is started when its result would be
            // thrown away.
            if (logger.IsEnabled(logLevel))
                return new DurationLogger(logger, logLevel, text);

            return null;
        }

        [IgnoreStackFrame]
        public static IDisposable TraceDuration(this ILogger logger, string text = null)
        {
            if (logger == null)
                return null;

            return logger.LogDuration(LogLevel.Trace, text);
        }

        [IgnoreStackFrame]
        public static IDisposable TraceDuration(this ILogger logger, Func<TimeSpan,string> text)
        {
            if (logger == null)
                return null;

            return logger.LogDuration(LogLevel.Trace, text);
        }

        #endregion
    }
}
