/*
 * Checks mDNS discovery of servers and gateways, and the HTTP fetch of a gateway's service list,
 * against hand-made replies. The first test keeps sending raw mDNS response packets to port 5353
 * on loopback while DiscoverGatewaysAndServersAsync runs. It expects only the _cynotec service and
 * the _http service marked IsGateway=Yes to reach the callback. The second test runs a small TCP
 * listener that answers two GET /services requests, first with 200 and a JSON body and then with
 * 404, and expects data and then null.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Makaretu.Dns;
using MdnsDiscovery;
using Xunit;

namespace Tests.MdnsDiscovery
{
    public class ServicesDiscovererTests
    {
        /// <summary>
        /// Builds one mDNS response: a PTR in the answers, and SRV, optional TXT and A records in
        /// the additional records, all named "instance.serviceType". For example, Answer("srv1",
        /// "_cynotec._tcp.local", 4000) names them srv1._cynotec._tcp.local with SRV port 4000.
        /// </summary>
        private static byte[] Answer(string instance, string serviceType, int port, string txt = null)
        {
            var name = new DomainName($"{instance}.{serviceType}");
            // QR marks the message as a response and AA as authoritative.
            var msg = new Message { QR = true, AA = true };
            msg.Answers.Add(new PTRRecord { Name = serviceType, DomainName = name });
            msg.AdditionalRecords.Add(new SRVRecord { Name = name, Port = (ushort)port, Target = $"{instance}-host.local" });
            // A TXT record is added only when txt is given, so srv1 and cam1 carry none.
            if (txt != null)
                msg.AdditionalRecords.Add(new TXTRecord { Name = name, Strings = { txt } });
            msg.AdditionalRecords.Add(new ARecord { Name = name, Address = IPAddress.Loopback });
            return msg.ToByteArray();
        }

        [Fact]
        public async Task ServersAndGatewaysAreReadFromMdnsAnswers()
        {
            // cam1 (RTSP) and web1 (HTTP with IsGateway=No) are the distractors: the final
            // assertion allows only gw1 and srv1.
            var answers = new[]
            {
                Answer("srv1", "_cynotec._tcp.local", 4000),
                Answer("gw1", "_http._tcp.local", 8080, "IsGateway=Yes"),
                Answer("cam1", "_rtsp._tcp.local", 554),
                Answer("web1", "_http._tcp.local", 80, "IsGateway=No"),
            };
            var found = new ConcurrentDictionary<string, ServiceData>();
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
            using (var udp = new UdpClient())
            {
                // Each reported service is stored by name. Once two names are seen, cancellation
                // is put off by 300 ms so that any further wrongly accepted service can still
                // arrive and show up in found.
                var discovery = ServicesDiscoverer.DiscoverGatewaysAndServersAsync(d =>
                {
                    found[d.Name] = d;
                    if (found.Count >= 2)
                        cts.CancelAfter(300);
                    return Task.CompletedTask;
                }, cts.Token, TimeSpan.FromSeconds(10));

                // The batch is resent every 100 ms because discovery starts asynchronously and
                // packets sent before its socket listens are lost. The loop ends once cancellation
                // completes the discovery task.
                while (!discovery.IsCompleted)
                {
                    foreach (var answer in answers)
                        udp.Send(answer, answer.Length, new IPEndPoint(IPAddress.Loopback, 5353));
                    await Task.WhenAny(discovery, Task.Delay(100));
                }
                // Awaiting the finished task rethrows any exception the discovery ended with.
                await discovery;
            }

            // Keys are sorted because ConcurrentDictionary enumerates in no defined order.
            Assert.Equal(new[] { "gw1", "srv1" }, found.Keys.OrderBy(k => k));
            Assert.Equal(ServicesDiscoverer.CynotecServiceType, found["srv1"].Type);
            Assert.Equal(4000, found["srv1"].Port);
            Assert.Equal(new[] { "127.0.0.1" }, found["srv1"].Addresses);
            // RawServiceName keeps the full instance-plus-type name from the PTR target.
            Assert.Equal("srv1._cynotec._tcp.local", found["srv1"].RawServiceName);
            Assert.Equal(ServicesDiscoverer.GatewayServiceType, found["gw1"].Type);
            Assert.Equal(8080, found["gw1"].Port);
        }

        [Fact]
        public async Task GatewayServicesAreReadFromTheServicesReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var systemId = Guid.NewGuid();
            string body = "{\"systemId\":\"" + systemId + "\",\"nodeId\":3,\"nodeName\":\"node\",\"services\":[" +
                "{\"serviceId\":1,\"serviceName\":\"Recorder\",\"host\":\"10.1.1.5\",\"port\":4000,\"type\":\"cynotec\"}]}";
            // Serves exactly two connections in order, sending the same body both times; only the
            // 200 reply should be parsed.
            var server = Task.Run(async () =>
            {
                foreach (var status in new[] { "200 OK", "404 Not Found" })
                {
                    using (var client = await listener.AcceptTcpClientAsync())
                    using (var stream = client.GetStream())
                    {
                        var buffer = new byte[4096];
                        int read = await stream.ReadAsync(buffer, 0, buffer.Length);
                        Assert.StartsWith("GET /services HTTP/1.1", Encoding.ASCII.GetString(buffer, 0, read));
                        var reply = Encoding.UTF8.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: application/json\r\nContent-Length: {Encoding.UTF8.GetByteCount(body)}\r\nConnection: close\r\n\r\n{body}");
                        await stream.WriteAsync(reply, 0, reply.Length);
                    }
                }
            });

            var data = await ServicesDiscoverer.GetGatewayServices("127.0.0.1", port, CancellationToken.None);
            Assert.Equal(systemId, data.SystemId);
            Assert.Equal("node", data.NodeName);
            var service = Assert.Single(data.Services);
            Assert.Equal(("Recorder", "10.1.1.5", 4000, "cynotec"), (service.ServiceName, service.Host, service.Port, service.Type));

            // The second request meets the 404 reply, and GetGatewayServices is expected to return
            // null for it.
            Assert.Null(await ServicesDiscoverer.GetGatewayServices("127.0.0.1", port, CancellationToken.None));
            await server;
            listener.Stop();
        }
    }
}
