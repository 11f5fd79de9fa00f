// Example for 038_MdnsDiscovery: announces a CYNOTEC server and a gateway on this machine by mDNS
// (the gateway also answers GET /services), then discovers both with ServicesDiscoverer and reads
// the gateway's service list.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Makaretu.Dns;
using MdnsDiscovery;

// Port 0 lets the system pick a free port, which is read back next and advertised as the gateway's
// port.
var gatewayListener = new TcpListener(IPAddress.Any, 0);
gatewayListener.Start();
int gatewayPort = ((IPEndPoint)gatewayListener.LocalEndpoint).Port;
// A tiny HTTP server for the gateway: per connection it reads one chunk of at most 4096 bytes
// without parsing it, so any request gets the same JSON. The reply carries its UTF-8 byte length
// and Connection: close, and the loop runs until the process ends.
_ = Task.Run(async () =>
{
    while (true)
    {
        using var client = await gatewayListener.AcceptTcpClientAsync();
        using var stream = client.GetStream();
        await stream.ReadAsync(new byte[4096]);
        // A new systemId is generated for each request.
        string body = "{\"systemId\":\"" + Guid.NewGuid() + "\",\"nodeId\":1,\"nodeName\":\"" + Environment.MachineName +
            "\",\"services\":[{\"serviceId\":1,\"serviceName\":\"Example server\",\"host\":\"127.0.0.1\",\"port\":4000,\"type\":\"cynotec\"}]}";
        await stream.WriteAsync(Encoding.UTF8.GetBytes(
            $"HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: {Encoding.UTF8.GetByteCount(body)}\r\nConnection: close\r\n\r\n{body}"));
    }
});

using var responder = new ServiceDiscovery();
responder.Advertise(new ServiceProfile("example-server", "_cynotec._tcp", 4000));
var gateway = new ServiceProfile("example-gateway", "_http._tcp", (ushort)gatewayPort);
gateway.AddProperty("IsGateway", "Yes");
// The gateway differs from the server only by its service type and its IsGateway=Yes property.
responder.Advertise(gateway);
Console.WriteLine($"Announcing example-server._cynotec._tcp.local:4000 and example-gateway._http._tcp.local:{gatewayPort}");

// Browses for 3 s; only a service of the gateway type has its list fetched, from its first
// address.
await ServicesDiscoverer.DiscoverGatewaysAndServersAsync(async service =>
{
    Console.WriteLine($"Found {service.Type} '{service.Name}' at {string.Join(", ", service.Addresses)}:{service.Port}");
    if (service.Type == ServicesDiscoverer.GatewayServiceType)
    {
        var services = await ServicesDiscoverer.GetGatewayServices(service.Addresses[0], service.Port, CancellationToken.None);
        foreach (var s in services.Services)
            Console.WriteLine($"  gateway node '{services.NodeName}' offers {s.Type} '{s.ServiceName}' at {s.Host}:{s.Port}");
    }
}, CancellationToken.None, TimeSpan.FromSeconds(3));
