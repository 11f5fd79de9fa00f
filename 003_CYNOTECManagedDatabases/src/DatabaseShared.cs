/*
 * Base for a managed database: it holds the active configuration, the current session and a
 * background thread for periodic work, and runs a connection worker thread. SetConfiguration swaps
 * in a new ConfigSource, cancels the old one's token and signals ConnectionEvent. Pause and
 * Continue keep a counter that hides the configuration from GetConfigSource while above zero.
 * BeginPeriodicTask signals an event that makes the periodic thread run OnPeriodicTask.
 * TerminateImpl runs once: it marks the object disposed, cancels both tokens, which stops the
 * periodic thread, and disposes the wait handles. Session bundles the configuration, factory,
 * connection and services with a cookie-keyed registry of extended connections that are aborted on
 * disposal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using CYNOTECManagedDatabases.Data;
using CYNOTECManagedDatabases.Serialization;

namespace CYNOTECManagedDatabases
{
    public abstract partial class DatabaseShared<TConfiguration, TDbFactory> : LoggableObject
        where TDbFactory : IDbFactory
    {

        #region fields

        /// <summary>
        /// Stored from the constructor.
        /// </summary>
        private readonly IDatabaseEventHandler _databaseEventHandler;

        /// <summary>
        /// Cancelled only by TerminateImpl; its wait handle is the periodic thread's stop signal.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// An AutoResetEvent, so several Set calls before a wait wake the waiter once.
        /// </summary>
        protected readonly AutoResetEvent ConnectionEvent = new AutoResetEvent(false);

        /// <summary>
        /// Guards _configSource, _paused and _isDisposed.
        /// </summary>
        private readonly object _configLock = new object();

        private ConfigSource _configSource;

        private bool _isDisposed;

        /// <summary>
        /// Nesting count: each Pause adds one and each Continue subtracts one.
        /// </summary>
        private int _paused;

        /// <summary>
        /// Volatile, so GetSession sees the latest reference without a lock.
        /// </summary>
        private volatile Session _session;

        private readonly AutoResetEvent _periodicTaskEvent = new AutoResetEvent(false);

        #endregion

        #region constructor
        protected DatabaseShared(IDatabaseEventHandler dbEventHandler)
        {
            _databaseEventHandler = dbEventHandler;

            (new Thread(ConnectionThreadWorker) { Name = "ConnectionThreadWorker" }).Start();
            (new Thread(PeriodicTaskThreadWorker) { Name = "PeriodicTaskThreadWorker" }).Start();
        }

        #endregion

        #region public
        /// <summary>
        /// When the configuration is disabled, GetConfiguration is skipped and default is used, so
        /// for a reference type no ConfigSource is kept. Throws ObjectDisposedException after
        /// Terminate.
        /// </summary>
        public void SetConfiguration(DatabaseConfiguration config)
        {
            Logger.Trace("");
            
            var configuration = config.IsEnabled ? GetConfiguration(config) : default(TConfiguration);

            Logger.Trace($"{configuration}");

            var newSource = configuration != null ? new ConfigSource(configuration) : null;

            ConfigSource oldSource;

            lock (_configLock)
            {
                CheckDisposed();

                oldSource = _configSource;
                _configSource = newSource;
            }

            // Cancel and dispose happen outside the lock, after the swap. A using on null is
            // allowed, so a first call with no old source does nothing here.
            using (oldSource?.CancellationTokenSource)
            {
                oldSource?.CancellationTokenSource.Cancel();
            }

            Logger.Debug("Set connection event");

            ConnectionEvent.Set();
        }

        public void Terminate()
        {
            Logger.Trace("");

            TerminateImpl();
        }

        public abstract string TestConfiguration(string data);
        #endregion

        #region protected

        protected abstract TConfiguration GetConfiguration(DatabaseConfiguration config);

        protected abstract TDbFactory GetDbFactory(TConfiguration configuration);

        protected abstract void OnPeriodicTask();

        /// <summary>
        /// Pauses nest: two Pause calls need two Continue calls before GetConfigSource returns the
        /// configuration again. PauseDisposer pairs them through Dispose.
        /// </summary>
        protected void Pause()
        {
            lock (_configLock)
            {
                _paused += 1;
            }

            Logger.Debug("Set connection event");

            ConnectionEvent.Set();
        }

        protected void Continue()
        {
            lock (_configLock)
            {
                _paused -= 1;
            }

            Logger.Debug("Set connection event");

            ConnectionEvent.Set();
        }

        protected void BeginPeriodicTask()
        {
            Logger.Trace("");

            _periodicTaskEvent.Set();
        }

        protected void CheckDisposed()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        protected virtual void ConfigureServices(ServiceCollection services, TConfiguration configuration, TDbFactory dbFactory, DbConnection connection)
        {
            
        }
        /// <summary>
        /// Requires only that a session exists. EnsureSessionConnected also requires its connection
        /// to be open.
        /// </summary>
        protected Session EnsureSession()
        {
            var session = GetSession();

            if (session == null)
            {
                throw new InvalidOperationException("Not connected");
            }

            return session;
        }

        protected Session EnsureSessionConnected()
        {
            var session = GetSession();

            // A null session and a closed connection both signal ConnectionEvent before throwing.
            if (session?.Connection?.State != ConnectionState.Open)
            {
                Logger.Debug("Set connection event");

                ConnectionEvent.Set();

                throw new InvalidOperationException("Not connected");
            }

            return session;
        }

        protected ConfigSource GetConfigSource()
        {
            lock (_configLock)
            {
                // Returns null while paused or before a configuration has been set.
                return _paused > 0 ? null : _configSource;
            }
        }

        /// <summary>
        /// Reads the volatile field once, so the caller works with a single snapshot even if the
        /// session is replaced meanwhile.
        /// </summary>
        protected Session GetSession()
        {
            var session = _session;

            if (session == null)
            {
                return null;
            }

            return session;
        }

        /// <summary>
        /// Defaults to one hour; derived classes may override it.
        /// </summary>
        protected virtual TimeSpan GetPeriodicTaskInterval() => TimeSpan.FromHours(1);
        #endregion

        #region private

        private void PeriodicTaskThreadWorker()
        {
            while (true)
            {
                int index;

                try
                {
                    // WaitAny returns the index of the signalled handle: 0 runs the task, 1 is the
                    // termination token.
                    index = WaitHandle.WaitAny(new[] { _periodicTaskEvent, _cancellationTokenSource.Token.WaitHandle });
                }
                catch (ObjectDisposedException)
                {
                    // Terminate disposed the handles while this thread was not waiting on them.
                    break;
                }

                if (index == 1)
                {
                    break;
                }

                // Exceptions from OnPeriodicTask are logged and not rethrown, so one failure does
                // not stop later runs. Cancellations are logged at debug level only.
                try
                {
                    OnPeriodicTask();
                }
                catch (OperationCanceledException ex)
                {
                    Logger.Debug(ex);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Returns false on a repeated call, so the handles are disposed once.
        /// </summary>
        private bool TerminateImpl()
        {
            Logger.Trace("");

            ConfigSource oldSource;

            lock (_configLock)
            {
                if (_isDisposed)
                {
                    return false;
                }

                _isDisposed = true;

                oldSource = _configSource;

                _configSource = null;
            }

            using (oldSource?.CancellationTokenSource)
            {
                oldSource?.CancellationTokenSource.Cancel();
            }

            // The global token is cancelled before the events are disposed, which makes the
            // periodic thread's wait return index 1. If the handles are already gone when it next
            // waits, it leaves through the ObjectDisposedException catch.
            _cancellationTokenSource.Cancel();

            _cancellationTokenSource.Dispose();

            ConnectionEvent.Dispose();

            _periodicTaskEvent.Dispose();

            return true;
        }

        private void OnPeriodicTimer(object state)
        {
            BeginPeriodicTask();
        }

        #endregion



        #region HelperClass

        /// <summary>
        /// The token is read once at construction, so CancellationToken stays readable after the
        /// source is disposed.
        /// </summary>
        protected class ConfigSource : IDisposable
        {
            public readonly CancellationTokenSource CancellationTokenSource;

            public CancellationToken CancellationToken { get; }

            public readonly TConfiguration Configuration;

            public ConfigSource(TConfiguration configuration)
            {
                Configuration = configuration;

                CancellationTokenSource = new CancellationTokenSource();

                CancellationToken = CancellationTokenSource.Token;
            }

            public void Dispose()
            {
                CancellationTokenSource.Dispose();
            }
        }

        protected class Session : LoggableObject, ISession, IServiceProvider, IDisposable
        {
            private bool _disposed;

            public IServiceProvider Services { get; }

            public CancellationToken CancellationToken { get; }

            public CancellationTokenSource CancellationTokenSource { get; }

            public TConfiguration Configuration { get; }

            public DbConnection Connection { get; }

            public TDbFactory Factory { get; }

            private readonly Dictionary<int, IExtendedConnection> _connections = new Dictionary<int, IExtendedConnection>();

            public Session(TConfiguration configuration, TDbFactory dbFactory, DbConnection connection, IServiceProvider services)
            {
                Configuration = configuration;
                CancellationTokenSource = new CancellationTokenSource();
                CancellationToken = CancellationTokenSource.Token;
                Factory = dbFactory;
                Connection = connection;
                Services = services;
            }

            /// <summary>
            /// Throws once the session is disposed. A duplicate cookie replaces the earlier
            /// connection and only logs.
            /// </summary>
            public void RegisterConnection(IExtendedConnection extendedConnection, Int32 cookie)
            {
                lock (_connections)
                {
                    CheckDisposed();

                    if (_connections.ContainsKey(cookie))
                    {
                        Logger.Debug($"Connection with {cookie} already is registred");
                    }

                    _connections[cookie] = extendedConnection;
                }
            }

            /// <summary>
            /// A connection is removed only if it is the instance registered under the cookie. A
            /// disposer for a replaced registration therefore leaves the newer one in place.
            /// </summary>
            public void UnregisterConnection(Int32 cookie, IExtendedConnection connection)
            {

                lock (_connections)
                {
                    if (_connections.TryGetValue(cookie, out var presentConnection))
                    {
                        if (ReferenceEquals(presentConnection, connection))
                        {
                            _connections.Remove(cookie);
                        }
                        else
                        {
                            Logger.Debug($"Another connection with {cookie} is registred");
                        }
                    }
                    else
                    {
                        Logger.Debug($"Connection with {cookie} not registred");
                    }
                }
            }

            public IExtendedConnection GetRegisterConnection(Int32 cookie)
            {
                lock (_connections)
                {
                    return (_connections.TryGetValue(cookie, out var result) ? result : null);
                }
            }

            private void CheckDisposed()
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(nameof(Session));
                }
            }

            IDbFactory ISession.Factory => Factory;


            /// <summary>
            /// Only the first call does work. Cancellation and connection disposal are each wrapped
            /// so a failure is logged and the remaining steps still run.
            /// </summary>
            public void Dispose()
            {

                if (_disposed)
                {
                    return;
                }

                _disposed = true;

                try
                {
                    CancellationTokenSource?.Cancel();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                try
                {
                    Connection?.Dispose();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                // The registry is copied under the lock and aborted outside it. Abort then runs
                // without holding the lock that RegisterConnection and UnregisterConnection take.
                var connections = new List<IExtendedConnection>();

                lock (_connections)
                {
                    connections.AddRange(_connections.Values);
                }

                foreach (var connection in connections)
                {
                    try
                    {
                        if (connection.IsAbortable)
                        {
                            connection.Abort();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                    }
                }

                CancellationTokenSource?.Dispose();
            }

            public object GetService(Type serviceType)
            {
                return Services?.GetService(serviceType);
            }
        }

        #endregion

        #region PauseDisposer

        /// <summary>
        /// Dispose calls Continue at most once, so disposing twice cannot unbalance the pause
        /// counter.
        /// </summary>
        protected class PauseDisposer : IDisposable
        {
            private bool _isDisposed;

            private readonly DatabaseShared<TConfiguration, TDbFactory> _database;

            public PauseDisposer(DatabaseShared<TConfiguration, TDbFactory> database)
            {
                _database = database;
            }

            public void Dispose()
            {
                if (_isDisposed)
                {
                    return;
                }

                _isDisposed = true;
                
                _database.Continue();
            }

            public static IDisposable Pause(DatabaseShared<TConfiguration, TDbFactory> database)
            {
                database.Pause();

                return new PauseDisposer(database);
            }
        }

        #endregion


        #region ConnectionRegistrationDisposer

        protected class ConnectionRegistrationDisposer : IDisposable
        {
            private bool _isDisposed;

            private readonly DatabaseShared<TConfiguration, TDbFactory>.Session _session;

            private readonly Int32 _cookie;

            private readonly IExtendedConnection _connection;

            private ConnectionRegistrationDisposer(DatabaseShared<TConfiguration, TDbFactory>.Session session, Int32 cookie, IExtendedConnection connection)
            {
                _session = session;
                _cookie = cookie;
                _connection = connection;
            }

            public void Dispose()
            {

                if (_isDisposed)
                {
                    return;
                }

                _isDisposed = true;

                _session.UnregisterConnection(_cookie, _connection);
            }

            public static IDisposable Register(DatabaseShared<TConfiguration, TDbFactory>.Session session, Int32 cookie, IExtendedConnection connection)
            {
                // Cookie 0 means no registration: null is returned, and a using on null is valid.
                if (cookie == 0)
                {
                    return null;
                }

                session.RegisterConnection(connection, cookie);

                return new ConnectionRegistrationDisposer(session, cookie, connection);
            }
        }


        #endregion

    }
}
