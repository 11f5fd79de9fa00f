/*
 * Starts the product's OnvifServerHost as a separate dotnet process on a free port and waits for
 * its ready line. It then points a DeviceOnvif at the process and checks the RTSP transport
 * reported for channel 0 and the channel count. Nested finally blocks terminate the driver and
 * then kill the process, even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using CYNOTECManagedDevices;
using CYNOTECManagedDevices.Onvif;
using OnvifCamera;
using Xunit;
using NetworkConfig = CYNOTECManagedDevices.NetworkConfig;

namespace Tests.CYNOTECManagedDevices
{
    /// <summary>
    /// The camera driver against the product's own ONVIF server (011), run by its example host in a
    /// process of its own: device service, Media2 profiles and the stream URI of a virtual device.
    /// </summary>
    public class OnvifServerInteropTests
    {
        [Fact]
        public void A_channel_of_the_products_ONVIF_server_starts_with_its_stream_uri()
        {
            // The free port goes to the host as its first argument; "30" is passed as its second
            // argument.
            int port = SoapServer.FreePort();
            // The host assembly is taken from the same build configuration as the tests.
            string host = Path.Combine(DeviceSession.RepositoryRoot, "examples", "OnvifServerHost", "bin", DeviceSession.Configuration, "net10.0", "OnvifServerHost.dll");
            // Standard output is redirected so the ready line can be read; UseShellExecute must be
            // false for that.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(host);
            start.ArgumentList.Add(port.ToString());
            start.ArgumentList.Add("30");
            using var server = Process.Start(start);
            try
            {
                // Each poll reads one line. At end of output ReadLine returns null, and null !=
                // false is true, so the wait also ends if the process closes its output.
                Assert.True(RecordingHandler.WaitFor(() => server.StandardOutput.ReadLine()?.Contains("ONVIF devices at") != false));
                var handler = new RecordingHandler();
                var device = new DeviceOnvif(new Model(), handler, 9, "Server");
                try
                {
                    // The driver logs in as admin/admin.
                    device.SetDeviceConfig("Server", new NetworkConfig { Host = "127.0.0.1", Port = port, User = "admin", Password = "admin" }, new List<DigitalOutputConfig>(), null);
                    device.SetConfigData(0, "{}", false, null);
                    device.ActivateChannel(0, true);

                    // Waits for an RTSP transport with a path on channel 0; a transport of any
                    // other type would fail the cast.
                    Assert.True(RecordingHandler.WaitFor(() => handler.Transports.TryGetValue(0, out var t) && ((TransportConfigRtsp)t).Path != null));
                    var transport = (TransportConfigRtsp)handler.Transports[0];
                    Assert.Equal("127.0.0.1", transport.Host);
                    Assert.StartsWith("/", transport.Path);
                    // The server is expected to present exactly one channel.
                    Assert.Equal(1, device.GetConfigurationData(DeviceConfigurationFlags.ChannelCount).ChannelCount);
                }
                finally
                {
                    device.Terminate();
                }
            }
            finally
            {
                // The process is killed, then given up to 10 s to exit before disposal.
                server.Kill();
                server.WaitForExit(10000);
            }
        }
    }
}
