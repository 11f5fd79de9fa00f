// Stand-in for the cloud Media Sharing service and its relay, which are the maker's cloud services
// and can't be had here. It answers the two REST calls of 008 (relay address; session, with the
// HMAC-signed headers checked against the API keys it is given), and runs the relay's TCP side with
// 022's own protocol classes: handshake (signature checked against the session's key), server
// socket connect, ping/pong, and relay streams (connect, data both ways, disconnect), AES-encrypted
// as 022 does. Everything listens on 127.0.0.1 only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MediaSharingServiceShared;
using MediaSharingServiceShared.Helpers;
using MediaSharingServiceShared.Messages;

namespace MediaSharingServiceStandIn
{
    public class CloudMediaSharingService : IDisposable
    {
        private const MediaSharingServiceEncryptionType EncryptionType = MediaSharingServiceEncryptionType.SHA256_128;

        private readonly IDictionary<string, string> _serverKeys;
        private readonly HttpListener _httpListener = new HttpListener();
        private readonly TcpListener _relayListener = new TcpListener(IPAddress.Loopback, 0);
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly ConcurrentDictionary<string, SessionResponseData> _sessions = new ConcurrentDictionary<string, SessionResponseData>();
        private readonly List<Tunnel> _tunnels = new List<Tunnel>();
        private int _handshakeCount;
        private int _pingCount;

        /// <param name="serverKeys">API key to secret key of each CYNOTEC server that may connect.</param>
        public CloudMediaSharingService(IDictionary<string, string> serverKeys)
        {
            _serverKeys = serverKeys;
        }

        /// <summary>Where the service is reached (the MediaSharingServiceUrl of 008's configuration).</summary>
        public string Url { get; private set; }

        public TextWriter Log { get; set; } = TextWriter.Null;

        /// <summary>Successful relay handshakes so far.</summary>
        public int HandshakeCount => Volatile.Read(ref _handshakeCount);

        public int PingCount => Volatile.Read(ref _pingCount);

        /// <summary>Tunnels whose server socket is connected now.</summary>
        public int ConnectedTunnelCount
        {
            get { lock (_tunnels) return _tunnels.Count(t => t.ServerSocket != null); }
        }

        public void Start()
        {
            _relayListener.Start();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int httpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{httpPort}";
            _httpListener.Prefixes.Add(Url + "/");
            _httpListener.Start();
            Task.Run(HttpLoop);
            Task.Run(RelayLoop);
        }

        public void Dispose()
        {
            _cancellation.Cancel();
            _httpListener.Close();
            _relayListener.Stop();
            DropConnections();
        }

        /// <summary>Closes every tunnel socket, as a relay going down does.</summary>
        public void DropConnections()
        {
            Tunnel[] tunnels;
            lock (_tunnels) tunnels = _tunnels.ToArray();
            foreach (var tunnel in tunnels)
                tunnel.Socket.Dispose();
        }

        /// <summary>Asks the tunnel that serves the given CYNOTEC server to open a stream to one of its services.</summary>
        public async Task<RelayStream> OpenStreamAsync(Guid cynotecServerId, CynotecServiceType serviceType, TimeSpan timeout)
        {
            Tunnel tunnel;
            lock (_tunnels)
                tunnel = _tunnels.LastOrDefault(t => t.ServerSocket?.ServersInfo?.Any(s => s.ServerId == cynotecServerId) == true);
            if (tunnel == null)
                throw new InvalidOperationException($"No tunnel serves the CYNOTEC server {cynotecServerId}.");

            var stream = new RelayStream(tunnel, Guid.NewGuid());
            tunnel.Streams[stream.StreamId] = stream;
            tunnel.Send(new ConnectStreamMessage { ServerId = cynotecServerId, ServiceType = serviceType, StreamId = stream.StreamId });
            var done = await Task.WhenAny(stream.ConnectedTask, stream.DisconnectedTask, Task.Delay(timeout));
            if (done != stream.ConnectedTask)
                throw new IOException(done == stream.DisconnectedTask ? "Stream refused: " + stream.DisconnectedTask.Result : "Stream not connected in time.");
            return stream;
        }

        private async Task HttpLoop()
        {
            while (!_cancellation.IsCancellationRequested)
            {
                HttpListenerContext context;
                try { context = await _httpListener.GetContextAsync(); }
                catch { return; }
                try { Answer(context); }
                catch (Exception ex) { Log.WriteLine("stand-in: " + ex.Message); }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            int status;
            string body;
            if (path == "/v1/media_sharing_service/address")
            {
                var port = ((IPEndPoint)_relayListener.LocalEndpoint).Port;
                status = 200;
                body = JsonSerializer.Serialize(new AddressResponseData { Address = "127.0.0.1", Port = port, Url = Url });
            }
            else if (path == "/v1/media_sharing_server/session")
            {
                (status, body) = CreateSession(request);
            }
            else
            {
                (status, body) = (404, "Not found.");
            }
            Log.WriteLine($"stand-in: {request.HttpMethod} {path} -> {status}");
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = status == 200 ? "application/json" : "text/plain";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private (int, string) CreateSession(HttpListenerRequest request)
        {
            var apiKey = request.Headers["ServerApiKey"];
            if (apiKey == null || !_serverKeys.TryGetValue(apiKey, out var secretKey))
                return (400, "Unknown server API key.");
            var timeStamp = request.Headers["TimeStamp"] ?? "";
            if (request.Headers["AccessSign"] != Sign(timeStamp + request.HttpMethod + request.Url.AbsolutePath, secretKey))
                return (400, "Wrong access signature.");
            if (request.Headers["EncryptionType"] != ((int)EncryptionType).ToString())
                return (400, "Unsupported encryption type.");

            var session = new SessionResponseData
            {
                SessionId = Guid.NewGuid().ToString("N"),
                ValidUntil = DateTime.UtcNow.AddHours(1),
                EncodingKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)),
            };
            _sessions[session.SessionId] = session;
            return (200, JsonSerializer.Serialize(session));
        }

        internal static string Sign(string text, string key)
        {
            using (var hmac = new HMACSHA256(Encoding.ASCII.GetBytes(key)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(text)));
        }

        private async Task RelayLoop()
        {
            while (!_cancellation.IsCancellationRequested)
            {
                Socket socket;
                try { socket = await _relayListener.AcceptSocketAsync(); }
                catch { return; }
                var tunnel = new Tunnel(this, socket);
                lock (_tunnels) _tunnels.Add(tunnel);
                _ = Task.Run(async () =>
                {
                    try { await ServeTunnel(tunnel); }
                    catch (Exception ex) { Log.WriteLine("stand-in: tunnel closed: " + ex.Message); }
                    finally
                    {
                        lock (_tunnels) _tunnels.Remove(tunnel);
                        socket.Dispose();
                        foreach (var stream in tunnel.Streams.Values)
                            stream.SetDisconnected("Tunnel closed.");
                    }
                });
            }
        }

        private async Task ServeTunnel(Tunnel tunnel)
        {
            var statistic = new CommunicationStatistic(null);
            var logger = new Logger(Log);
            var handshakeReceiver = new SocketMessageReceiver(tunnel.Socket, EncryptionType, null, statistic, logger, _cancellation.Token);
            var handshake = (await handshakeReceiver.ReceiveMessageAsync(64 * 1024))?._message as HandshakeRequestMessage;
            if (handshake == null)
                return;

            var plainSender = new SocketMessageSender(tunnel.Socket, EncryptionType, null, statistic);
            HandshakeResultType result = HandshakeResultType.Success;
            SessionResponseData session = null;
            if (handshake.SessionId == null || !_sessions.TryGetValue(handshake.SessionId, out session))
                result = HandshakeResultType.InvalidSession;
            else if (handshake.Signature != Sign(handshake.SessionId + handshake.ConnectionId + handshake.TimeStamp, session.EncodingKey))
                result = HandshakeResultType.InvalidSignature;
            plainSender.SendJsonMessage(JsonSerializer.Serialize(new HandshakeResponseMessage { Result = result, ResultMessage = result.ToString() }));
            Log.WriteLine($"stand-in: relay handshake {result}");
            if (result != HandshakeResultType.Success)
                return;
            Interlocked.Increment(ref _handshakeCount);

            var key = Encoding.ASCII.GetBytes(session.EncodingKey);
            tunnel.Sender = new SocketMessageSender(tunnel.Socket, EncryptionType, key, statistic);
            var receiver = new SocketMessageReceiver(tunnel.Socket, EncryptionType, key, statistic, logger, _cancellation.Token);
            while (true)
            {
                var received = await receiver.ReceiveMessageAsync();
                if (received == null)
                    return;
                switch (received._message)
                {
                    case ServerSocketConnectMessage connect:
                        tunnel.ServerSocket = connect;
                        Log.WriteLine($"stand-in: server {connect.ServerId} connected with {connect.ServersInfo?.Length ?? 0} CYNOTEC server(s)");
                        tunnel.Send(new ServerSocketConnectedMessage { ServerId = connect.ServerId });
                        break;
                    case PingSocketMessage _:
                        Interlocked.Increment(ref _pingCount);
                        tunnel.Send(new PongSocketMessage());
                        break;
                    case StreamConnectedMessage connected:
                        tunnel.Find(connected.StreamId)?.SetConnected();
                        break;
                    case StreamDisconnectedMessage disconnected:
                        tunnel.Find(disconnected.StreamId)?.SetDisconnected(disconnected.Error);
                        break;
                    case StreamDataMessage data:
                        tunnel.Find(data.StreamId)?.AddData(received._data);
                        break;
                    default:
                        Log.WriteLine($"stand-in: unexpected {received._message.Type}");
                        break;
                }
            }
        }

        private class Logger : ILogger
        {
            private readonly TextWriter _log;

            public Logger(TextWriter log) => _log = log;

            public void Info(string text) => _log.WriteLine("stand-in: " + text);

            public void Error(string text) => _log.WriteLine("stand-in: " + text);
        }

        internal class Tunnel
        {
            public Tunnel(CloudMediaSharingService service, Socket socket)
            {
                Service = service;
                Socket = socket;
            }

            public CloudMediaSharingService Service { get; }
            public Socket Socket { get; }
            public SocketMessageSender Sender { get; set; }
            public ServerSocketConnectMessage ServerSocket { get; set; }
            public ConcurrentDictionary<Guid, RelayStream> Streams { get; } = new ConcurrentDictionary<Guid, RelayStream>();

            public RelayStream Find(Guid streamId) => Streams.TryGetValue(streamId, out var stream) ? stream : null;

            public void Send(Message message, byte[] data = null)
            {
                Sender.SendEncryptedJsonMessage(Guid.Empty, JsonSerializer.Serialize(message), data);
            }
        }
    }

    /// <summary>One relay stream, as a client of the cloud service would use it.</summary>
    public class RelayStream
    {
        private readonly CloudMediaSharingService.Tunnel _tunnel;
        private readonly TaskCompletionSource<bool> _connected = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private readonly TaskCompletionSource<string> _disconnected = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        private readonly MemoryStream _received = new MemoryStream();
        private readonly SemaphoreSlim _dataArrived = new SemaphoreSlim(0);

        internal RelayStream(CloudMediaSharingService.Tunnel tunnel, Guid streamId)
        {
            _tunnel = tunnel;
            StreamId = streamId;
        }

        public Guid StreamId { get; }

        internal Task ConnectedTask => _connected.Task;

        /// <summary>Completes with the error text when the tunnel reports the stream disconnected.</summary>
        public Task<string> DisconnectedTask => _disconnected.Task;

        public void Send(byte[] data)
        {
            _tunnel.Send(new StreamDataMessage { StreamId = StreamId, DataSize = data.Length }, data);
        }

        /// <summary>Waits until count bytes came back through the tunnel, and returns them.</summary>
        public async Task<byte[]> ReceiveAsync(int count, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                lock (_received)
                {
                    if (_received.Length >= count)
                    {
                        var all = _received.ToArray();
                        _received.SetLength(0);
                        _received.Write(all, count, all.Length - count);
                        return all.Take(count).ToArray();
                    }
                }
                var left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || !await _dataArrived.WaitAsync(left))
                    throw new TimeoutException($"Fewer than {count} bytes came back in time.");
            }
        }

        public void Close()
        {
            _tunnel.Send(new DisconnectStreamMessage { StreamId = StreamId });
        }

        internal void SetConnected() => _connected.TrySetResult(true);

        internal void SetDisconnected(string error) => _disconnected.TrySetResult(error ?? "");

        internal void AddData(byte[] data)
        {
            if (data == null)
                return;
            lock (_received) _received.Write(data, 0, data.Length);
            _dataArrived.Release();
        }
    }
}
