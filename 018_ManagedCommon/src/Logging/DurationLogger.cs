/*
 * Measures how long a using block takes: the stopwatch runs from construction, or a stopwatch the
 * caller supplies is reused, and Dispose logs the elapsed time once at the chosen level.
 */
using NLog;
using System;
using System.Diagnostics;


namespace Managed.Common.Logging
{
    public class DurationLogger : IDisposable
    {
        #region Constructors

        public DurationLogger(ILogger logger, LogLevel logLevel, Func<TimeSpan,string> text = null, Stopwatch stopwatch = null)
        {
            _logger = logger;
            _logLevel = logLevel;
            _text = text ?? Text;
            _stopwatch = stopwatch ?? Stopwatch.StartNew();
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// The attribute makes the stack renderer skip this frame and report the caller instead;
        /// the flag keeps a second Dispose call from logging again.
        /// </summary>
        [IgnoreStackFrame]
        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;

            _logger.Log(_logLevel, () => _text(_stopwatch.Elapsed));
        }

        #endregion

        #region Static methods

        private static string Text(TimeSpan span)
        {
            return $"Elapsed {span}";
        }

        #endregion

        #region Private fields

        private readonly Stopwatch _stopwatch;
        private readonly ILogger _logger;
        private readonly Func<TimeSpan,string> _text;
        private readonly LogLevel _logLevel;

        private bool _disposed;

        #endregion
    }
}
