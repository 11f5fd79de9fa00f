/*
 * Exercises the tunnel connection manager end to end. Each test builds a TunnelHost, pushes a
 * configuration through it, then polls the cloud service's counters and the queue of recorded
 * statuses with WaitFor until the expected state appears. The tests cover a first handshake,
 * relaying bytes to the local echo listener and back, refusing a service type that has no
 * connection info, pings, a rejected API key, reconnecting after the service drops its
 * connections, and termination. The last test terminates while the status callback blocks the
 * worker. Each host is disposed at the end of its test.
 */
using System;
using System.Linq;
using System.Text;
using MediaSharingServiceShared;
using TunnelConnection;
using Xunit;

namespace Tests.TunnelConnection
{
    public class TunnelConnectionTests
    {
        [Fact]
        public void ConnectsHandshakesAndReportsConnected()
        {
            using var host = new TunnelHost();
            host.Configure();
            // Waits for a status as well as the tunnel, because Last() on an empty queue would
            // throw.
            TunnelHost.WaitFor(() => host.Service.ConnectedTunnelCount == 1 && host.Statuses.Any());
            Assert.Equal(1, host.Service.HandshakeCount);
            Assert.Equal(TunnelConnectionErrorType.None, host.Statuses.Last().Type);
        }

        [Fact]
        public void RelayStreamReachesLocalServiceAndBytesComeBack()
        {
            using var host = new TunnelHost();
            host.Configure();
            TunnelHost.WaitFor(() => host.Service.ConnectedTunnelCount == 1);
            // Opens a relay stream to the host's fixed server id. That id's Server entry points at
            // the echo listener, so whatever is sent should come back unchanged.
            var stream = host.Service.OpenStreamAsync(host.CynotecServerId, CynotecServiceType.Server, TimeSpan.FromSeconds(5)).Result;
            // 40,000 'x' bytes plus "end" makes 40,003 bytes. Receiving exactly that count and
            // comparing the arrays shows the whole payload, tail included, came back in order.
            var data = Encoding.ASCII.GetBytes(new string('x', 40000) + "end");
            stream.Send(data);
            Assert.Equal(data, stream.ReceiveAsync(data.Length, TimeSpan.FromSeconds(5)).Result);
        }

        [Fact]
        public void StreamToServiceTypeWithoutConnectionInfoIsRefused()
        {
            using var host = new TunnelHost();
            host.Configure();
            TunnelHost.WaitFor(() => host.Service.ConnectedTunnelCount == 1);
            // Only the Server type has a ConnectionInfo in the configuration, so asking for Web
            // fails. Wait wraps the failure in an AggregateException, which is why the message is
            // read from InnerException.
            var ex = Assert.ThrowsAny<Exception>(() => host.Service.OpenStreamAsync(host.CynotecServerId, CynotecServiceType.Web, TimeSpan.FromSeconds(5)).Wait());
            Assert.Contains("No connection information", ex.InnerException.Message);
            // The refused stream must leave the tunnel up.
            Assert.Equal(1, host.Service.ConnectedTunnelCount);
        }

        [Fact]
        public void PingIsAnsweredAndSessionStays()
        {
            using var host = new TunnelHost();
            host.Configure();
            // Waits for the first ping. The pause after it gives any reconnect time to show up as
            // a second handshake or a non-None status.
            TunnelHost.WaitFor(() => host.Service.PingCount == 1 && host.Service.ConnectedTunnelCount == 1);
            System.Threading.Thread.Sleep(200);
            Assert.Equal(1, host.Service.ConnectedTunnelCount);
            Assert.Equal(1, host.Service.HandshakeCount);
            Assert.Equal(TunnelConnectionErrorType.None, host.Statuses.Last().Type);
        }

        [Fact]
        public void WrongApiKeyIsRefusedAndReported()
        {
            using var host = new TunnelHost();
            // Any key other than "api-key" is missing from the dictionary the service was started
            // with, so no handshake is counted.
            host.Configure("other-key");
            TunnelHost.WaitFor(() => host.Statuses.Any());
            var status = host.Statuses.Last();
            Assert.Equal(TunnelConnectionErrorType.MediaSharingServiceError, status.Type);
            Assert.Contains("Unknown server API key", status.Message);
            Assert.Equal(0, host.Service.HandshakeCount);
        }

        [Fact]
        public void RelayDroppingLeadsToReconnect()
        {
            using var host = new TunnelHost();
            host.Configure();
            TunnelHost.WaitFor(() => host.Service.ConnectedTunnelCount == 1);
            // After the drop, the test expects an error status first and then a second handshake.
            // The final wait requires the latest status to be back to None.
            host.Service.DropConnections();
            TunnelHost.WaitFor(() => host.Statuses.Any(s => s.Type != TunnelConnectionErrorType.None));
            TunnelHost.WaitFor(() => host.Service.HandshakeCount == 2 && host.Service.ConnectedTunnelCount == 1);
            TunnelHost.WaitFor(() => host.Statuses.Last().Type == TunnelConnectionErrorType.None);
        }

        [Fact]
        public void TerminateClosesTheTunnel()
        {
            using var host = new TunnelHost();
            host.Configure();
            TunnelHost.WaitFor(() => host.Service.ConnectedTunnelCount == 1);
            // TunnelHost.Terminate marks the host, so Dispose does not terminate the RPC object a
            // second time.
            host.Terminate();
            TunnelHost.WaitFor(() => host.Service.ConnectedTunnelCount == 0);
            // The pause checks that no reconnect follows, since one would raise the handshake
            // count to 2.
            System.Threading.Thread.Sleep(300);
            Assert.Equal(1, host.Service.HandshakeCount);
        }

        [Fact]
        public void TerminateWhileTheWorkerAppliesAnUpdateClosesTheTunnel()
        {
            using var host = new TunnelHost();
            // entered is set when the status callback starts, and release lets it return.
            var entered = new System.Threading.ManualResetEventSlim();
            var release = new System.Threading.ManualResetEventSlim();
            var handler = new BlockingHandler { Entered = entered, Release = release };
            // Builds the manager directly with a blocking handler instead of going through RPC, so
            // the first status callback stalls the caller that reports it.
            var manager = new TunnelConnectionManager(handler);
            manager.UpdateConfiguration(host.Configuration());
            // Allows 20 seconds for the first status to arrive and block.
            Assert.True(entered.Wait(20000));
            // The connector holds its lock while the host handles the status, so this update keeps the worker busy.
            manager.UpdateConfiguration(host.Configuration());
            System.Threading.Thread.Sleep(200);
            // Terminate runs on its own thread so the test can release the handler afterwards. The
            // test then requires Terminate to finish within 20 seconds and the tunnel count to
            // fall to zero.
            var terminate = System.Threading.Tasks.Task.Run(manager.Terminate);
            System.Threading.Thread.Sleep(200);
            release.Set();
            Assert.True(terminate.Wait(20000));
            TunnelHost.WaitFor(() => host.Service.ConnectedTunnelCount == 0);
        }

        private class BlockingHandler : ITunnelConnectionManagerEventHandler
        {
            public System.Threading.ManualResetEventSlim Entered, Release;
            /// <summary>
            /// Signals Entered, then blocks the calling thread until Release is set.
            /// </summary>
            public void OnStatusUpdated(TunnelConnectionErrorInfo error)
            {
                Entered.Set();
                Release.Wait();
            }
        }
    }
}
