/*
 * Logging contract: log a format string with arguments or a deferred message generator, check
 * whether a level is enabled, and open a scope that ends when the returned object is disposed.
 */
using System;

namespace Logging
{
    public interface ILogger
    {
        IDisposable BeginScope<TState>(TState state);

        bool IsEnabled(LogLevel logLevel);

        void Log(LogLevel level, Exception exception, string message, params object[] args);

        void Log(LogLevel level, Exception exception, Func<string> messageGenerator);
    }
}
