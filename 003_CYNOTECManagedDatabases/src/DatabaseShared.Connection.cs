using System;
using System.Data;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases
{
    public abstract partial class DatabaseShared<TConfiguration, TDbFactory>
    {
        /// <summary>
        /// Keeps one session open for the current configuration: opens it when a configuration
        /// is set, drops it when the configuration goes or the connection breaks, and retries a
        /// failed open after a growing delay. Runs until Terminate.
        /// </summary>
        private void ConnectionThreadWorker()
        {
            var delay = new Delay(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5), TimeSpan.FromMinutes(1));

            using (new Timer(OnPeriodicTimer, null, GetPeriodicTaskInterval(), GetPeriodicTaskInterval()))
            {
                try
                {
                    var token = _cancellationTokenSource.Token;

                    while (!token.IsCancellationRequested)
                    {
                        var timeout = Timeout.InfiniteTimeSpan;

                        var source = GetConfigSource();

                        var session = _session;

                        if (session != null && (source == null || !ReferenceEquals(session.Configuration, source.Configuration) || session.Connection.State != ConnectionState.Open))
                        {
                            CloseSession("Disconnected");
                        }

                        if (source != null && _session == null)
                        {
                            try
                            {
                                _session = OpenSession(source);

                                delay.Reset();

                                _databaseEventHandler?.OnConnectionStateChanged(true, _session.Factory.Name);

                                BeginPeriodicTask();
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(ex);

                                _databaseEventHandler?.OnConnectionStateChanged(false, ex.Message);

                                timeout = delay.Value;

                                delay.Increment();
                            }
                        }

                        WaitHandle.WaitAny(new[] { ConnectionEvent, token.WaitHandle }, timeout);
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Terminate disposed the handles while this thread was between two waits.
                }
            }

            CloseSession("Terminated");
        }

        private Session OpenSession(ConfigSource source)
        {
            var configuration = source.Configuration;

            var factory = GetDbFactory(configuration);

            var connection = factory.GetDbConnection();

            try
            {
                connection.Open();

                factory.Initialize(connection, true);

                var info = factory.Test(connection, x => Logger.Debug(x));

                if (!info.IsValid)
                {
                    throw new InvalidOperationException($"{factory.Name}: the database schema is missing or invalid");
                }

                var services = new ServiceCollection();

                ConfigureServices(services, configuration, factory, connection);

                Logger.Info($"{factory.Name} connected");

                return new Session(configuration, factory, connection, services.BuildServiceProvider());
            }
            catch
            {
                connection.Dispose();

                throw;
            }
        }

        private void CloseSession(string message)
        {
            var session = _session;

            if (session == null)
            {
                return;
            }

            _session = null;

            session.Dispose();

            Logger.Info(message);

            _databaseEventHandler?.OnConnectionStateChanged(false, message);
        }
    }
}
