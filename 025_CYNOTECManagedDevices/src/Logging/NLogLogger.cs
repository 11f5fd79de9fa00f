/*
 * ILogger that forwards to an NLog Logger, named when CreateLogger builds it. Levels are converted
 * by casting the Logging level to int and taking NLog's level with that ordinal. Both Log methods
 * swallow any exception. BeginScope puts strings and other objects on NLog's nested diagnostics
 * context and key/value pairs on its mapped diagnostics context. When there is nothing to push or
 * the push fails, it returns the shared NullScope.
 */
using System;
using NLog;
using System.Collections.Generic;
using System.Linq;
using Ralsavel.Diagnostics;

namespace Logging
{
    internal class NLogLogger : ILogger
    {
        [TracingIgnoreStackFrame]
        public void Log(LogLevel level, Exception exception, string message, params object[] args)
        {
            try
            {
                // Levels come out right only if each Logging.LogLevel value equals NLog's ordinal
                // for the same level. Because of the empty catch, neither a mapping error nor an
                // NLog error reaches the caller.
                _logger.Log(global::NLog.LogLevel.FromOrdinal((int)level), exception, message, args);
            }
            catch
            {

            }
        }

        [TracingIgnoreStackFrame]
        public void Log(LogLevel level, Exception exception, Func<string> messageGenerator)
        {
            try
            {
                // The lambda adapts the Func<string> to NLog's own delegate parameter, since C#
                // has no conversion between delegate types.
                _logger.Log(global::NLog.LogLevel.FromOrdinal((int)level), exception, () => messageGenerator());
            }
            catch
            {
            }
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return _logger.IsEnabled(global::NLog.LogLevel.FromOrdinal((int)logLevel));
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            if (state == null)
            {
                return NullScope.Instance;
            }

            try
            {
                string message = state as string;
                if (message != null)
                {
                    return Push(message);
                }

                // A lone pair becomes a one-item list. The cast goes through object because a
                // generic TState cannot be cast straight to a struct type.
                if (state is KeyValuePair<string, object>)
                {
                    return SetScoped(new List<KeyValuePair<string, object>> { (KeyValuePair<string, object>)(object)state });
                }

                IEnumerable<KeyValuePair<string, object>> kvps = state as IEnumerable<KeyValuePair<string, object>>;
                if (kvps != null)
                {
                    // ToList enumerates a lazy sequence once and gives SetScoped the read-only
                    // list it needs.
                    List<KeyValuePair<string, object>> selectedKvps = kvps.ToList();
                    return selectedKvps.Any() ? SetScoped(selectedKvps) : NullScope.Instance;
                }

                // Any other state, such as an int 5, is pushed as its text "5".
                return Push(state.ToString());
            }
            catch
            {
                // A failure still returns a disposable, so the caller's using block keeps working.
                return NullScope.Instance;
            }
        }

        private IDisposable Push(string scope)
        {
            return global::NLog.NestedDiagnosticsLogicalContext.Push(scope);
        }

        private IDisposable SetScoped(IReadOnlyList<KeyValuePair<string, object>> scope)
        {
            return global::NLog.MappedDiagnosticsLogicalContext.SetScoped(scope);
        }

        private NLogLogger(string name)
        {
            _logger = global::NLog.LogManager.GetLogger(name);
        }


        internal static ILogger CreateLogger(string name)
        {
            return new NLogLogger(name);
        }

        private readonly Logger _logger;
    }
}
