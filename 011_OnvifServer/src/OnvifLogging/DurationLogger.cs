using System;
using System.Diagnostics;
using NLog;

namespace OnvifLogging
{
    /// <summary>
    /// Meters execution time of code block and writes it with specified LogLevel to the specified Logger
    /// </summary>
    public class DurationLogger : IDisposable
    {
        /// <summary>
        /// Dispose writes through this logger even after the creating scope has ended, so it must
        /// not be null; the factory methods in LoggerExtensions check that before constructing.
        /// </summary>
        private readonly ILogger _logger;
        private readonly LogLevel _logLevel;
        private readonly Stopwatch _stopwatch;
        private readonly Func<TimeSpan, string> _text;
        private bool _disposed;

        public DurationLogger(ILogger logger, LogLevel logLevel, Func<TimeSpan, string> text = null, Stopwatch stopwatch = null)
        {
            _logger = logger;
            _logLevel = logLevel;
            _text = text ?? Text;
            // A caller-supplied stopwatch is used as is, so time already on it counts toward the
            // logged duration; otherwise timing starts here at construction.
            _stopwatch = stopwatch ?? Stopwatch.StartNew();
        }

        #region IDisposable - записывает текст LogLevel в Logger

        [Managed.Common.Logging.IgnoreStackFrame]
        public void Dispose()
        {
            // The flag is set before logging, so a second Dispose writes nothing, even when the
            // first call's log write fails.
            if (_disposed)
            {
                return; // Dispose follows Finalize semantics --> should be callable multiple times without any exception
            }
            _disposed = true;

            // should not throw exception as it could hide the exception if DurationLogger used inside 'using' block
            _logger.Log(_logLevel, () =>
            {
                return _text(_stopwatch.Elapsed);
            });
        }

        #endregion IDisposable

        private static string Text(TimeSpan span) => $"Elapsed {span}";
    }
}
