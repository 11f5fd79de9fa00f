/*
 * Runs a System.Net.HttpListener on a dedicated thread and hands each incoming request to a
 * handler on the thread pool. Listen starts a worker for a prefix and replaces any worker running
 * on another prefix. StopListening cancels a token whose registration closes the underlying
 * listener; that unblocks GetContext so the thread can be joined. The worker reports a successful
 * start and any failure through the status callback passed to Listen.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace OnvifServer
{
    internal class HttpListener
    {
        public HttpListener(IHttpRequestHandler clientRequestHandler)
        {
            _clientRequestHandler = clientRequestHandler;
        }

        public void Listen(string prefix, int logScope, Func<DeviceStatus, object> updateStatusFunc)
        {
            // At most one worker is live per instance. The same prefix on a live thread is kept;
            // in any other case the old worker is stopped first.
            if ((_thread != null) && _thread.IsAlive && (_listeningPrefix == prefix))
                return;

            StopListening();
            _listeningPrefix = prefix;

            _cancellationTokenSource = new CancellationTokenSource();
            _thread = new Thread(() => Worker(_clientRequestHandler, updateStatusFunc, prefix, logScope, _cancellationTokenSource.Token));
            _thread.Start();
        }
        public void StopListening()
        {
            if (null != _thread)
            {
                // Cancelling fires the registration made in Worker. That closes the listener and
                // makes the blocked GetContext throw, and Join then waits for Worker to return.
                _cancellationTokenSource.Cancel();
                _thread.Join();
                _thread = null;
                _listeningPrefix = string.Empty;
            }
        }

        static void Worker(IHttpRequestHandler clientRequestHandler, Func<DeviceStatus, object> updateStatusFunc, string prefix, int logScope, CancellationToken token)
        {
            using IDisposable? scope = Logger.PushScopeProperties(new Dictionary<string, object>()
            {
                {"ResourceId", logScope }
            });
            // The scope above tags every log entry from this worker with ResourceId set to
            // logScope.
            Logger.Trace("");

            try
            {
                using System.Net.HttpListener listener = new();
                using CancellationTokenRegistration registration = token.Register(listener.Close);
                listener.Prefixes.Add(prefix);
                listener.Start();
                // Error code 0 is reported only after Start succeeds, so a failed bind never
                // reports success first.
                updateStatusFunc(new DeviceStatus() { ErrorCode = 0 });
                // The token is checked only between requests. While GetContext blocks,
                // cancellation acts through the listener close instead.
                while (false == token.IsCancellationRequested)
                {
                    // wait request from client
                    // 0x80070004: The operation was canceled by user.
                    HttpListenerContext context = listener.GetContext();

                    // handle each client request in separate thread
                    Task.Run(action: () =>
                    {
                        // Handling on the thread pool lets the loop accept the next request at
                        // once. The token given to Task.Run only stops a task that has not started
                        // yet.
                        try
                        {
                            clientRequestHandler.HandleRequest(context, token.WaitHandle);
                        }
                        catch (Exception ex)
                        {
                            Logger.Trace(ex);
                            Logger.Warn(() => ex.Message ?? string.Empty);
                            try
                            {
                                // A handler failure becomes status 500. If setting the status also
                                // throws, the device status gets error code 31 with that
                                // exception's message.
                                context.Response.StatusCode = 500;
                            }
                            catch (Exception ex1)
                            {
                                Logger.Trace(ex1);
                                Logger.Error(() => ex1.Message ?? string.Empty);
                                updateStatusFunc(new DeviceStatus()
                                {
                                    ErrorCode = 31,
                                    ErrorDescription = ex1.Message
                                });
                            }
                        }
                        finally
                        {
                            context.Response.Close();
                        }
                    }, cancellationToken: token);
                }
            }
            catch (HttpListenerException httpListenerException)
            {
                // Code 995 is treated as an abort from closing the listener and is only logged.
                // Any other listener error reaches the status callback with its own code.
                if (httpListenerException.ErrorCode == 995)
                {
                    Logger.Debug("Operation aborted");
                }
                else
                {
                    Logger.Trace(httpListenerException);
                    Logger.Error(() => httpListenerException.Message ?? string.Empty);
                    updateStatusFunc(new DeviceStatus()
                    {
                        ErrorCode = httpListenerException.ErrorCode,
                        ErrorDescription = httpListenerException.Message
                    });
                }
            }
            catch (ObjectDisposedException) when (token.IsCancellationRequested)
            {
                // Shutdown can also surface as ObjectDisposedException. The filter handles it
                // quietly only after cancellation; otherwise the general handler below reports it
                // with the exception's HResult.
                Logger.Debug("Operation aborted");
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Error(() => ex.Message ?? string.Empty);
                updateStatusFunc(new DeviceStatus()
                {
                    ErrorCode = ex.HResult,
                    ErrorDescription = ex.Message
                });
            }
        }

        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();
        string _listeningPrefix = string.Empty;
        IHttpRequestHandler _clientRequestHandler;
        Thread? _thread;
        CancellationTokenSource? _cancellationTokenSource;
    }
}
