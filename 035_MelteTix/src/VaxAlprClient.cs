/*
 * Wraps one TCP socket that receives LPR data. The expected sequence is Open, then Read with a
 * wait handle, a wait on that handle, then TakeData, with Read and TakeData repeated for each
 * chunk. Read keeps at most one asynchronous receive outstanding and signals the handle when it
 * completes. TakeData gathers that receive's bytes, plus whatever the socket holds at that moment,
 * into a shared buffer and hands the buffer over. All socket, buffer and request state is touched
 * under one lock, while connect waits and socket closing happen outside it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OnvifPluginHelpers;
using CYNOTECManagedDevices;

namespace MelteTix
{
    internal class VaxAlprClient : IDisposable
    {
        /// <summary>
        /// False when no socket exists; otherwise the socket's last known connection state.
        /// </summary>
        public bool Opened { get { lock (_lock) { return _socket?.Connected ?? false; } } }
        protected IOnvifPluginCallBack Callback { get { lock (_lock) { return _callback; } }}

        public VaxAlprClient(int bufferSize, IOnvifPluginCallBack callback)
        {
            lock (_lock)
            {
                // A non-positive size keeps the 4096-byte default for receive buffers.
                if (0 < bufferSize) _bufferSize = bufferSize;
                _callback = callback;
            }
        }

        /// <summary>
        /// Connects asynchronously and waits on completion, cancellation or timeout. Cancellation
        /// throws OperationCanceledException and timeout throws TimeoutException. The socket is
        /// created once and reused across calls; one left unconnected by an earlier call is replaced.
        /// </summary>
        public void Open(string host, int port, CancellationToken cancellationToken, int timeout)
        {
            Callback?.Trace(null, "Connecting to {0}:{1}...", host, port);

            // Both the event and the args are disposed when Open returns, whether it succeeds or
            // throws.
            using (var e = new AutoResetEvent(false))
            using (var args = CreateSocketConnectArgs(host, port, e))
            {
                var connected = false;
                lock(_lock)
                {
                    // A still-connected socket is reused. Otherwise the old one is closed and any
                    // outstanding read request dropped, because that request belongs to the old
                    // socket.
                    if (_socket == null || !_socket.Connected)
                    {
                        _socket?.Close();
                        _readRequest = null;
                        _socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                        _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                    }
                    // ConnectAsync returns false when it finished synchronously. The Completed
                    // event is then not raised, so the result is checked here instead of waited
                    // for.
                    if (!_socket.ConnectAsync(args))
                    {
                        connected = CheckConnected(args);
                    }
                }

                if (!connected)
                {
                    // The wait runs outside the lock, so Read, TakeData and Close aren't blocked
                    // while connecting. Index 0 means the connect completed, 1 means cancellation,
                    // and WaitTimeout means the timeout ran out.
                    var index = WaitHandle.WaitAny(new WaitHandle[] { e, cancellationToken.WaitHandle }, timeout);
                    if (index == 0)
                    {
                        connected = CheckConnected(args);
                    }
                    else
                    {
                        // The pending attempt is cancelled before either exception is thrown.
                        Socket.CancelConnectAsync(args);
                        if (1 == index) cancellationToken.ThrowIfCancellationRequested();
                        else if (WaitHandle.WaitTimeout == index) throw new TimeoutException("VaxALPR connection has timed out");
                    }
                }
                if (connected) Callback?.Debug(null, "VaxALPR client connected");
            }
        }

        public void Close()
        {
            Socket socket = null;
            lock (_lock)
            {
                // The socket is detached under the lock and closed outside it. Bytes already in
                // the shared buffer stay and are returned by the next TakeData.
                socket = _socket;
                _readRequest = null;
                _socket = null;
            }
            var wasConnected = false;
            if (socket != null)
            {
                try
                {
                    wasConnected = socket.Connected;
                    socket.Close();
                }
                catch
                {
                    wasConnected = false;
                }
            }
            if (wasConnected) Callback?.Debug(null, "VaxALPR client disconnected");
        }

        public void Read(EventWaitHandle handle)
        {
            var pending = false;
            lock (_lock)
            {
                if (_socket != null)
                {
                    // While a receive is outstanding no new one starts and the new handle is not
                    // registered; the handle from the earlier Read is the one that gets signalled.
                    if (_readRequest == null)
                    {
                        var request = new ReadRequest(_bufferSize);
                        // On completion OnReceiveCompleted signals the handle passed in as the
                        // async state.
                        request.Result = _socket.BeginReceive(request.Data, 0, request.Data.Length, SocketFlags.None, new AsyncCallback(OnReceiveCompleted), handle);
                        _readRequest = request;
                    }
                    else pending = true;
                }
            }
            if (!pending) Callback?.Trace(null, "Requesting to read data from VaxALPR");
            else Callback?.Debug(null, "Read request pending");
        }

        public byte[] TakeData()
        {
            int readDataSize = 0;
            int availableDataBeforeRead = 0;
            var pendingRead = false;
            byte[] data = null;
            lock (_lock)
            {
                if (_socket?.Connected ?? false)
                {
                    if (_readRequest?.Result != null)
                    {
                        // A finished receive is ended and its bytes appended. A zero-byte receive,
                        // which a socket reports when the peer closes, appends nothing.
                        if (_readRequest.Result.IsCompleted)
                        {
                            var anyData = AppendDataToBuffer(_readRequest.Data, readDataSize = _socket.EndReceive(_readRequest.Result), _buffer);
                            _readRequest = null;
                        }
                        else pendingRead = true;
                    }

                    availableDataBeforeRead = _socket.Available;
                    // Then whatever the socket already holds is read synchronously in chunks of at
                    // most 4096 bytes, the temp buffer's size. For example, 10000 available bytes
                    // take reads of 4096, 4096 and 1808.
                    while (0 < _socket.Available)
                    {
                        var readSize = _socket.Available;
                        var tempSize = Math.Min(readSize, _tempBuffer.Length);
                        var anyData = AppendDataToBuffer(_tempBuffer, _socket.Receive(_tempBuffer, tempSize, SocketFlags.None), _buffer);
                    }
                }

                if (_buffer?.CanRead ?? false)
                {
                    // With a receive still running and nothing buffered, null is returned so the
                    // caller can wait again. Otherwise the buffer is copied out and emptied, which
                    // yields an empty array when nothing arrived. After Dispose the buffer is gone
                    // and the result is null.
                    if ((0 < _buffer.Length) || !pendingRead)
                    {
                        data = _buffer.ToArray();
                        _buffer.SetLength(0);
                    }
                }
            }
            if (0 < readDataSize || 0 < availableDataBeforeRead) Callback?.Trace(null, "{0} byte(s) has been received, {1} byte(s) available, {2} byte(s) taken", readDataSize, availableDataBeforeRead, data?.Length);
            else if (pendingRead) Callback?.Trace(null, "No data has been taken from abandoned read request");
            return data;
        }

        protected bool AppendDataToBuffer(byte[] data, int dataSize, MemoryStream buffer)
        {
            if (data != null && 0 < data.Length &&
                0 < dataSize &&
                buffer != null && buffer.CanWrite)
            {
                // Writes dataSize bytes, capped at the array length. It returns false without
                // writing for empty input, a non-positive size or an unwritable buffer.
                buffer.Write(data, 0, Math.Min(data.Length, dataSize));
                return true;
            }
            return false;
        }

        protected SocketAsyncEventArgs CreateSocketConnectArgs(string host, int port, AutoResetEvent completedEvent)
        {
            var args = new SocketAsyncEventArgs();
            args.RemoteEndPoint = GetIPEndPointFromHostName(host, port);
            args.UserToken = completedEvent;
            args.Completed += OnConnectCompleted;
            return args;
        }

        protected IPEndPoint GetIPEndPointFromHostName(string host, int port)
        {
            IPAddress[] hostAddresses = Dns.GetHostAddresses(host);
            // Only the first address DNS returns is used.
            if (hostAddresses.Length == 0) throw new ArgumentException("Unable to retrieve address from specified host name", nameof(host));
            return new IPEndPoint(hostAddresses[0], port);
        }

        protected bool CheckConnected(SocketAsyncEventArgs args)
        {
            if (SocketError.Success != args.SocketError) throw new SocketException((int)args.SocketError);
            // A success code alone is not enough; the connecting socket must also report itself
            // connected.
            if (!args.ConnectSocket.Connected) throw new Exception("Socket is not connected, but no errors found");
            return true;
        }

        /// <summary>
        /// Signals the AutoResetEvent that Open placed in UserToken. Any exception, including one
        /// from logging, is swallowed so none escapes the completion callback.
        /// </summary>
        protected void OnConnectCompleted(object sender, SocketAsyncEventArgs args)
        {
            try
            {
                Callback?.Trace(null, "Async connection request completed");
                (args.UserToken as AutoResetEvent)?.Set();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Signals the wait handle given to Read, swallowing any exception in the same way.
        /// </summary>
        protected void OnReceiveCompleted(IAsyncResult asyncResult)
        {
            try
            {
                Callback?.Trace(null, "Async receive request completed");
                (asyncResult.AsyncState as EventWaitHandle)?.Set();
            }
            catch
            {
            }
        }

        protected class ReadRequest
        {
            public byte[] Data { get; set; }
            public IAsyncResult Result { get; set; }

            public ReadRequest(int bufferSize)
            {
                // A non-positive size falls back to 4096 bytes.
                Data = new byte[(0 >= bufferSize) ? 4096 : bufferSize];
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            Socket _sockCopy = null;
            MemoryStream _bufferCopy = null;
            lock (_lock)
            {
                // A second Dispose returns at once. The first detaches the socket and buffer under
                // the lock and disposes them outside it.
                if (_disposed) return;
                _sockCopy = _socket;
                _bufferCopy = _buffer;
                _socket = null;
                _buffer = null;
                _disposed = true;
            }
            if (_sockCopy != null) _sockCopy.Dispose();
            if (_bufferCopy != null) _bufferCopy.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected readonly object _lock = new object();
        protected bool _disposed = false;
        protected Socket _socket = null;
        /// <summary>
        /// Accumulates received bytes between TakeData calls; null after Dispose.
        /// </summary>
        protected MemoryStream _buffer = new MemoryStream();
        protected int _bufferSize = 4096;
        /// <summary>
        /// A fixed 4096-byte scratch array for the synchronous drain in TakeData, independent of
        /// the configured receive size.
        /// </summary>
        protected byte[] _tempBuffer = new byte[4096];
        protected ReadRequest _readRequest = null;
        protected IOnvifPluginCallBack _callback = null;
    }
}
