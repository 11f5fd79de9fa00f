/*
 * Tests that start the in-process cloud connector service, register servers on it and check what
 * the Client and the ServerWatcher read back using a client token issued for srv-1. Each test
 * builds and disposes its own service, so no state is shared between them. The watcher tests
 * depend on timing: they poll for up to 20 seconds for the first request or event, then assert.
 */
using System;
using System.Linq;
using System.Threading;
using CloudConnectorClient;
using CloudConnectorServiceStandIn;
using Xunit;

namespace Tests.CloudConnectorClient
{
    public class CloudConnectorClientTests
    {
        private static ServerData Server(int cynotecPort, int httpPort = 8080, StatusType status = StatusType.Ok) =>
            new ServerData { ServerId = "srv-1", ServerName = "Main", ServerIpAddress = "127.0.0.1", ServerCYNOTECPort = cynotecPort, ServerHTTPPort = httpPort, Status = status };

        [Fact]
        public void ClientReadsServersAndTheirStateFromTheService()
        {
            using var service = new CloudConnectorService();
            service.Start();
            service.SetServer(Server(8000, status: StatusType.NoUPnPEnabled));
            // srv-2 is registered but is not the server named in the issued token.
            service.SetServer(new ServerData { ServerId = "srv-2", ServerIpAddress = "127.0.0.2" });
            var client = new Client();
            client.SetClientToken(service.IssueClientToken("client", "srv-1"));

            Assert.Equal("client", client.ClientTokenName);
            // Only srv-1, the server the token was issued for, is expected in the list, even
            // though srv-2 is registered.
            Assert.Equal(new[] { "srv-1" }, client.GetServersListAsync(CancellationToken.None).Result.Select(s => s.ServerId));
            var info = client.GetServerInfoAsync("srv-1", CancellationToken.None).Result;
            Assert.Equal((8000, StatusType.NoUPnPEnabled), (info.ServerCYNOTECPort, info.Status));
            // Result wraps the failure in an AggregateException, so the HTTP status text is read
            // from its InnerException on the next line.
            var ex = Assert.ThrowsAny<Exception>(() => client.GetServerInfoAsync("srv-2", CancellationToken.None).Result);
            Assert.Contains("404", ex.InnerException.Message);
        }

        [Fact]
        public void WatcherRaisesTheNewAddressWhenTheServerMoved()
        {
            using var service = new CloudConnectorService();
            service.Start();
            service.SetServer(Server(8001));
            using var changed = new ManualResetEventSlim();
            ServerAddressChangedEventArgs args = null;
            // The watcher starts with port 8000 while the service reports 8001, so its first poll
            // sees a move.
            using var watcher = new ServerWatcher(service.IssueClientToken("client", "srv-1"), "srv-1", "client", "127.0.0.1", 8000);
            watcher.ServerAddressChangedEvent += (s, e) => { args = e; changed.Set(); };
            watcher.Start();
            Assert.True(changed.Wait(TimeSpan.FromSeconds(20)));
            Assert.Equal(("127.0.0.1", 8001), (args.ServerHost, args.ServerPort));
        }

        [Fact]
        public void WatcherIgnoresChangesOtherThanAddressAndCynotecPort()
        {
            using var service = new CloudConnectorService();
            service.Start();
            // Only the HTTP port and status differ from what the watcher already knows; the IP and
            // the port 8000 match.
            service.SetServer(Server(8000, httpPort: 9090, status: StatusType.FailedToMapHttpPort));
            bool raised = false;
            using var watcher = new ServerWatcher(service.IssueClientToken("client", "srv-1"), "srv-1", "client", "127.0.0.1", 8000);
            watcher.ServerAddressChangedEvent += (s, e) => raised = true;
            watcher.Start();
            var deadline = DateTime.UtcNow.AddSeconds(20);
            // Waits up to 20 seconds, in 20 ms steps, for the watcher's first poll to reach the
            // service; stopping right after it keeps the count at exactly one.
            while (service.RequestCount == 0 && DateTime.UtcNow < deadline)
                Thread.Sleep(20);
            watcher.Stop();
            Assert.Equal(1, service.RequestCount);
            Assert.False(raised);
        }
    }
}
