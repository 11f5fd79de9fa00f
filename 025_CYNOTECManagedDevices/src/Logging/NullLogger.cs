/*
 * ILogger that discards everything: IsEnabled is always false, both Log methods do nothing, and
 * BeginScope returns the shared NullScope.
 */
using System;

namespace Logging
{
    public class NullLogger : ILogger
    {
        public IDisposable BeginScope<TState>(TState state)
        {
            return NullScope.Instance;
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return false;
        }

        public void Log(LogLevel level, Exception exception, string message, params object[] args)
        {

        }

        public void Log(LogLevel level, Exception exception, Func<string> messageGenerator)
        {
        }
    }
}
