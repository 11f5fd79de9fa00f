/*
 * Wraps a SQLite connection so that a running statement can be cancelled from another caller. The
 * nested Progress object subscribes to the connection's Progress callback, which SQLite raises
 * every ProgressOps virtual-machine steps. After Abort sets IsAborted, the next callback returns
 * Interrupt. Otherwise each callback retunes ProgressOps so that callbacks come about one to five
 * seconds apart. Disposing the wrapper disposes the connection.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Sqlite
{
    internal class SQLiteExtendedConnection : IExtendedConnection
    {
        private readonly SQLiteConnection _connection;
        private readonly Progress _progress;

        public SQLiteExtendedConnection(SQLiteConnection connection)
        {
            _connection = connection;
            _progress = new Progress(connection);
        }

        public DbConnection Connection => _connection;

        public void Abort()
        {
            _progress.IsAborted = true;
        }

        public bool IsAbortable => true;

        public void Dispose()
        {
            _connection.Dispose();
        }

        private class Progress : LoggableObject
        {
            private const int MinimalRequiredOnRequiredInterval = 1000;
            private const int MaximalRequiredOnRequiredInterval = 5000;
            private const double OpsIncrementMultiplier = 2;
            private const double OpsDecrementMultiplier = 0.5;
            private const int MinimalOps = 100;
            private const int MaximalOps = 100000;
            private const int DefaultOps = 1000;

            private readonly SQLiteConnection _connection;
            private readonly Stopwatch _sw = new Stopwatch();

            public Progress(SQLiteConnection connection)
            {
                _connection = connection;
                _connection.ProgressOps = DefaultOps;
                _connection.Progress += OnProgress;
                _sw.Start();
            }

            public bool IsAborted { get; set; }

            private void OnProgress(object sender, ProgressEventArgs e)
            {
                if (IsAborted)
                {
                    // Interrupt makes SQLite stop the running statement. IsAborted is never reset,
                    // so every later statement on this connection is interrupted at its first
                    // callback.
                    e.ReturnCode = SQLiteProgressReturnCode.Interrupt;
                    return;
                }

                AdjustProgressOps();
            }

            private void AdjustProgressOps()
            {
                // Measures the gap since the previous callback, or since construction for the
                // first one, then restarts the clock for the next gap.
                var elapsed = _sw.ElapsedMilliseconds;
                _sw.Restart();

                // Gaps under 1000 ms double the step count and gaps over 5000 ms halve it. A zero
                // multiplier marks the in-range case and leaves the count unchanged.
                var elapsedMultiplier =
                    elapsed < MinimalRequiredOnRequiredInterval ? OpsIncrementMultiplier :
                    elapsed > MaximalRequiredOnRequiredInterval ? OpsDecrementMultiplier : 0;

                if (elapsedMultiplier == 0)
                {
                    return;
                }

                // Worked example: at 1000 ops a 300 ms gap gives 2000 and a 6000 ms gap gives 500.
                // At 100 ops a long gap gives 50, which is clamped back to 100, matches the
                // current value, and returns.
                var ops = Math.Min(Math.Max(MinimalOps, (int)(_connection.ProgressOps * elapsedMultiplier)), MaximalOps);
                if (ops == _connection.ProgressOps)
                {
                    return;
                }

                // The new count is set while the handler is detached, and attaching it again
                // registers the callback with that count.
                _connection.Progress -= OnProgress;
                _connection.ProgressOps = ops;
                _connection.Progress += OnProgress;

                Logger.Debug($"multi {elapsedMultiplier}, ops {_connection.ProgressOps}");
            }
        }
    }
}
