/*
 * Hosts a tunnel connection manager for the tests. It starts a cloud media sharing service that
 * knows one API key, a loopback TCP listener that echoes back every byte on each accepted
 * connection, and an RPC object created by RpcFactory. Two in-process Transport instances link the
 * sides: calls the plugin makes on the event handler reach this class through the host's RpcCore,
 * and calls on Manager go through a proxy into the plugin's CallMethod. Statuses collects the
 * callbacks. Dispose terminates the RPC object unless Terminate already did, then stops the
 * service and the listener.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MediaSharingServiceShared;
using MediaSharingServiceStandIn;
using Ri.Rpc.Managed;
using TunnelConnection;

namespace Tests.TunnelConnection
{
    /// <summary>
    /// Plays the server process that loads 008: creates its RpcObject through RpcFactory with an
    /// in-process transport, talks to it over Ri RPC and records the status callbacks. The cloud is
    /// the stand-in, the local CYNOTEC service an echo listener.
    /// </summary>
    internal sealed class TunnelHost : IDisposable, ITunnelConnectionManagerEventHandler
    {
        /// <summary>
        /// Port 0 lets the system pick a free port. Configuration reads the chosen port from
        /// LocalEndpoint after Start has run in the constructor.
        /// </summary>
        private readonly TcpListener _echo = new TcpListener(IPAddress.Loopback, 0);

        public TunnelHost()
        {
            Service = new CloudMediaSharingService(new Dictionary<string, string> { ["api-key"] = "secret" });
            Service.Start();
            _echo.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    // Stop makes the pending accept throw, which ends the loop.
                    try { client = await _echo.AcceptTcpClientAsync(); } catch { return; }
                    // Each client gets its own task that copies its stream into itself, so bytes
                    // read are written back until the peer closes.
                    _ = Task.Run(() => client.GetStream().CopyToAsync(client.GetStream()));
                }
            });

            var hostCore = new RpcCore();
            // Registers this object under the empty GUID, so the plugin's event handler calls land
            // in OnStatusUpdated.
            hostCore.RegisterGlobalStub(Guid.Empty, Stub_ITunnelConnectionManagerEventHandler.CreateStub(this));
            RpcObject = new RpcFactory().CreateRpcObject(new Transport(hostCore.CallMethod));
            var plugin = (Ri.ProcessRpc.IRpcTransport)RpcObject;
            // The proxy targets object Guid.Empty and passes each call's bytes straight to the
            // plugin's CallMethod.
            Manager = Proxy_ITunnelConnectionManager.CreateProxy(Guid.Empty, new RpcRemoteCore(new Transport(plugin.CallMethod)));
        }

        public CloudMediaSharingService Service { get; }
        public Ri.ProcessRpc.IRpcObject RpcObject { get; }
        public ITunnelConnectionManager Manager { get; }
        public Guid CynotecServerId { get; } = Guid.NewGuid();
        public ConcurrentQueue<TunnelConnectionErrorInfo> Statuses { get; } = new ConcurrentQueue<TunnelConnectionErrorInfo>();

        /// <summary>
        /// Tests read the queue on their own thread while this is called through RPC, hence a
        /// concurrent queue.
        /// </summary>
        public void OnStatusUpdated(TunnelConnectionErrorInfo error) => Statuses.Enqueue(error);

        public void Configure(string apiKey = "api-key")
        {
            Manager.UpdateConfiguration(Configuration(apiKey));
        }

        public TunnelConnectionConfiguration Configuration(string apiKey = "api-key")
        {
            // Each call gets a fresh ServerId, while CynotecServerId stays fixed for the host.
            // Streams the tests open therefore match the single server entry below.
            return new TunnelConnectionConfiguration
            {
                IsEnabled = true,
                ServerId = Guid.NewGuid(),
                ServerApiKey = apiKey,
                ServerSecretKey = "secret",
                MediaSharingServiceUrl = Service.Url,
                ServersInfo = new List<ServerConnectionInfo>
                {
                    new ServerConnectionInfo
                    {
                        ServerInfo = new CynotecServerInfo { ServerId = CynotecServerId, Title = "test" },
                        ServiceConnectionInfos = new Dictionary<CynotecServiceType, ConnectionInfo>
                        {
                            [CynotecServiceType.Server] = new ConnectionInfo { Host = "127.0.0.1", Port = ((IPEndPoint)_echo.LocalEndpoint).Port },
                        },
                    },
                },
            };
        }

        /// <summary>
        /// Polls every 20 ms and throws TimeoutException once the deadline has passed. The
        /// condition is checked before sleeping, so one that is already true returns at once.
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

        private bool _terminated;

        /// <summary>The host's Terminate call over RPC; the manager takes it once.</summary>
        public void Terminate()
        {
            _terminated = true;
            Manager.Terminate();
        }

        public void Dispose()
        {
            // Skipped after Terminate, so the plugin is not asked to terminate twice.
            if (!_terminated)
                RpcObject.Terminate();
            Service.Dispose();
            _echo.Stop();
        }

        private class Transport : Ri.ProcessRpc.IRpcTransport, IRpcCoreTransport
        {
            private readonly Func<ReadOnlyMemory<byte>, ReadOnlyMemory<byte>> _call;
            public Transport(Func<ReadOnlyMemory<byte>, ReadOnlyMemory<byte>> call) => _call = call;
            /// <summary>
            /// Hands the serialized call synchronously to the other side and returns its reply
            /// bytes.
            /// </summary>
            public ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input) => _call(input);
        }
    }
}
