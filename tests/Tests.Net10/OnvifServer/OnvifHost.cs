/*
 * Hosts the ONVIF server component in process for tests, wiring an IOnvifServerManager proxy to
 * the created RpcObject and routing the object's callbacks back into this class. The constructor
 * configures one device on a free loopback port with one channel and sets that channel's stream
 * parameters. Tests then post SOAP requests with Call, optionally adding a header built by
 * UsernameToken. The component's lookups are answered by FindUser and OnRequestServerRecordings
 * from the mutable Users and Recordings collections. Dispose terminates the RpcObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using OnvifServer;
using Ri.Rpc.Managed;

namespace Tests.OnvifServer
{
    /// <summary>
    /// Plays the server process that loads 011: creates its RpcObject through RpcFactory with an
    /// in-process transport and answers its callbacks (users by digest HA1, recordings). One
    /// virtual device listens on 127.0.0.1; Call sends an ONVIF client's SOAP 1.2 request.
    /// </summary>
    public sealed class OnvifHost : IDisposable, IOnvifServerManagerEventHandler
    {
        public static readonly XNamespace Tt = "http://www.onvif.org/ver10/schema";
        public static readonly XNamespace Tds = "http://www.onvif.org/ver10/device/wsdl";
        public static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// Owns the component under test; it is also cast to an IRpcTransport so manager requests
        /// can be fed into it.
        /// </summary>
        private readonly Ri.ProcessRpc.IRpcObject _rpcObject;

        public OnvifHost()
        {
            // hostCore dispatches the object's incoming callbacks. The stub for this instance sits
            // under group Guid.Empty, the same group the manager proxy uses.
            var hostCore = new RpcCore();
            hostCore.RegisterGlobalStub(Guid.Empty, Stub_IOnvifServerManagerEventHandler.CreateStub(this));
            // The object's outgoing calls go through this Transport into hostCore.CallMethod.
            _rpcObject = new RpcFactory().CreateRpcObject(new Transport(hostCore.CallMethod));
            // Manager requests pass through RpcRemoteCore into the object's own CallMethod, the
            // reverse direction of the transport above.
            Manager = Proxy_IOnvifServerManager.CreateProxy(Guid.Empty, new RpcRemoteCore(new Transport(((Ri.ProcessRpc.IRpcTransport)_rpcObject).CallMethod)));
            Port = FreePort();
            // Device id 1 is both the configuration key and the server id that
            // SetChannelsParameters addresses next; channel key 0 matches ChannelId 0 in Device.
            Configure(new Dictionary<int, ServerConfiguration> { [1] = Device(1, Port) });
            Manager.SetChannelsParameters(1, new Dictionary<int, ChannelParameters>
            {
                [0] = new ChannelParameters
                {
                    MainVideoParameters = new VideoParameters { Width = 1920, Height = 1080, Framerate = 25, VideoCodecIANA = "H264" },
                    SubstreamVideoParameters = new VideoParameters { Width = 640, Height = 360, Framerate = 25, VideoCodecIANA = "H264" },
                    AudioParameters = new AudioParameters { ChannelNumber = 1, AudioCodecIANA = "G711-0", SampleRateHz = 8000 },
                },
            });
        }

        public IOnvifServerManager Manager { get; }
        public int Port { get; }
        public Dictionary<string, string> Users { get; } = new Dictionary<string, string> { ["admin"] = "secret" };
        public List<RecordingData> Recordings { get; } = new List<RecordingData>();

        /// <summary>
        /// Binding port 0 lets the OS choose a free port, which is read and then released. The port
        /// is free only at that moment, so another socket could take it before the device binds.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static ServerConfiguration Device(int id, int port, string model = "Virtual camera") => new ServerConfiguration
        {
            IsEnabled = true,
            ProductVersion = "1.0.0.0",
            ResourceId = id,
            DeviceName = "Device " + id,
            ListeningAddressIPv4 = "127.0.0.1",
            ListenPort = port,
            UserName = "admin",
            Password = "secret",
            Channels = new List<DeviceChannelConfiguration>
            {
                new DeviceChannelConfiguration { ChannelId = 0, ChannelName = "Gate", MainStreamRtspPath = "/live/0", MainStreamRtspPort = 8554, SubStreamRtspPath = "/live/0s", SubStreamRtspPort = 8555, SourceIdentifier = "Camera-1" },
            },
            DeviceInformation = new DeviceInformation { Manufacturer = "Maker", Model = model, FirmwareVersion = "2.1", SerialNumber = "SN" + id, HardwareId = "HW" },
        };

        /// <summary>
        /// Sends the configuration and waits until every listed device exists and its listener takes
        /// connections: a device is listed as soon as it is created, before its listener thread has
        /// bound the port.
        /// </summary>
        public void Configure(Dictionary<int, ServerConfiguration> configuration)
        {
            Manager.UpdateConfiguration(configuration);
            // Sorted key sets are compared so dictionary order is irrelevant, and devices dropped
            // from the configuration must also vanish from the status.
            WaitFor(() => Manager.GetDeviceStatus().Keys.OrderBy(k => k).SequenceEqual(configuration.Keys.OrderBy(k => k))
                && configuration.Values.All(device => Accepts(device.ListenPort)));
        }

        /// <summary>
        /// A successful connect, closed at once by the using, counts as listening. Any
        /// SocketException, such as a refused connection, counts as not yet ready.
        /// </summary>
        private static bool Accepts(int port)
        {
            try
            {
                using var client = new TcpClient();
                client.Connect(IPAddress.Loopback, port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the condition before the deadline, so a condition that already holds returns at
        /// once. Otherwise it polls every 20 ms and throws TimeoutException once the given number
        /// of seconds has passed.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException();
                Thread.Sleep(20);
            }
        }

        /// <summary>POSTs a SOAP 1.2 envelope with WS-Addressing Action and To headers, answering a digest challenge with the given user.</summary>
        public (HttpStatusCode Status, XDocument Reply) Call(string path, string action, string body, string user = "admin", string password = "secret", string securityHeader = null, int? port = null)
        {
            var url = $"http://127.0.0.1:{port ?? Port}{path}";
            // A null securityHeader interpolates as nothing, leaving only the Action and To
            // headers.
            var envelope = $@"<s:Envelope xmlns:s=""http://www.w3.org/2003/05/soap-envelope"" xmlns:a=""http://www.w3.org/2005/08/addressing""><s:Header><a:Action s:mustUnderstand=""1"">{action}</a:Action><a:To s:mustUnderstand=""1"">{url}</a:To>{securityHeader}</s:Header><s:Body>{body}</s:Body></s:Envelope>";
            var handler = new HttpClientHandler();
            // With user null no credentials are set, so a digest challenge goes unanswered and
            // tests see the unauthenticated reply.
            if (user != null)
                handler.Credentials = new NetworkCredential(user, password);
            using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(15) };
            var content = new StringContent(envelope, Encoding.UTF8);
            // The SOAP 1.2 media type is set explicitly, replacing the text/plain type
            // StringContent would send.
            content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/soap+xml; charset=utf-8");
            // The method is synchronous, so it blocks on the request and on reading the body.
            using var response = client.PostAsync(url, content).Result;
            var text = response.Content.ReadAsStringAsync().Result;
            // An empty or whitespace body gives a null Reply instead of an XML parse error.
            return (response.StatusCode, string.IsNullOrWhiteSpace(text) ? null : XDocument.Parse(text));
        }

        /// <summary>A WS-Security UsernameToken header with PasswordDigest, as ONVIF clients send it.</summary>
        public static string UsernameToken(string user, string password)
        {
            var nonce = RandomNumberGenerator.GetBytes(16);
            var created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            // The digest is Base64(SHA1(nonce bytes followed by the UTF-8 bytes of created +
            // password)), and the same nonce and created values go into the header.
            var digest = Convert.ToBase64String(SHA1.HashData(nonce.Concat(Encoding.UTF8.GetBytes(created + password)).ToArray()));
            return $@"<wsse:Security xmlns:wsse=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd"" xmlns:wsu=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd""><wsse:UsernameToken><wsse:Username>{user}</wsse:Username><wsse:Password Type=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest"">{digest}</wsse:Password><wsse:Nonce EncodingType=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary"">{Convert.ToBase64String(nonce)}</wsse:Nonce><wsu:Created>{created}</wsu:Created></wsse:UsernameToken></wsse:Security>";
        }

        public void OnStatusUpdated() { }

        public void OnMotionDataUpdated(MotionData motionData) { }

        /// <summary>
        /// Hands out the live Recordings list, so entries a test adds show up in the next answer.
        /// </summary>
        public void OnRequestServerRecordings(int serverId, out List<RecordingData> recordingDataArray) => recordingDataArray = Recordings;

        /// <summary>
        /// Returns false for a null or unknown user name; userId is 0 in every case.
        /// </summary>
        public bool FindUser(int serverId, string userName, out int userId, out string ha1)
        {
            userId = 0;
            ha1 = null;
            if (userName == null || !Users.TryGetValue(userName, out var password))
                return false;
            // HA1 is the lowercase hex MD5 of "user:CMSSystem:password" in the digest HA1 form.
            // For admin/secret that is MD5("admin:CMSSystem:secret").
            ha1 = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes($"{userName}:CMSSystem:{password}"))).ToLowerInvariant();
            return true;
        }

        public void Dispose() => _rpcObject.Terminate();

        /// <summary>
        /// Adapts a delegate to both transport interfaces, so one class serves the callback
        /// direction and the request direction.
        /// </summary>
        private class Transport : Ri.ProcessRpc.IRpcTransport, IRpcCoreTransport
        {
            private readonly Func<ReadOnlyMemory<byte>, ReadOnlyMemory<byte>> _call;
            public Transport(Func<ReadOnlyMemory<byte>, ReadOnlyMemory<byte>> call) => _call = call;
            public ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input) => _call(input);
        }
    }
}
