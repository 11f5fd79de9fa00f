/*
 * Keeps an outgoing connection from this machine to a remote relay and forwards TCP streams that
 * the relay opens to local services listed in the configuration. The constructor starts a
 * background loop. The loop asks an HTTP endpoint for the relay's address, requests a signed
 * session whose key drives the encrypted message framing, then opens a Tunnel socket, performs a
 * handshake and announces the configured servers. Each message read from the tunnel is dispatched:
 * ConnectStream creates a Stream that dials the local service and pumps bytes both ways,
 * StreamData feeds that Stream, and DisconnectStream tears it down. Errors flow through SetError
 * to the event handler. A configuration change, a tunnel send failure or a disconnect drops the
 * tunnel and starts a new pass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MediaSharingService;
using MediaSharingServiceShared;
using MediaSharingServiceShared.Helpers;
using MediaSharingServiceShared.Messages;
using MessagePack;
using Newtonsoft.Json;
using NLog;

namespace TunnelConnection
{
    /// <summary>
    /// Public entry point. Constructing it starts the connect loop at once, SetConfiguration
    /// redirects it, and Dispose cancels it.
    /// </summary>
    public class MediaSharingServiceConnector : IDisposable
    {
        /// <summary>
        /// Used both for the EncryptionType header of the session request and for the tunnel's
        /// message sender and receiver, so both sides frame messages the same way.
        /// </summary>
        readonly private static MediaSharingServiceEncryptionType EncryptionType = MediaSharingServiceEncryptionType.SHA256_128;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ITunnelConnectionManagerEventHandler _eventHandler;
        /// <summary>
        /// Semicolon-joined addresses of this host, sent as the LocalAddress header. It stays null
        /// if host resolution throws, and then the header is left out.
        /// </summary>
        private readonly string _localAddresses;
        /// <summary>
        /// Signalled by SetConfiguration. The loop waits on it both while it has no configuration
        /// and while a tunnel is open. Being auto-reset, one Set releases one wait and then clears.
        /// </summary>
        private readonly AutoResetEvent _updateConfigurationEvent;
        private CancellationTokenSource _cancellationTokenSource;
        private TunnelConnectionConfiguration _config;
        private TunnelConnectionErrorInfo _error;
        /// <summary>
        /// Guards _config and _error, which the background loop reads while callers on other
        /// threads write them.
        /// </summary>
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Delay in milliseconds between tunnel pings, so one ping is sent every 60 seconds.
        /// </summary>
        private const int SocketPingTimeout = 60000;
        /// <summary>
        /// Sent as the ApiVersion header of the session request.
        /// </summary>
        private const int MediaSharingServerApiVersion = 1;

        public MediaSharingServiceConnector(TunnelConnectionConfiguration config, ITunnelConnectionManagerEventHandler eventHandler)
        {
            _config = config;
            _eventHandler = eventHandler;
            _updateConfigurationEvent = new AutoResetEvent(false);

            // This sets a process-wide static, so it also affects other connections in the process
            // that rely on ServicePointManager.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            try
            {
                // A resolution failure is swallowed and leaves _localAddresses null.
                var hostEntry = Dns.GetHostEntry(Dns.GetHostName());
                _localAddresses = String.Join(";", hostEntry.AddressList.Select(x => x.ToString()));
            }
            catch
            {

            }

            // Called last so that every field is assigned before the loop reads it. The
            // constructor returns at the first await without waiting for the loop.
            InitializeAsync();
        }

        public void Dispose()
        {
            // Cancelling wakes the loop's WaitAny at index 0. The loop leaves its using block,
            // which disposes the tunnel and its streams. The field is null once the loop has
            // finished, so a late call does nothing.
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Passing null makes the loop idle at its config check until a later call supplies one.
        /// The event is set outside the lock, after the new value is visible.
        /// </summary>
        public void SetConfiguration(TunnelConnectionConfiguration config)
        {
            lock (_syncRoot)
            {
                _config = config;
            }
            _updateConfigurationEvent.Set();
        }

        /// <summary>
        /// Notifies the handler only when the type or message differs from the last reported error.
        /// For example, the None reset that runs after every handled message reaches the handler
        /// once, not once per message.
        /// </summary>
        public void SetError(TunnelConnectionErrorType errorType, string errorMessage = "")
        {
            TunnelConnectionErrorInfo error;

            lock (_syncRoot)
            {
                error = _error;
            }

            if (error != null && error.Type == errorType &&
                error.Message == errorMessage)
            {
                return;
            }

            error = new TunnelConnectionErrorInfo { Type = errorType, Message = errorMessage };

            lock (_syncRoot)
            {
                _error = error;
                // The handler runs inside the lock, so notifications are serialized with updates
                // of _error.
                _eventHandler.OnStatusUpdated(error);
            }
        }

        /// <summary>
        /// One pass of the outer loop: read the configuration, fetch the relay address, fetch a
        /// session, open a tunnel, then dispatch messages until something ends it.
        /// reconnectImmediately decides whether the next pass first waits 5 seconds. Failures leave
        /// it false, while cancellation and configuration changes set it true.
        /// </summary>
        private async Task ConnectToMediaSharingService(CancellationToken cancellationToken)
        {
            var reconnectImmediately = true;

            while (!cancellationToken.IsCancellationRequested)
            {
                if (!reconnectImmediately)
                {
                    // This await sits outside the try, so a cancellation here throws out of the
                    // method, and InitializeAsync's empty catch takes it.
                    await Task.Delay(5 * 1000, cancellationToken);
                }
                reconnectImmediately = false;

                try
                {
                    TunnelConnectionConfiguration config;

                    lock (_syncRoot)
                    {
                        config = _config;
                    }

                    if (config == null)
                    {
                        // Blocks the thread-pool thread until cancellation or a new configuration,
                        // then starts the next pass without delay.
                        WaitHandle.WaitAny(new WaitHandle[] { cancellationToken.WaitHandle, _updateConfigurationEvent });
                        reconnectImmediately = true;
                        continue;
                    }

                    var connectionInfoResult = await GetMediaSharingServiceConnectionInfo(config.MediaSharingServiceUrl, cancellationToken);
                    if (connectionInfoResult.Data == null)
                    {
                        SetError(TunnelConnectionErrorType.MediaSharingServiceError, $"Failed to get Media Sharing service address from \"{config.MediaSharingServiceUrl}\". Error:{connectionInfoResult.HttpStatusCode} {connectionInfoResult.ErrorText}");
                        // Leaves reconnectImmediately false, so the next attempt comes after the
                        // 5-second delay.
                        continue;
                    }
                    var connectionInfo = connectionInfoResult.Data;

                    var sessionResult = await GetMediaSharingServerSession(connectionInfo.Url, config.ServerApiKey, config.ServerSecretKey, cancellationToken);
                    if (sessionResult.Data == null)
                    {
                        SetError(TunnelConnectionErrorType.MediaSharingServiceError, $"Failed to get Media Sharing server session from \"{connectionInfo.Url}\". Error:{sessionResult.HttpStatusCode} {sessionResult.ErrorText}");
                        continue;
                    }
                    var session = sessionResult.Data;
                    // The key's ASCII bytes set up the tunnel's encryption. The same key string,
                    // unencoded, is the HMAC secret for the handshake signature.
                    var encodingKey = Encoding.ASCII.GetBytes(session.EncodingKey);

                    Logger.Info($"Connecting to MediaSharing service on {connectionInfo.Host}:{connectionInfo.Port}...");

                    // Disposing at the end of each pass cancels the tunnel's token, which stops
                    // its pinger, disposes every open stream and closes the socket.
                    using (var tunnel = new Tunnel(this, config, EncryptionType, encodingKey, cancellationToken))
                    {
                        await tunnel.Connect(connectionInfo, session);

                        // Captured once for the log and error texts below.
                        var socketHost = tunnel.RemoteEndPoint.ToString();

                        while (true)
                        {
                            // Each iteration starts one read. WaitAny then blocks this thread
                            // until that read completes or one of the three events fires.
                            var receiveMessageTask = tunnel.ReceiveMessageAsync();

                            Logger.Info($"Wait message");
                            // When several handles are signalled, WaitAny returns the lowest
                            // index, so cancellation and configuration changes take priority over
                            // a message that is already waiting.
                            var index = WaitHandle.WaitAny(new WaitHandle[]
                            {
                                cancellationToken.WaitHandle,
                                _updateConfigurationEvent,
                                tunnel.ExceptionWaitHandle,
                                ((IAsyncResult)receiveMessageTask).AsyncWaitHandle
                            });
                            if (index == 0 || index == 1)
                            {
                                reconnectImmediately = true;
                                break; // cancelled or configuration updated, reconnect.
                            }
                            else if (index == 2) // exception
                            {
                                // A send failure recorded by the tunnel ends this pass.
                                // reconnectImmediately stays false, so the reconnect waits 5
                                // seconds.
                                break;
                            }

                            // The task has completed here, so Result does not block. A faulted
                            // read rethrows as an AggregateException, which reaches the outer
                            // catch.
                            var receivedMessage = receiveMessageTask.Result;
                            if (receivedMessage == null)
                            {
                                SetError(TunnelConnectionErrorType.MediaSharingServiceError, $"Failed to receive message from socket {socketHost}.");
                                Logger.Error($"Failed to receive message from socket {socketHost}.");
                                break;
                            }

                            if (receivedMessage._message.Type == Message.MessageType.ServerSocketConnected)
                            {
                                var connectedMessage = receivedMessage._message as ServerSocketConnectedMessage;
                                Logger.Info($"Received server socket \"{connectedMessage.ServerId}\" connected message.");
                            }
                            else if (receivedMessage._message.Type == Message.MessageType.ServerSocketDisconnected)
                            {
                                var disconnectedMessage = receivedMessage._message as ServerSocketDisconnectedMessage;
                                Logger.Info($"Received \"{disconnectedMessage.ServerId}\" server socket disconnected message. Error: \"{disconnectedMessage.Error}\"");
                                SetError(TunnelConnectionErrorType.None, ""); // reset error
                                // The relay dropped this server socket. Leaving the using block
                                // disposes the tunnel, and the next pass reconnects after the
                                // delay.
                                break;
                            }
                            else if (receivedMessage._message.Type == Message.MessageType.ConnectStream)
                            {
                                var connectMessage = receivedMessage._message as ConnectStreamMessage;
                                Logger.Info($"Received connect stream message. StreamId = {connectMessage.StreamId}");

                                ConnectionInfo cynotecServerConnectionInfo = null;
                                CynotecServerInfo serverInfo = null;
                                // Finds the first configured server whose id matches. If that
                                // server has no entry for the requested service type, serverInfo
                                // is set but the connection info stays null, which leads to the
                                // rejection below.
                                foreach (var serverConnectionInfo in config.ServersInfo)
                                {
                                    if (serverConnectionInfo.ServerInfo.ServerId != connectMessage.ServerId)
                                    {
                                        continue;
                                    }
                                    if (serverConnectionInfo.ServiceConnectionInfos.TryGetValue(connectMessage.ServiceType, out var serviceConnectioInfo))
                                    {
                                        cynotecServerConnectionInfo = serviceConnectioInfo;
                                    }
                                    serverInfo = serverConnectionInfo.ServerInfo;
                                    break;
                                }

                                if (cynotecServerConnectionInfo == null)
                                {
                                    var errorText = $"No connection information in MediaSharing configuration for CYNOTEC server with id = {connectMessage.ServerId} and service type \"{connectMessage.ServiceType}\".";
                                    SetError(TunnelConnectionErrorType.MediaSharingServiceError, errorText);
                                    Logger.Error(errorText);
                                    // Tells the relay the stream is refused. continue skips the
                                    // error reset at the bottom, so this error stays reported.
                                    tunnel.PushStreamDisconnected(connectMessage.StreamId, errorText);
                                    continue;
                                }

                                // Returns at once. Stream.Run later reports StreamConnected or
                                // StreamDisconnected depending on whether the local connect
                                // succeeds.
                                tunnel.ConnectStream(connectMessage.StreamId, serverInfo, connectMessage.ServiceType, cynotecServerConnectionInfo);
                            }
                            else if (receivedMessage._message.Type == Message.MessageType.Ping)
                            {
                                Logger.Info($"Received ping message");

                            }
                            else if (receivedMessage._message.Type == Message.MessageType.DisconnectStream)
                            {
                                var disconnectMessage = receivedMessage._message as DisconnectStreamMessage;
                                Logger.Info($"Received disconnect stream message. StreamId = {disconnectMessage.StreamId}");

                                // Passes an empty error text. DisconnectStream disposes the stream
                                // if it exists and replies StreamDisconnected in any case.
                                tunnel.DisconnectStream(disconnectMessage.StreamId, "");
                            }
                            else if (receivedMessage._message.Type == Message.MessageType.Pong)
                            {
                                Logger.Info("Pong message received.");
                            }
                            else if (receivedMessage._message.Type == Message.MessageType.StreamData)
                            {
                                var streamDataMessage = receivedMessage._message as StreamDataMessage;
                                Logger.Info($"Received data stream message. StreamId = {streamDataMessage.StreamId}");

                                var streamData = receivedMessage._data;
                                if (streamData != null)
                                {
                                    // An unknown stream id is answered with StreamDisconnected
                                    // inside ProcessStreamData.
                                    tunnel.ProcessStreamData(streamDataMessage.StreamId, streamData);
                                }
                                else
                                {
                                    // Only logged. Control still falls through to the error reset
                                    // below.
                                    Logger.Error($"Failed to receive data stream message from socket {socketHost}. StreamId = {streamDataMessage.StreamId}"); 
                                }
                            }
                            else
                            {
                                SetError(TunnelConnectionErrorType.MediaSharingServiceError, $"Unknown socket message type = {receivedMessage._message.Type}.");
                                Logger.Error($"Unknown socket message type = {receivedMessage._message.Type}.");
                                // continue skips the reset, so the unknown-type error stays
                                // reported.
                                continue;
                            }
                            
                            SetError(TunnelConnectionErrorType.None, ""); // reset error
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from the tunnel connect, the handshake or dispatch ends this
                    // pass. The next pass waits the 5-second delay unless reconnectImmediately was
                    // set before the throw.
                    SetError(TunnelConnectionErrorType.UnknownException, exception.Message);
                }
            }
        }

        /// <summary>
        /// Data is null on failure. HttpStatusCode is null when no response arrived because an
        /// exception was caught. ErrorText holds either the exception message or a 400 response
        /// body.
        /// </summary>
        private class HttpResult<T>
        {
            public T Data { get; }
            public HttpStatusCode? HttpStatusCode { get; }
            public string ErrorText { get; }

            public HttpResult(T data, HttpStatusCode? httpStatusCode, string errorText)
            {
                Data = data;
                HttpStatusCode = httpStatusCode;
                ErrorText = errorText;
            }
        }

        /// <summary>
        /// Sends a signed GET. AccessSign is the Base64 HMAC-SHA256 of timestamp + "GET" + the
        /// relative path, keyed with the server secret. On 200 the JSON body becomes the session
        /// whose id and key the tunnel handshake uses.
        /// </summary>
        private async Task<HttpResult<MediaSharingServerSessionData>> GetMediaSharingServerSession(string mediaSharingServerUrl, string serverApiKey, string serverSecretKey, CancellationToken cancellationToken)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(mediaSharingServerUrl);

                    var url = $"/v1/media_sharing_server/session";
                    using (var message = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        // Formatted with the invariant culture so the header value matches the
                        // signed string whatever the machine's locale.
                        var timeStamp = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
                        // Only the relative path is signed, not the base address.
                        var sign = Tunnel.CalcHmacSHA256(timeStamp, url, "GET", serverSecretKey);

                        message.Headers.Add("ServerApiKey", serverApiKey);
                        // The enum goes out as its integer value.
                        message.Headers.Add("EncryptionType", ((int)EncryptionType).ToString());
                        message.Headers.Add("ApiVersion", MediaSharingServerApiVersion.ToString());
                        message.Headers.Add("TimeStamp", timeStamp);
                        message.Headers.Add("AccessSign", sign);
                        if (!String.IsNullOrEmpty(_localAddresses))
                        {
                            message.Headers.Add("LocalAddress", _localAddresses);
                        }

                        using (var response = await httpClient.SendAsync(message, cancellationToken))
                        {
                            if (response.StatusCode == HttpStatusCode.OK)
                            {

                                var responseContent = await response.Content.ReadAsStringAsync();
                                // The response DTO is copied field by field into the session type
                                // used by the rest of the class.
                                var responseData = JsonConvert.DeserializeObject<SessionResponseData>(responseContent);
                                return new HttpResult<MediaSharingServerSessionData>(new MediaSharingServerSessionData
                                {
                                    SessionId = responseData.SessionId,
                                    ValidUntil = responseData.ValidUntil,
                                    EncodingKey = responseData.EncodingKey
                                }, response.StatusCode, null);
                            }

                            String errorContent = null;
                            // Only a 400 body is read as error text. Other non-OK statuses report
                            // a null text alongside the status code.
                            if (response.StatusCode == HttpStatusCode.BadRequest)
                            {
                                errorContent = await response.Content.ReadAsStringAsync();
                            }

                            Logger.Error($"Server request error. Error code = {response.StatusCode}. {errorContent}");
                            return new HttpResult<MediaSharingServerSessionData>(null, response.StatusCode, errorContent);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"Exception was caught: {exception.Message}.");
                // A null status code tells the caller that no HTTP response was received.
                return new HttpResult<MediaSharingServerSessionData>(null, null, exception.Message);
            }
        }

        /// <summary>
        /// Unsigned GET. Address and Port become the tunnel's TCP endpoint, and Url becomes the
        /// base address of the session request.
        /// </summary>
        private async Task<HttpResult<ConnectionInfo>> GetMediaSharingServiceConnectionInfo(string mediaSharingServiceUrl, CancellationToken cancellationToken)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(mediaSharingServiceUrl);

                    using (var message = new HttpRequestMessage(HttpMethod.Get, $"/v1/media_sharing_service/address"))
                    {
                        using (var response = await httpClient.SendAsync(message, cancellationToken))
                        {
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                var responseContent = await response.Content.ReadAsStringAsync();
                                var responseData = JsonConvert.DeserializeObject<AddressResponseData>(responseContent);
                                return new HttpResult<ConnectionInfo>(new ConnectionInfo { Host = responseData.Address, Port = responseData.Port, Url = responseData.Url }, response.StatusCode, null);
                            }

                            String errorContent = null;
                            if (response.StatusCode == HttpStatusCode.BadRequest)
                            {
                                errorContent = await response.Content.ReadAsStringAsync();
                            }

                            Logger.Error($"Server request error. Error code = {response.StatusCode}. {errorContent}");
                            return new HttpResult<ConnectionInfo>(null, response.StatusCode, errorContent);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"Exception was caught: {exception.Message}.");
                return new HttpResult<ConnectionInfo>(null, null, exception.Message);
            }
        }

        /// <summary>
        /// Owns the cancellation source for the loop's lifetime. A second start while one is
        /// running throws. Once the loop ends, the source is disposed and the field cleared.
        /// </summary>
        private async void InitializeAsync()
        {
            if (_cancellationTokenSource != null)
            {
                throw new InvalidOperationException();
            }

            try
            {
                using (_cancellationTokenSource = new CancellationTokenSource())
                {
                    var cancellationToken = _cancellationTokenSource.Token;
                    // Task.Run with an async lambda returns a task that completes only when the
                    // whole loop does, so the using block keeps the source alive until then.
                    await Task.Run(() => ConnectToMediaSharingService(cancellationToken), cancellationToken);
                }
            }
            catch
            {
            }
            finally
            {
                // Clearing the field makes Dispose's null-conditional call skip a disposed source.
                _cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// One relayed TCP connection to a local service, identified by the relay's stream Guid.
        /// Data from the relay enters through ProcessData, and Run pumps it to the socket and sends
        /// socket data back through the tunnel.
        /// </summary>
        private class Stream : IDisposable
        {
            /// <summary>
            /// Hand-off between the tunnel's reader thread, which calls Enqueue, and the stream's
            /// Run loop, which awaits the completion source and then calls GetData.
            /// </summary>
            private class DataQueue
            {
                private List<byte[]> _dataList = new List<byte[]>();
                private TaskCompletionSource<bool> _dataTaskCompletionSource = new TaskCompletionSource<bool>();

                public void Enqueue(byte[] data)
                {
                    lock (this)
                    {
                        _dataList.Add(data);
                        // Only the first item after an empty list completes the source. Later
                        // items just append. For example, three chunks enqueued before Run wakes
                        // complete the source once, and GetData returns all three together.
                        if (_dataList.Count == 1)
                        {
                            if (!_dataTaskCompletionSource.TrySetResult(true))
                            {
                                // Relies on GetData replacing the completion source in the same
                                // locked step that empties the list, so an empty list never has a
                                // completed source.
                                throw new Exception("Enqueue failed");
                            }
                        }
                    }
                }

                /// <summary>
                /// Swaps lists instead of copying. The caller passes back the list it got last
                /// time, which is cleared and becomes the new inbox, so two lists alternate.
                /// </summary>
                public List<byte[]> GetData(List<byte[]> swapDataList = null)
                {
                    var newTaskCompletionSource = new TaskCompletionSource<bool>();

                    if (swapDataList == null)
                    {
                        swapDataList = new List<byte[]>();
                    }
                    else
                    {
                        swapDataList.Clear();
                    }

                    lock (this)
                    {
                        // Replacing the source and swapping the list under one lock keeps the rule
                        // that an empty list always pairs with an uncompleted source. Data
                        // arriving right after this completes the new source, so no wake-up is
                        // lost.
                        _dataTaskCompletionSource = newTaskCompletionSource;

                        var tempDataList = swapDataList;
                        swapDataList = _dataList;
                        _dataList = tempDataList;
                    }

                    return swapDataList;
                }

                /// <summary>
                /// Run takes this task before each wait. If data arrived since the last GetData,
                /// the task is already completed and the wait returns at once.
                /// </summary>
                public TaskCompletionSource<bool> GetTaskCompletionSource()
                {
                    lock (this)
                    {
                        return _dataTaskCompletionSource;
                    }
                }
            }

            /// <summary>
            /// Writes queued chunks to the socket one at a time and tracks partial sends. Each
            /// SendAsync call passes the byte count of the previous send.
            /// </summary>
            private class Sender
            {
                private readonly CancellationToken _cancellationToken;
                private readonly Socket _socket;
                private readonly Queue<byte[]> _queue = new Queue<byte[]>();

                private byte[] _buffer;
                private int _bufferOffset;

                public Sender(Socket socket, CancellationToken cancellationToken)
                {
                    _socket = socket;
                    _cancellationToken = cancellationToken;
                }

                /// <summary>
                /// Moving the items and clearing the list empties it before Run hands it back to
                /// DataQueue.GetData for reuse.
                /// </summary>
                public void AddData(List<byte[]> dataList)
                {
                    foreach (var data in dataList)
                    {
                        _queue.Enqueue(data);
                    }
                    dataList.Clear();
                }

                /// <summary>
                /// Advances through the current chunk by the bytes sent. For example, a 1000-byte
                /// chunk with a first send of 600 bytes has offset 600, so the next send covers the
                /// remaining 400 bytes. Once the offset reaches 1000, the next chunk is dequeued.
                /// </summary>
                public Task<int> SendAsync(int sent = 0)
                {
                    if (_buffer != null)
                    {
                        _bufferOffset += sent;
                        if (_bufferOffset >= _buffer.Length)
                        {
                            _buffer = null;
                        }
                    }

                    if (_buffer == null)
                    {
                        if (_queue.Count == 0)
                        {
                            // A null task, rather than a completed one, tells Run there is nothing
                            // to await. Run calls again at the top of its next iteration.
                            return null;
                        }

                        _bufferOffset = 0;
                        _buffer = _queue.Dequeue();
                    }

                    return SocketHelper.SendAsync(_socket, _buffer, _bufferOffset, _buffer.Length - _bufferOffset, SocketFlags.None, _cancellationToken);
                }
            }

            /// <summary>
            /// Reads into one fixed 512 KB buffer and copies each read into its own array, so the
            /// buffer can be reused for the next read.
            /// </summary>
            private class Receiver
            {
                private const int RECEIVE_BUFFER_SIZE = 512 * 1024;

                private readonly CancellationToken _cancellationToken;
                private readonly Socket _socket;
                private readonly Queue<byte[]> _queue = new Queue<byte[]>();
                private readonly byte[] _buffer = new byte[RECEIVE_BUFFER_SIZE];

                public Receiver(Socket socket, CancellationToken cancellationToken)
                {
                    _socket = socket;
                    _cancellationToken = cancellationToken;
                }

                public byte[] GetData()
                {
                    if (_queue.Count == 0)
                    {
                        return null;
                    }

                    return _queue.Dequeue();
                }

                /// <summary>
                /// The default of -1 marks the first call, with nothing to copy. 0 means the peer
                /// closed the connection and returns null. A positive count copies that many bytes
                /// out before the next read can overwrite the buffer.
                /// </summary>
                public Task<int> ReceiveAsync(int received = -1)
                {
                    if (received == 0)
                    {
                        return null;
                    }
                    if (received > 0)
                    {
                        // Copy received data
                        var data = new byte[received];
                        Buffer.BlockCopy(_buffer, 0, data, 0, received);
                        _queue.Enqueue(data);
                    }

                    // Always reads from offset 0 because the previous bytes have already been
                    // copied out.
                    return SocketHelper.ReceiveAsync(_socket, _buffer, 0, _buffer.Length, SocketFlags.None, _cancellationToken);
                }
            }

            /// <summary>
            /// Not linked to the tunnel's token. Only Cancel or Dispose on this stream triggers it.
            /// </summary>
            readonly private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
            readonly private DataQueue _dataQueue = new DataQueue();
            readonly private CynotecServiceType _serviceType;
            readonly private CynotecServerInfo _serverInfo;
            readonly private Socket _socket;
            readonly private Guid _streamGuid;
            readonly private Tunnel _tunnel;
            readonly private ConnectionInfo _cynotecServerConnectionInfo;

            /// <summary>
            /// Makes Dispose run once. Tunnel.Dispose, DisconnectStream and other callers may each
            /// reach it.
            /// </summary>
            private bool _isDisposed;

            public Stream(Tunnel tunnel, Guid streamGuid, CynotecServiceType serviceType, CynotecServerInfo serverInfo, ConnectionInfo cynotecServerConnectionInfo)
            {
                _socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
                _tunnel = tunnel;
                _streamGuid = streamGuid;
                _serviceType = serviceType;
                _cynotecServerConnectionInfo = cynotecServerConnectionInfo;
                _serverInfo = serverInfo;
            }

            public void Dispose()
            {
                if (_isDisposed)
                {
                    return;
                }

                _isDisposed = true;

                // Cancels before closing the socket so that pending socket operations see the
                // token and Run can tell the stream was stopped from outside.
                Cancel();
                _socket.Dispose();

                // Notify tunnel instance stream is already disposed.
                _tunnel?.RemoveStream(_streamGuid);
            }

            public void Cancel()
            {
                _cancellationTokenSource.Cancel();
            }

            public void Connect()
            {
                // Fire and forget, so ConnectStream returns without waiting for the local connect.
                Task.Run(() => Run());
            }

            public void ProcessData(byte[] streamData)
            {
                _dataQueue.Enqueue(streamData);
            }

            /// <summary>
            /// Waits with WhenAny on up to three tasks: new relay data, the outstanding send and
            /// the outstanding receive. Whichever completes is handled and set up again, and the
            /// loop runs until cancellation, a 0-byte read or an exception.
            /// </summary>
            private async void Run()
            {
                var errorText = string.Empty;

                try
                {
                    Logger.Info($"Connect to CYNOTEC server. StreamId = {_streamGuid}");

                    // The stream connects to the local CYNOTEC service first. The relay hears
                    // StreamConnected only after that connect succeeds.
                    await SocketHelper.ConnectAsync(_socket, _cynotecServerConnectionInfo.Host, _cynotecServerConnectionInfo.Port, _cancellationTokenSource.Token);

                    // Not reached if the connect throws. The catch keeps the message, and the
                    // relay gets StreamDisconnected instead.
                    _tunnel.PushStreamConnected(_streamGuid);

                    var dataList = new List<byte[]>();
                    Task incominDataTask = null;

                    var sender = new Sender(_socket, _cancellationTokenSource.Token);
                    Task<int> senderTask = null;

                    var receiver = new Receiver(_socket, _cancellationTokenSource.Token);
                    Task<int> receiverTask = null;

                    var taskList = new List<Task>();

                    while (!_cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        if (incominDataTask == null)
                        {
                            // Kept until it completes. After its data is taken, the field is reset
                            // so the next iteration fetches the new completion source.
                            incominDataTask = _dataQueue.GetTaskCompletionSource().Task;
                        }

                        if (senderTask == null)
                        {
                            senderTask = sender.SendAsync();
                        }

                        if (receiverTask == null)
                        {
                            receiverTask = receiver.ReceiveAsync();
                        }

                        taskList.Clear();
                        if (incominDataTask != null)
                        {
                            taskList.Add(incominDataTask);
                        }
                        if (senderTask != null)
                        {
                            taskList.Add(senderTask);
                        }
                        if (receiverTask != null)
                        {
                            taskList.Add(receiverTask);
                        }

                        // A cancelled task ends the loop quietly. A faulted task throws when its
                        // Result is read, and the catch below takes it.
                        var task = await Task.WhenAny(taskList);

                        if (task.IsCanceled)
                        {
                            break;
                        }

                        if (task == incominDataTask)
                        {
                            // Passing the previous list lets DataQueue reuse it. AddData has
                            // already emptied it.
                            dataList = _dataQueue.GetData(dataList);
                            sender.AddData(dataList);
                            incominDataTask = null;
                        }
                        else if (task == senderTask)
                        {
                            var sent = senderTask.Result;
                            Logger.Info($"Send data ({sent} bytes) to CYNOTEC server on {_socket.RemoteEndPoint} (id = {_serverInfo.ServerId}). StreamId = {_streamGuid}");
                            // Passing the sent count advances the Sender. A null result means the
                            // queue is drained, and the send is started again once new data
                            // arrives.
                            senderTask = sender.SendAsync(sent);
                        }
                        else if (task == receiverTask)
                        {
                            var received = receiverTask.Result;
                            Logger.Info($"Receive data ({received} bytes) from CYNOTEC server on {_socket.RemoteEndPoint} (id = {_serverInfo.ServerId}). StreamId = {_streamGuid}");
                            if (received == 0)
                            {
                                // A 0-byte read means the local service closed its side.
                                break;
                            }

                            // ReceiveAsync copies the finished read into the queue before it
                            // starts the next one, so forwarding below sees every chunk in order.
                            receiverTask = receiver.ReceiveAsync(received);

                            // Push all received data to the media sharing service
                            while (true)
                            {
                                var data = receiver.GetData();
                                if (data == null)
                                {
                                    break;
                                }
                                _tunnel.PushStreamData(_streamGuid, data);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorText = ex.Message;
                }

                // When the stream was cancelled from outside, whoever cancelled it handles the
                // relay notification. Otherwise DisconnectStream disposes this stream and tells
                // the relay, with the error text if there was one.
                if (!_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    _tunnel.DisconnectStream(_streamGuid, errorText);
                }
            }
        }

        /// <summary>
        /// Owns the TCP socket to the relay, the encrypted message sender and receiver built from
        /// the session key, and the map of active streams. A send failure is stored and signalled
        /// through ExceptionWaitHandle, which wakes the connector loop.
        /// </summary>
        private class Tunnel : IDisposable
        {
            private readonly AutoResetEvent _exceptionEvent = new AutoResetEvent(false);
            private readonly CancellationToken _cancellationToken;
            private readonly CancellationTokenSource _cancellationTokenSource;
            private readonly TunnelConnectionConfiguration _config;
            private readonly MediaSharingServiceConnector _connector;
            private readonly byte[] _encodingKey;
            private readonly MediaSharingServiceEncryptionType _encryptionType;
            private readonly Socket _socket;
            private readonly SocketMessageSender _messageSender;
            private readonly SocketMessageReceiver _messageReceiver;

            private bool _disposed;
            /// <summary>
            /// Guarded by lock(this). Dispose swaps it for an empty map.
            /// </summary>
            private Dictionary<Guid, Stream> _streamMap = new Dictionary<Guid, Stream>();

            public Tunnel(MediaSharingServiceConnector connector, TunnelConnectionConfiguration config,
                MediaSharingServiceEncryptionType encryptionType, byte[] encodingKey,
                CancellationToken cancellationToken)
            {
                _socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
                _connector = connector;
                _config = config;
                _encryptionType = encryptionType;
                _encodingKey = encodingKey;
                // Linked, so cancelling the connector stops the tunnel, and disposing the tunnel
                // stops its pinger without cancelling the connector.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                _cancellationToken = _cancellationTokenSource.Token;

                var statistic = new CommunicationStatistic(null);
                var logger = new ServerLogger();
                _messageReceiver = new SocketMessageReceiver(_socket, _encryptionType, _encodingKey,
                    statistic, logger, _cancellationToken);
                _messageSender = new SocketMessageSender(_socket, _encryptionType, _encodingKey,
                    statistic);
            }

            public EndPoint RemoteEndPoint { get; private set; }
            public WaitHandle ExceptionWaitHandle => _exceptionEvent;
            public Exception TunnelException { get; private set; }

            public void Dispose()
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;

                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();

                // Swaps under the lock and disposes outside it. Each Stream.Dispose calls
                // RemoveStream, which locks again and finds only the new empty map, so the
                // dictionary being enumerated is never changed.
                var streamMap = new Dictionary<Guid, Stream>();
                lock (this)
                {
                    var tempMap = _streamMap;
                    _streamMap = streamMap;
                    streamMap = tempMap;
                }
                foreach (var pair in streamMap)
                {
                    // Dispose Stream instance will call tunnel.RemoveStream
                    // We should disconnect all streams before dispose the tunnel.
                    pair.Value?.Dispose();
                }

                // Closed after the streams so their last notifications are attempted first.
                _socket.Dispose();
            }

            /// <summary>
            /// The prehash order is timestamp, then method, then path. For example, timestamp T
            /// gives "TGET/v1/media_sharing_server/session".
            /// </summary>
            public static string CalcHmacSHA256(string timeStamp, string requestPath, string requestMethod, string secretKey)
            {
                return CalcHmacSHA256(timeStamp + requestMethod + requestPath, secretKey);
            }

            /// <summary>
            /// Key and message are ASCII-encoded. The 32-byte hash comes back as a 44-character
            /// Base64 string.
            /// </summary>
            public static string CalcHmacSHA256(string prehashString, string secretKey)
            {
                using (var hmac = new HMACSHA256(Encoding.ASCII.GetBytes(secretKey)))
                {
                    var bytes = Encoding.ASCII.GetBytes(prehashString);
                    return Convert.ToBase64String(hmac.ComputeHash(bytes));
                }
            }

            /// <summary>
            /// Steps run in a fixed order: TCP connect, a signed plaintext handshake, a wait for
            /// HandshakeResponse, the encrypted ServerSocketConnect, then the pinger. Any failure
            /// throws to the connector loop, which ends that pass.
            /// </summary>
            public async Task Connect(ConnectionInfo connectionInfo, MediaSharingServerSessionData session)
            {
                await SocketHelper.ConnectAsync(_socket, connectionInfo.Host, connectionInfo.Port, _cancellationToken);

                RemoteEndPoint = _socket.RemoteEndPoint;
                var socketHost = RemoteEndPoint.ToString();

                // Handshake request
                var handshakeRequest = new HandshakeRequestMessage()
                {
                    SessionId = session.SessionId,
                    ConnectionId = Guid.NewGuid().ToString(),
                    TimeStamp = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture)
                };
                // Session id, connection id and timestamp are joined with no separators and signed
                // with the session key.
                var prehashString = $"{handshakeRequest.SessionId}{handshakeRequest.ConnectionId}{handshakeRequest.TimeStamp}";
                var signature = CalcHmacSHA256(prehashString, session.EncodingKey);
                handshakeRequest.Signature = signature;

                Logger.Info($"Send handshake to MediaSharing service on {socketHost}.");
                // The handshake goes out with SendJsonMessage, unlike every later message, which
                // uses the encrypted path.
                SendJsonMessage(MediaSharingServiceShared.JsonSerializer.Serialize(handshakeRequest));

                var responseMessage = (await _messageReceiver.ReceiveMessageAsync())._message;
                if (responseMessage == null || responseMessage.Type != Message.MessageType.HandshakeResponse)
                {
                    // ThrowError reports the error to the connector and then throws, which aborts
                    // Connect.
                    ThrowError(TunnelConnectionErrorType.MediaSharingServiceError, $"Failed to receive handshake response message from socket {socketHost}.");
                }

                var handshakeResponse = responseMessage as HandshakeResponseMessage;
                if (handshakeResponse.Result != HandshakeResultType.Success)
                {
                    ThrowError(TunnelConnectionErrorType.MediaSharingServiceError, $"Handshake with media sharing server on {connectionInfo.Host}:{connectionInfo.Port} failed. Error: \"{handshakeResponse.ResultMessage}\".");
                }

                // Send server connect message
                Logger.Info($"Send connect \"{_config.ServerId}\" server socket message to MediaSharing service on {socketHost}.");

                // Only each server's id and title are announced. Connection details stay local and
                // are used only when a stream is opened.
                var serversInfo = new List<CynotecServerInfo>();
                if (_config.ServersInfo != null)
                {
                    foreach (var serverConnectionInfo in _config.ServersInfo)
                    {
                        serversInfo.Add(new CynotecServerInfo
                        {
                            ServerId = serverConnectionInfo.ServerInfo.ServerId,
                            Title = serverConnectionInfo.ServerInfo.Title
                        });
                    }
                }

                var connectMessage = new ServerSocketConnectMessage
                {
                    ServerId = _config.ServerId,
                    ServersInfo = serversInfo.ToArray(),
                    Flags = _config.Flags,
                    LocalServerAddress = _socket.LocalEndPoint.ToString()
                };

                // Guid.Empty marks messages that belong to no stream.
                SendEncryptedJsonMessage(Guid.Empty, MediaSharingServiceShared.JsonSerializer.Serialize(connectMessage));

                // Starts only after a successful handshake and runs until the tunnel's token is
                // cancelled.
                Task.Run(PingRunner, _cancellationToken);
            }

            public Task<SocketMessageReceiver.ReceivedMessage> ReceiveMessageAsync()
            {
                return _messageReceiver.ReceiveMessageAsync();
            }

            /// <summary>
            /// The map entry is added before Connect starts, so data for this id already finds the
            /// stream. A duplicate id makes Dictionary.Add throw, and the connector's catch ends
            /// the pass.
            /// </summary>
            public void ConnectStream(Guid streamGuid, CynotecServerInfo serverInfo, CynotecServiceType serviceType, ConnectionInfo cynotecServerConnectionInfo)
            {
                var stream = new Stream(this, streamGuid, serviceType, serverInfo, cynotecServerConnectionInfo);
                lock (this)
                {
                    _streamMap.Add(streamGuid, stream);
                }

                stream.Connect();
            }

            /// <summary>
            /// Removing first means the stream's own Dispose finds nothing left to remove.
            /// StreamDisconnected is sent even when the id was unknown.
            /// </summary>
            public void DisconnectStream(Guid streamGuid, string errorText)
            {
                RemoveStream(streamGuid)?.Dispose();

                PushStreamDisconnected(streamGuid, errorText);
            }

            public void ProcessStreamData(Guid streamGuid, byte[] streamData)
            {
                Stream stream = null;
                lock (this)
                {
                    // Looks up under the lock and enqueues outside it.
                    _streamMap.TryGetValue(streamGuid, out stream);
                }

                if (stream == null)
                {
                    var errorText = $"Unknown StreamId = {streamGuid}.";
                    Logger.Error(errorText);
                    PushStreamDisconnected(streamGuid, errorText);
                    return;
                }

                stream.ProcessData(streamData);
            }

            public void PushStreamConnected(Guid streamGuid)
            {
                Logger.Info($"Send connected stream message. StreamId = {streamGuid}");

                var streamConnectedMessage = new StreamConnectedMessage()
                {
                    StreamId = streamGuid
                };

                SendEncryptedJsonMessage(streamGuid, MediaSharingServiceShared.JsonSerializer.Serialize(streamConnectedMessage));
            }

            public void PushStreamData(Guid streamGuid, byte[] streamData)
            {
                Logger.Info($"Send data message to MediaSharing service. StreamId = {streamGuid}");

                var streamDataMessage = new StreamDataMessage()
                {
                    StreamId = streamGuid,
                    DataSize = streamData.Length
                };

                // The payload travels as the message's attached data, and DataSize gives its
                // length.
                SendEncryptedJsonMessage(streamGuid, MediaSharingServiceShared.JsonSerializer.Serialize(streamDataMessage), streamData);
            }

            public void PushStreamDisconnected(Guid streamGuid, string errorText)
            {
                Logger.Info($"Send disconnected stream message. StreamId = {streamGuid}");

                var streamDisconnectedMessage = new StreamDisconnectedMessage()
                {
                    StreamId = streamGuid,
                    Error = errorText
                };

                SendEncryptedJsonMessage(streamGuid, MediaSharingServiceShared.JsonSerializer.Serialize(streamDisconnectedMessage));
            }

            /// <summary>
            /// Returns null when the id is absent. DisconnectStream and Stream.Dispose both call
            /// this, and only the first caller receives the stream.
            /// </summary>
            public Stream RemoveStream(Guid streamGuid)
            {
                Stream stream = null;
                lock (this)
                {
                    if (_streamMap.TryGetValue(streamGuid, out stream))
                    {
                        _streamMap.Remove(streamGuid);
                    }
                }

                return stream;
            }

            public void SetError(TunnelConnectionErrorType errorType, string errorMessage = "")
            {
                // Logs locally, then lets the connector's change check decide whether the handler
                // is notified.
                Logger.Error(errorMessage);
                _connector.SetError(errorType, errorMessage);
            }

            public void ThrowError(TunnelConnectionErrorType errorType, string errorMessage = "")
            {
                SetError(errorType, errorMessage);
                throw new Exception(errorMessage);
            }

            /// <summary>
            /// The first ping goes out at once, then one follows each SocketPingTimeout. A send
            /// failure, already signalled by SetTunnelException, or cancellation of the delay ends
            /// the loop through the catch.
            /// </summary>
            private async void PingRunner()
            {
                while (!_cancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        var message = new PingSocketMessage();
                        var jsonMessage = MediaSharingServiceShared.JsonSerializer.Serialize(message);
                        SendEncryptedJsonMessage(Guid.Empty, jsonMessage);

                        await Task.Delay(SocketPingTimeout, _cancellationToken);
                    }
                    catch
                    {
                        return;
                    }
                }
            }

            /// <summary>
            /// A failure is recorded and signalled before it is rethrown, so the connector loop
            /// wakes at index 2 even when the failed send ran on another thread.
            /// </summary>
            private void SendEncryptedJsonMessage(Guid streamGuid, string json, byte[] data = null)
            {
                try
                {
                    _messageSender.SendEncryptedJsonMessage(streamGuid, json, data);
                }
                catch (Exception exception)
                {
                    SetTunnelException(exception);
                    throw;
                }
            }

            private void SendJsonMessage(string json)
            {
                try
                {
                    _messageSender.SendJsonMessage(json);
                }
                catch (Exception exception)
                {
                    SetTunnelException(exception);
                    throw;
                }
            }

            /// <summary>
            /// Stores the exception under the lock, then sets the auto-reset event that the
            /// connector's WaitAny watches.
            /// </summary>
            private void SetTunnelException(Exception exception)
            {
                lock (this)
                {
                    TunnelException = exception;
                }

                _exceptionEvent.Set();
            }
        }
    }
}
