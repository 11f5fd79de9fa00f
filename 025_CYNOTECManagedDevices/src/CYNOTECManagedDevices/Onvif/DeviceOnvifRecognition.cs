/*
 * Probes one host for ONVIF support by trying every requested port with every requested credential
 * until one combination works. A combination works when the device returns video source
 * configurations and some channel yields a non-empty RTSP URI for its main-stream profile. The
 * first success stops both loops and becomes a single recognition model listing every channel
 * index plus that one port and credential. The token source of the running call is kept in a field
 * so AbortRecognition can cancel it from elsewhere; cancellation ends the probing and leaves the
 * result empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Logging;
using CYNOTECManagedDevices.Onvif.Clients;

namespace CYNOTECManagedDevices.Onvif
{
    public class DeviceOnvifRecognition : IDeviceRecognition
    {
        /// <summary>
        /// Source of the Recognize call in progress, or null between calls. AbortRecognition
        /// cancels through it.
        /// </summary>
        private CancellationTokenSource _cts;

        static DeviceOnvifRecognition()
        {
            // Touching OnvifLogger runs its static constructor first, which sets up NLog and the
            // default logger before this class logs anything.
            OnvifLogger.Initialize();
        }

        public List<DeviceRecognitionModel> Recognize(DeviceRecognitionRequest request)
        {
            // Entries logged inside this block carry the probed host in their scope.
            using (Logger.Default.BeginScope(new Dictionary<string, object>
            {
                ["Host"] = request.IpAddress
            }))
            {
                Logger.Default.LogDebug("");
                var cts = new CancellationTokenSource();
                _cts = cts;
                var result = new List<DeviceRecognitionModel>();
                var ports = new HashSet<int>();
                var credentials = new HashSet<DeviceRecognitionCredential>();
                TestResult testResult = null;
                try
                {
                    // The source is disposed once the loops end; the field is cleared after that,
                    // so a later AbortRecognition finds null and does nothing.
                    using (cts)
                    {
                        foreach (var port in request.Ports)
                        {
                            foreach (var credential in request.Credentials)
                            {
                                // Reassigned on every attempt, so after the loops it holds the
                                // last combination tried.
                                testResult = TestDevice(request.IpAddress, port, credential, cts.Token);
                                if (testResult == null || testResult.ChannelCount == 0)
                                    continue;
                                credentials.Add(credential);
                                ports.Add(port);
                                // Stops trying credentials for this port. The check below then
                                // stops trying ports, so at most one port and one credential are
                                // ever recorded.
                                break;
                            }

                            if (testResult != null && testResult.ChannelCount != 0)
                                break;
                        }
                    }
                }
                catch (OperationCanceledException e)
                {
                    Logger.Default.LogInformation(e);
                }

                _cts = null;

                // The returned list holds either zero or one model.
                if (!(testResult is null) && testResult.ChannelCount != 0)
                {
                    var detected = new DeviceRecognitionModel
                    {
                        Ports = new List<int>(),
                        Channels = new List<int>(),
                        Credentials = new List<DeviceRecognitionCredential>(),
                        DriverId = @"ManagedDevices\Onvif",
                        ModelName = testResult.ModelName
                    };

                    // Channels are numbered from 0. A device with 3 video source configurations
                    // gives channels 0, 1 and 2.
                    for (var i = 0; i < testResult.ChannelCount; ++i)
                        detected.Channels.Add(i);
                    detected.Credentials.AddRange(credentials);
                    detected.Ports.AddRange(ports);

                    result.Add(detected);
                }

                return result;
            }
        }

        public void AbortRecognition()
        {
            _cts?.Cancel();
        }

        /// <summary>
        /// Returns null when the device has no configurations, no channel has a main-stream RTSP
        /// URI, or any non-cancellation exception occurs; exceptions are logged first. Cancellation
        /// is rethrown so Recognize stops at once.
        /// </summary>
        private TestResult TestDevice(string host, int port, DeviceRecognitionCredential credential,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                // Host and port are laid over a template that supplies the scheme and the device
                // service path; the HTTPS flag below follows that scheme.
                var uriBuilder = new UriBuilder("http:/onvif/device_service")
                {
                    Host = host,
                    Port = port,
                };
                var uri = uriBuilder.Uri;
                using (var device = new Device(
                    new NetworkConfig(
                        uri.Host,
                        uri.Port,
                        credential.User,
                        credential.Password,
                        uri.Scheme == Uri.UriSchemeHttps),
                    null,
                    0,
                    OnvifClientOptions.CreateDefaultClientOptions(),
                    cancellationToken))
                {
                    var context = device.GetContext(cancellationToken: cancellationToken);
                    var deviceInformation = device.Client.GetDeviceInformation(context);
                    var configurations = device.Client.GetVideoSourceConfigurations(context);
                    if (configurations is null)
                        return null;

                    // The channel count is the number of video source configurations, even when
                    // only a later channel turns out to have a stream.
                    var channelCount = configurations.Count;
                    for (var channel = 0; channel < channelCount; channel++)
                    {
                        // Only the main-stream profile token is checked. A channel without one is
                        // skipped.
                        var tokens = DeviceOnvif.CreateChannel(device,
                                new DeviceOnvif.ChannelConfig(channel), null, cancellationToken, context)
                            .GetProfileToken(StreamKind.MainStream);
                        if (tokens is null)
                            continue;
                        try
                        {
                            // An exception from the RTSP query skips only this channel. The first
                            // channel with a stream URI ends the probe and reports the full
                            // channel count.
                            if (!string.IsNullOrEmpty(device.Client.GetRtspUrl(tokens, Serialization.Data.RtspStreamType.RtpUnicast, context).StreamUri))
                            {
                                var vendorName = deviceInformation.GetModelName();
                                return new TestResult(channelCount, vendorName);
                            }
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }

                return null;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Default.LogInformation(e);
                return null;
            }
        }

        /// <summary>
        /// Channel count and vendor\model name from a successful probe.
        /// </summary>
        private class TestResult
        {
            public TestResult(int channelCount, string modelName)
            {
                ChannelCount = channelCount;
                ModelName = modelName;
            }

            public int ChannelCount { get; }
            public string ModelName { get; }
        }
    }
}
