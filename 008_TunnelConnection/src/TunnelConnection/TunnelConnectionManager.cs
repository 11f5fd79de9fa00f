/*
 * Applies tunnel configuration on a dedicated worker thread that the constructor starts and
 * Terminate stops. UpdateConfiguration only stores the newest configuration under a lock and
 * signals an event. The worker wakes, takes a snapshot, and either builds the connector from it or
 * hands it to the connector that already exists. The connector receives the event handler for
 * status reports and is created, reconfigured and disposed only on the worker thread. Terminate
 * cancels the token, which makes the worker dispose the connector and exit.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;

namespace TunnelConnection
{
    public interface ITunnelConnectionManager
    {
        void UpdateConfiguration(TunnelConnectionConfiguration configuration);
        void Terminate();
    };

    public interface ITunnelConnectionManagerEventHandler
    {
        void OnStatusUpdated(TunnelConnectionErrorInfo error);
    };

    public class TunnelConnectionManager : ITunnelConnectionManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ITunnelConnectionManagerEventHandler _eventHandler;

        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Auto-reset, so each wake consumes the signal; several UpdateConfiguration calls made
        /// before the worker wakes collapse into one pass that reads only the latest stored
        /// configuration.
        /// </summary>
        private readonly AutoResetEvent _updateConfigurationEvent;
        private readonly Thread _thread;
        private TunnelConnectionConfiguration _configuration;
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Read and written only by the worker thread, so it needs no lock; null before the first
        /// update and after a failed construction.
        /// </summary>
        private MediaSharingServiceConnector _connector;

        public TunnelConnectionManager(ITunnelConnectionManagerEventHandler eventHandler)
        {
            _eventHandler = eventHandler;
            _updateConfigurationEvent = new AutoResetEvent(false);
            // The thread starts at once and waits, so no connector exists until
            // UpdateConfiguration is first called.
            _thread = new Thread(WorkThread);
            _thread.Start();
        }

        public void Terminate()
        {
            // Cancelling signals the token's wait handle, which the worker treats as the stop
            // request. The source is disposed only after the worker has ended, since the worker
            // waits on that handle again when it finishes an update.
            _cancellationTokenSource.Cancel();
            _thread.Join();
            _cancellationTokenSource.Dispose();
        }

        public void UpdateConfiguration(TunnelConnectionConfiguration configuration)
        {
            lock (_syncRoot)
            {
                _configuration = configuration;
            }

            _updateConfigurationEvent.Set();
        }

        private void WorkThread()
        {
            // Cancellation comes first because WaitAny reports the lowest signalled index, so a
            // stop request wins over a pending update when both are set.
            WaitHandle[] waitHandles = new WaitHandle[]
            {
                _cancellationTokenSource.Token.WaitHandle,
                _updateConfigurationEvent
            };

            while (true)
            {
                var waitHandleIndex = WaitHandle.WaitAny(waitHandles);
                if (waitHandleIndex == 0)
                {
                    DestroyConnector();
                    return;
                }

                if (waitHandleIndex == 1)
                {
                    // Still null after a failed construction, so the next update retries creation
                    // with whatever configuration is current then.
                    if (_connector == null)
                    {
                        CreateConnector();
                    }
                    else
                    {
                        TunnelConnectionConfiguration configuration = null;
                        lock (_syncRoot)
                        {
                            // Snapshot under the lock and call the connector outside it, so
                            // UpdateConfiguration callers are not held up while the connector
                            // reconfigures.
                            configuration = _configuration;
                        }

                        _connector.SetConfiguration(configuration);
                    }
                }
            }
        }

        private void CreateConnector()
        {
            try
            {
                TunnelConnectionConfiguration configuration = null;
                lock (_syncRoot)
                {
                    configuration = _configuration;
                }
                // Construction errors are logged and swallowed, so a bad configuration leaves the
                // worker running with no connector rather than ending the thread.
                _connector = new MediaSharingServiceConnector(configuration, _eventHandler);
            }
            catch (Exception ex)
            {
                Logger.Error($"Unhandled exception was caught: {ex.Message}.");
            }
        }

        private void DestroyConnector()
        {
            if (_connector == null)
            {
                return;
            }

            _connector.Dispose();
            _connector = null;
        }
    }
}
