/*
 * Drives the DeviceOnvif driver the way a recording server would, against a camera given as
 * host:port or an OnvifCameraDevice started in this process, and prints what comes back. Main
 * picks a mode from its arguments: plugins, log TEXT, search, or the default run on channel 0. The
 * default run, the log mode and each plug-in run pass an EventHandler to a DeviceOnvif and
 * configure the device. The default run and the plug-in runs then wait through WaitFor, which
 * rechecks a condition on the handler's queued events or stored transports whenever a callback
 * signals Changed. Devices are terminated and in-process cameras disposed in finally blocks or
 * using declarations.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CYNOTECManagedDevices;
using CYNOTECManagedDevices.Onvif;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;
using OnvifCamera;

namespace OnvifDeviceHost
{
    /// <summary>
    /// Does the recording server's part for one ONVIF camera: receives what the driver reports and
    /// keeps the last transport configuration per channel.
    /// </summary>
    public class EventHandler : IDeviceEventHandler
    {
        /// <summary>
        /// Events keeps every device event in arrival order and is only added to, while Transports
        /// keeps just the latest configuration per channel, a new one replacing the old.
        /// </summary>
        public readonly ConcurrentQueue<(int Channel, DeviceEvents Events)> Events = new ConcurrentQueue<(int, DeviceEvents)>();
        public readonly ConcurrentDictionary<int, ITransportConfiguration> Transports = new ConcurrentDictionary<int, ITransportConfiguration>();
        /// <summary>
        /// An AutoResetEvent stays set until one WaitOne consumes it, so a callback that fires
        /// between WaitFor's condition check and its wait is not lost; several callbacks before one
        /// wait count as a single wake.
        /// </summary>
        public readonly AutoResetEvent Changed = new AutoResetEvent(false);
        /// <summary>
        /// Print false only silences the console; events and transports are still recorded and
        /// signalled.
        /// </summary>
        public bool Print { get; set; } = true;

        public void OnDeviceEvent(int channelId, DeviceEvents deviceEvents)
        {
            Events.Enqueue((channelId, deviceEvents));
            if (Print) Console.WriteLine($"event     channel {channelId}: {Serializer.Default.Serialize(deviceEvents)}");
            Changed.Set();
        }

        public void OnChannelError(int channelId, int errorCode, string description)
        {
            if (Print) Console.WriteLine($"error     channel {channelId}: {errorCode} {description}");
        }

        public void OnTransportConfigurationUpdated(int channelId, ITransportConfiguration configuration)
        {
            Transports[channelId] = configuration;
            if (Print) Console.WriteLine($"transport channel {channelId}: {Serializer.Default.Serialize(configuration)}");
            Changed.Set();
        }

        public void OnChannelStateUpdated(int channelId, string state)
        {
        }

        /// <summary>Waits until condition holds, at most timeout.</summary>
        public bool WaitFor(Func<bool> condition, TimeSpan timeout)
        {
            // The condition is checked first, so this returns true at once when it already holds,
            // even with a zero timeout. Otherwise it waits for a signal or at most 200 ms and
            // checks again, which also catches conditions that no callback signals, such as the
            // camera's client counts. With 1 s left it waits 200 ms; with 50 ms left it waits 50
            // ms.
            var until = DateTime.UtcNow + timeout;
            while (!condition())
            {
                var left = until - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) return false;
                Changed.WaitOne(left < TimeSpan.FromMilliseconds(200) ? left : TimeSpan.FromMilliseconds(200));
            }
            return true;
        }
    }

    public static class Program
    {
        /// <summary>
        /// OnvifDeviceHost [host:port user password]: opens the ONVIF camera (by default a stand-in
        /// camera started here on 127.0.0.1), runs the driver's jobs on channel 0 and prints what
        /// comes back.
        /// </summary>
        public static int Main(string[] args)
        {
            // The modes are matched by exact argument count and word; any other arguments go to
            // the device run, which reads args[0] as host:port.
            if (args.Length == 1 && args[0] == "plugins")
                return RunPlugins();
            if (args.Length == 2 && args[0] == "log")
                return RunDeviceLog(args[1]);
            if (args.Length == 1 && args[0] == "search")
                return RunSearch();

            OnvifCameraDevice camera = null;
            string host = "127.0.0.1", user = "admin", password = "admin";
            int port;
            if (args.Length >= 1)
            {
                // args[0] needs a ':' followed by a number, or indexing parts[1] or int.Parse
                // throws; user and password change only when both are given, so a lone second
                // argument is ignored.
                var parts = args[0].Split(':');
                host = parts[0];
                port = int.Parse(parts[1]);
                if (args.Length >= 3) { user = args[1]; password = args[2]; }
            }
            else
            {
                // With no arguments a camera is started here with admin/admin and one recording
                // from two hours ago to one hour ago, and the driver connects to the port it
                // picked.
                camera = new OnvifCameraDevice { Username = user, Password = password };
                camera.Recordings.Add(new Recording { Token = "Rec_1", SourceToken = "VS_1", From = DateTime.UtcNow.AddHours(-2), Until = DateTime.UtcNow.AddHours(-1) });
                camera.Start();
                port = camera.Port;
                Console.WriteLine($"stand-in camera on 127.0.0.1:{port}");
            }

            var handler = new EventHandler();
            var device = new DeviceOnvif(new Model(), handler, 1, "Camera 1");
            try
            {
                device.SetDeviceConfig("Camera 1", new NetworkConfig { Host = host, Port = port, User = user, Password = password }, new List<DigitalOutputConfig>(), null);
                device.SetConfigData(0, "{}", true, null);
                device.ActivateChannel(0, true);
                // The channel counts as started once channel 0 has an RTSP transport with a path;
                // otherwise 1 is returned after 30 s, and the finally block still cleans up.
                if (!handler.WaitFor(() => handler.Transports.TryGetValue(0, out var t) && t is TransportConfigRtsp r && r.Path != null, TimeSpan.FromSeconds(30)))
                {
                    Console.WriteLine("the channel did not start");
                    return 1;
                }

                Console.WriteLine("channels: " + device.GetConfigurationData(DeviceConfigurationFlags.ChannelCount).ChannelCount);
                var data = device.GetConfigurationData(0, ConfigurationFlags.Configuration | ConfigurationFlags.DigitalOutput | ConfigurationFlags.MessageHandlers);
                Console.WriteLine("relays: " + string.Join(", ", data.DigitalOutputs?.Select(o => o.Token + " " + o.Capabilities) ?? new string[0]));
                var ptz = device.GetPtzCapabilityFlags(0);
                Console.WriteLine("ptz: " + ptz);
                device.SavePtzPreset(0, 0, "Door", PtzPresetSaveFlags.Save);
                Console.WriteLine($"presets: {device.GetPtzPresetCount(0)}, first: {device.GetPtzPresetName(0, 0)}");
                device.ExecuteDeviceCommand(0, "{\"DeviceCommand\":\"SetAbsolutePtz\",\"Request\":{\"Ptz\":{\"Pan\":0.5,\"Tilt\":0.25,\"Zoom\":0.1}}}");
                // The camera's state can be read back only when it runs in this process; against
                // an outside camera these prints are skipped.
                if (camera != null) Console.WriteLine($"camera position: {camera.Position.Pan} {camera.Position.Tilt} {camera.Position.Zoom}");
                device.SetDigitalOutputState("Relay_1", true);
                if (camera != null) Console.WriteLine("relay 1 active: " + camera.Relays[0].Active);
                Console.WriteLine("imaging: " + device.ExecuteDeviceCommand(0, "{\"DeviceCommand\":\"GetImagingConfiguration\"}"));
                Console.WriteLine("network: " + device.ExecuteDeviceCommand(0, "{\"DeviceCommand\":\"GetNetworkSettings\"}"));
                var edge = device.GetEdgeRecordingData(0, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow);
                Console.WriteLine("edge recordings: " + Serializer.Default.Serialize(edge));
                // Monitoring is switched on; then, after a 1 s pause, the camera raises a relay
                // trigger for Relay_2. The run waits up to 10 s for any device event before
                // listing the distinct requests the camera received.
                device.UpdateMonitoringStatus(0, true);
                if (camera != null)
                {
                    Thread.Sleep(1000);
                    camera.RaiseEvent("tns1:Device/Trigger/Relay", new Dictionary<string, string> { ["RelayToken"] = "Relay_2" }, new Dictionary<string, string> { ["LogicalState"] = "active" });
                    handler.WaitFor(() => !handler.Events.IsEmpty, TimeSpan.FromSeconds(10));
                    Console.WriteLine("requests: " + string.Join(" ", camera.Requests.Distinct()));
                }

                return 0;
            }
            finally
            {
                // Runs on every exit, including the early return 1: the device is terminated
                // before the camera it talks to is disposed.
                device.Terminate();
                camera?.Dispose();
            }
        }

        /// <summary>
        /// WS-Discovery search (8 s) with the stand-in camera answering probes, where this
        /// machine's network allows multicast; prints the cameras found.
        /// </summary>
        private static int RunSearch()
        {
            using var camera = new OnvifCameraDevice();
            camera.Start();
            // The search goes on even when the camera could not join the group, in which case it
            // is simply not found.
            if (!camera.StartDiscovery())
                Console.WriteLine("the stand-in camera could not join the WS-Discovery group");
            var done = new ManualResetEventSlim();
            var found = new List<FoundDevice>();
            // As used here, a null list ends the search and any other list adds devices; the wait
            // for the end lasts at most 30 s.
            var handler = new SearchHandler(devices =>
            {
                if (devices == null) done.Set();
                else found.AddRange(devices);
            });
            new DeviceOnvifSearch().StartSearch(handler);
            done.Wait(TimeSpan.FromSeconds(30));
            foreach (var device in found)
                Console.WriteLine($"found {device.Host} ports {string.Join(",", device.Ports)}");
            // The camera is recognised by its port among each found device's ports.
            Console.WriteLine(found.Any(d => d.Ports.Contains(camera.Port)) ? "the stand-in camera was found" : "the stand-in camera was not found (no multicast here?)");
            return 0;
        }

        private sealed class SearchHandler : IDeviceSearchEventHandler
        {
            private readonly Action<List<FoundDevice>> _onFound;

            public SearchHandler(Action<List<FoundDevice>> onFound) { _onFound = onFound; }

            public void OnFoundDevices(List<FoundDevice> devices) => _onFound(devices);
        }

        /// <summary>
        /// The device log: saves TEXT to the log of a device on the stand-in camera and prints the
        /// log the driver hands to the UI (compressed JSON, unpacked here), one entry a line.
        /// </summary>
        private static int RunDeviceLog(string text)
        {
            using var camera = new OnvifCameraDevice();
            camera.Start();
            // No channel is configured or activated: the text is logged for channel 0 at Warning
            // level and the log is read back with an empty JSON request.
            var handler = new EventHandler { Print = false };
            var device = new DeviceOnvif(new Model(), handler, 1, "Camera 1");
            try
            {
                device.SetDeviceConfig("Camera 1", new NetworkConfig { Host = "127.0.0.1", Port = camera.Port, User = camera.Username, Password = camera.Password }, new List<DigitalOutputConfig>(), null);
                device.SaveToDeviceLog(0, (int)Logging.LogLevel.Warning, text);
                string log = device.GetDeviceLog("{}", out bool compressed);
                // The out flag says whether the returned string is compressed, and only then is it
                // unpacked before deserializing; a null response or entry list prints nothing.
                var response = Serializer.Default.Deserialize<LogResponse>(compressed ? Helpers.Decompress(log) : log);
                foreach (var entry in response?.Entries ?? new List<string>())
                    Console.WriteLine(entry.TrimEnd());
                return 0;
            }
            finally
            {
                device.Terminate();
            }
        }

        /// <summary>
        /// The three device plug-ins, loaded by DeviceOnvif from Plugins/ beside the host, each on a
        /// stand-in camera with its vendor end: LPR metadata from the stream (021), a VCA event on
        /// the camera's web socket (026), a plate pushed over TCP after the notifier is set up (035).
        /// </summary>
        private static int RunPlugins()
        {
            // Each plug-in run returns 0 or 1, so failures counts the plug-ins that produced no
            // VCA event, and any such plug-in gives exit code 1.
            int failures = 0;
            // This run has no camera set-up or model data; the feed hands an LPR metadata packet
            // straight to channel 0's transport data.
            failures += RunPlugin("MilesightLprOnvifPlugin", null, null, (camera, device, handler) =>
                device.ProcessTransportCustomData(0, OnvifCameraDevice.LprMetadata("1AB2345", "Black", -0.5, -0.5, 0.5, 0.5)));
            // The camera gets an Intrusion rule before it starts. The feed waits for a VCA client,
            // prints the rule definitions the driver reports, and sends an Intrusion event stamped
            // with the current UTC time in round-trip format.
            failures += RunPlugin("ZaldeVik", camera => camera.VcaRules["Intrusion"] = new Dictionary<string, string> { ["1"] = "Fence" }, null, (camera, device, handler) =>
            {
                handler.WaitFor(() => camera.VcaClientCount > 0, TimeSpan.FromSeconds(10));
                Console.WriteLine("VCA rules: " + string.Join(", ", device.GetConfigurationData(0, ConfigurationFlags.MessageHandlers | ConfigurationFlags.VcaRuleDefs).VcaRuleDefs.Select(r => r.Id + " \"" + r.Title + "\"")));
                camera.SendVcaMessage("{\"tag\":\"Event\",\"ver\":\"1.0\",\"data\":[{\"BehaviorAlarmInfo\":[{\"Name\":\"Intrusion\",\"Type\":\"Intrusion\",\"Edge\":\"Rising\"," +
                                      "\"UtcTime\":\"" + DateTime.UtcNow.ToString("o") + "\",\"OriginUtcTime\":null,\"Object\":[]}]}],\"frame\":null}");
            });
            // A free port is taken first so that the notifier configuration the camera starts with
            // can name it. The feed waits for an LPR client, prints at most the first 120
            // characters of the camera's LPR configuration and raises a plate event.
            int pushPort = SoapServer.FreePort();
            failures += RunPlugin("MelteTix", camera => camera.LprConfiguration = "{\"notificators\":{\"tcpserver\":{\"enabled\":false,\"port\":" + pushPort + ",\"template\":\"\"}}}",
                new Dictionary<string, string> { [DeviceModelFeature.DeviceMelteTix] = "{\"Type\":\"Draretia\"}" }, (camera, device, handler) =>
                {
                    handler.WaitFor(() => camera.LprClientCount > 0, TimeSpan.FromSeconds(10));
                    Console.WriteLine("camera notifier: " + camera.LprConfiguration.Substring(0, Math.Min(120, camera.LprConfiguration.Length)) + "...");
                    camera.RaisePlateEvent("5T81234", "white");
                });
            return failures == 0 ? 0 : 1;
        }

        /// <summary>
        /// setUp runs before Start so the camera serves with its settings. The model's
        /// DevicePlugins entry names the one plug-in to load, and modelData entries are added after
        /// it, with a repeated key replacing the earlier value.
        /// </summary>
        private static int RunPlugin(string name, Action<OnvifCameraDevice> setUp, Dictionary<string, string> modelData, Action<OnvifCameraDevice, DeviceOnvif, EventHandler> feed)
        {
            Console.WriteLine("== plug-in " + name);
            var camera = new OnvifCameraDevice { Username = "admin", Password = "admin" };
            setUp?.Invoke(camera);
            camera.Start();
            var model = new Model();
            model.DataDict[DeviceModelFeature.DevicePlugins] = "{\"Plugins\":[{\"Name\":\"" + name + "\"}]}";
            foreach (var pair in modelData ?? new Dictionary<string, string>())
                model.DataDict[pair.Key] = pair.Value;
            var handler = new EventHandler();
            var device = new DeviceOnvif(model, handler, 1, name);
            try
            {
                device.SetDeviceConfig(name, new NetworkConfig { Host = "127.0.0.1", Port = camera.Port, User = "admin", Password = "admin" }, new List<DigitalOutputConfig>(), null);
                device.SetConfigData(0, "{}", false, null);
                device.ActivateChannel(0, true);
                handler.WaitFor(() => handler.Transports.ContainsKey(0), TimeSpan.FromSeconds(30));
                feed(camera, device, handler);
                // Success needs an event carrying at least one VCA event within 10 s; a null
                // VcaEvents compares as false.
                bool received = handler.WaitFor(() => handler.Events.Any(e => e.Events.VcaEvents?.Count > 0), TimeSpan.FromSeconds(10));
                Console.WriteLine(received ? "device event received" : "no device event");
                return received ? 0 : 1;
            }
            finally
            {
                device.Terminate();
                camera.Dispose();
            }
        }
    }
}
