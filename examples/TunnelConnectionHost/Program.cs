// Example host for 008_TunnelConnection: does the part of the product's server process, which is not
// in the repository. It creates the plug-in's RpcObject through its RpcFactory with an in-process
// transport, sends UpdateConfiguration over Ri RPC and prints the status callbacks. The cloud
// Media Sharing service is the stand-in from stubs/MediaSharingService, and the "local CYNOTEC
// service" is a small echo service; all on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MediaSharingServiceShared;
using MediaSharingServiceStandIn;
using Ri.Rpc.Managed;
using TunnelConnection;

/// <summary>
/// Hands the request bytes to the wrapped CallMethod in-process and returns its reply
/// synchronously.
/// </summary>
class InProcessTransport : Ri.ProcessRpc.IRpcTransport, IRpcCoreTransport
{
    private readonly Func<ReadOnlyMemory<byte>, ReadOnlyMemory<byte>> _call;
    public InProcessTransport(Func<ReadOnlyMemory<byte>, ReadOnlyMemory<byte>> call) => _call = call;
    public ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input) => _call(input);
}

class StatusPrinter : ITunnelConnectionManagerEventHandler
{
    /// <summary>
    /// Prints each status callback the plug-in sends.
    /// </summary>
    public void OnStatusUpdated(TunnelConnectionErrorInfo error) => Console.WriteLine($"host: status {error.Type} {error.Message}");
}

static class Program
{
    static async Task Main(string[] args)
    {
        // The argument "wrong-key" makes the plug-in present an API key the service doesn't know,
        // so no tunnel is expected and the run only waits a second.
        bool wrongKey = args.Length > 0 && args[0] == "wrong-key";
        // The service knows exactly one API key. The using declaration disposes it when Main
        // returns.
        using var service = new CloudMediaSharingService(new Dictionary<string, string> { ["server-api-key"] = "server-secret" }) { Log = Console.Out };
        service.Start();

        // Port 0 lets the OS pick a free loopback port, which is read back from LocalEndpoint for
        // the configuration.
        var echo = new TcpListener(IPAddress.Loopback, 0);
        echo.Start();
        // This accept loop runs in the background until the listener stops. Each client's stream
        // is copied into itself, which echoes every byte back.
        _ = Task.Run(async () =>
        {
            while (true)
            {
                var client = await echo.AcceptTcpClientAsync();
                _ = Task.Run(() => client.GetStream().CopyToAsync(client.GetStream()));
            }
        });

        // Host side: a core serving the plug-in's status callbacks, and the plug-in's RpcObject.
        var hostCore = new RpcCore();
        hostCore.RegisterGlobalStub(Guid.Empty, Stub_ITunnelConnectionManagerEventHandler.CreateStub(new StatusPrinter()));
        var rpcObject = new RpcFactory().CreateRpcObject(new InProcessTransport(hostCore.CallMethod));
        var plugin = (Ri.ProcessRpc.IRpcTransport)rpcObject;
        var manager = Proxy_ITunnelConnectionManager.CreateProxy(Guid.Empty, new RpcRemoteCore(new InProcessTransport(plugin.CallMethod)));

        // This id ties the configured server entry to the later OpenStreamAsync call, which asks
        // the service for a stream to that server.
        var cynotecServerId = Guid.NewGuid();
        manager.UpdateConfiguration(new TunnelConnectionConfiguration
        {
            IsEnabled = true,
            ServerId = Guid.NewGuid(),
            ServerApiKey = wrongKey ? "wrong-key" : "server-api-key",
            ServerSecretKey = "server-secret",
            MediaSharingServiceUrl = service.Url,
            ServersInfo = new List<ServerConnectionInfo>
            {
                new ServerConnectionInfo
                {
                    ServerInfo = new CynotecServerInfo { ServerId = cynotecServerId, Title = "Local server" },
                    ServiceConnectionInfos = new Dictionary<CynotecServiceType, ConnectionInfo>
                    {
                        [CynotecServiceType.Server] = new ConnectionInfo { Host = "127.0.0.1", Port = ((IPEndPoint)echo.LocalEndpoint).Port },
                    },
                },
            },
        });

        if (!wrongKey)
        {
            await WaitFor(() => service.ConnectedTunnelCount == 1, "the tunnel to connect");
            Console.WriteLine($"host: tunnel connected, pings received by the relay: {service.PingCount}");

            var stream = await service.OpenStreamAsync(cynotecServerId, CynotecServiceType.Server, TimeSpan.FromSeconds(5));
            stream.Send(Encoding.ASCII.GetBytes("hello through the relay"));
            // 23 is the ASCII byte length of "hello through the relay", so the whole echo is
            // awaited.
            var reply = await stream.ReceiveAsync(23, TimeSpan.FromSeconds(5));
            Console.WriteLine($"host: echo came back through the relay: \"{Encoding.ASCII.GetString(reply)}\"");

            Console.WriteLine("host: the relay drops its connections");
            service.DropConnections();
            // After the drop the plug-in has to connect again. HandshakeCount 2 means the first
            // handshake plus one reconnect.
            await WaitFor(() => service.HandshakeCount == 2 && service.ConnectedTunnelCount == 1, "the tunnel to reconnect");
            Console.WriteLine("host: tunnel reconnected");
        }
        else
        {
            await Task.Delay(1000);
        }

        manager.Terminate();
        // After Terminate the plug-in's tunnel is expected to close, which the service sees as
        // zero connected tunnels.
        await WaitFor(() => service.ConnectedTunnelCount == 0, "the tunnel to close");
        Console.WriteLine("host: terminated, tunnel closed");
        echo.Stop();
    }

    /// <summary>
    /// Polls every 50 ms for up to 200 rounds, about 10 s. It then checks once more and throws
    /// TimeoutException naming what it waited for.
    /// </summary>
    static async Task WaitFor(Func<bool> condition, string what)
    {
        for (int i = 0; i < 200 && !condition(); i++)
            await Task.Delay(50);
        if (!condition())
            throw new TimeoutException("Timed out waiting for " + what);
    }
}
