using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CYNOTECManagedDevices;
using CYNOTECManagedDevices.Onvif;
using NetworkConfig = CYNOTECManagedDevices.NetworkConfig;
using CYNOTECManagedDevices.Serialization.Data;
using OnvifCamera;

namespace Tests.CYNOTECManagedDevices
{
    /// <summary>What the recording server gets from a driver, kept for the tests to wait on.</summary>
    internal sealed class RecordingHandler : IDeviceEventHandler
    {
        /// <summary>
        /// Guards Events and Errors, which the driver's callbacks write while the test thread reads
        /// them.
        /// </summary>
        private readonly object _lock = new object();
        public readonly List<(int Channel, DeviceEvents Events)> Events = new List<(int, DeviceEvents)>();
        public readonly ConcurrentDictionary<int, ITransportConfiguration> Transports = new ConcurrentDictionary<int, ITransportConfiguration>();
        public readonly List<(int Channel, int Code, string Text)> Errors = new List<(int, int, string)>();

        public void OnDeviceEvent(int channelId, DeviceEvents deviceEvents) { lock (_lock) Events.Add((channelId, deviceEvents)); }

        public void OnChannelError(int channelId, int errorCode, string description) { lock (_lock) Errors.Add((channelId, errorCode, description)); }

        /// <summary>
        /// A later configuration for the same channel replaces the earlier one.
        /// </summary>
        public void OnTransportConfigurationUpdated(int channelId, ITransportConfiguration configuration) => Transports[channelId] = configuration;

        public void OnChannelStateUpdated(int channelId, string state) { }

        public DeviceEvents[] EventsWhere(Func<DeviceEvents, bool> match)
        {
            // Returns a copied array, so callers can enumerate it after the lock is released.
            lock (_lock) return Events.Select(e => e.Events).Where(match).ToArray();
        }

        /// <summary>Polls until condition holds; false after timeout.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 20000)
        {
            // The condition is checked before any sleep, so a condition that already holds returns
            // true at once, even with a timeout of 0.
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                // false is returned only after a failed check past the deadline; otherwise the
                // condition is polled about every 50 ms.
                if (DateTime.UtcNow > until) return false;
                Thread.Sleep(50);
            }
            return true;
        }
    }

    /// <summary>A stand-in ONVIF camera on 127.0.0.1 and a DeviceOnvif on it with channel 0 started.</summary>
    internal sealed class DeviceSession : IDisposable
    {
        public readonly OnvifCameraDevice Camera;
        public readonly RecordingHandler Handler = new RecordingHandler();
        public readonly DeviceOnvif Device;

        public DeviceSession(Model model = null, string channelData = "{}", bool monitor = false, Action<OnvifCameraDevice> setUp = null)
        {
            // These credentials match the ones Network gives to the driver.
            Camera = new OnvifCameraDevice { Username = "admin", Password = "secret" };
            // Runs before Start, so anything the test sets on the camera is in place before the
            // driver first contacts it.
            setUp?.Invoke(Camera);
            Camera.Start();
            Device = new DeviceOnvif(model ?? new Model(), Handler, 7, "Camera");
            Device.SetDeviceConfig("Camera", Network, new List<DigitalOutputConfig>(), null);
            // channelData defaults to "{}", an empty channel configuration.
            Device.SetConfigData(0, channelData, true, null);
            Device.ActivateChannel(0, true);
            // Monitoring is turned on only when the test asks for it.
            if (monitor)
                Device.UpdateMonitoringStatus(0, true);
            // The channel counts as started once the handler holds an RTSP transport with a
            // non-null Path for channel 0; otherwise this throws after WaitFor's 20 s default.
            if (!RecordingHandler.WaitFor(() => Transport?.Path != null))
                throw new TimeoutException("The channel did not start.");
        }

        /// <summary>
        /// Built anew on each read from the port the camera took when it started.
        /// </summary>
        public NetworkConfig Network => new NetworkConfig { Host = "127.0.0.1", Port = Camera.Port, User = "admin", Password = "secret" };

        /// <summary>
        /// null when nothing has been reported for channel 0 yet, or when the configuration is not
        /// an RTSP one.
        /// </summary>
        public TransportConfigRtsp Transport => Handler.Transports.TryGetValue(0, out var t) ? t as TransportConfigRtsp : null;

        public void Dispose()
        {
            // The driver is terminated before the camera it talks to is disposed.
            Device.Terminate();
            Camera.Dispose();
        }

        /// <summary>Debug or Release, as this test assembly was built.</summary>
        public static string Configuration => new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;

        /// <summary>
        /// Walks up from the test output folder until a folder holding Product.slnx is found; if
        /// none is found, root ends as null and FullName throws.
        /// </summary>
        public static string RepositoryRoot
        {
            get
            {
                var root = new DirectoryInfo(AppContext.BaseDirectory);
                while (root != null && !File.Exists(Path.Combine(root.FullName, "Product.slnx")))
                    root = root.Parent;
                return root.FullName;
            }
        }

        /// <summary>Puts a plug-in where DeviceOnvif loads it from: Plugins/NAME/NAME.dll beside CYNOTECManagedDevices.dll.</summary>
        public static void InstallPlugin(string part, string name)
        {
            // For part "026_ZaldeVik" and name "ZaldeVik" this gives
            // ROOT/026_ZaldeVik/bin/CONFIG/net10.0/ZaldeVik.dll, built in the same configuration
            // as the tests.
            string source = Path.Combine(RepositoryRoot, part, "bin", Configuration, "net10.0", name + ".dll");
            string target = Path.Combine(Path.GetDirectoryName(typeof(DeviceOnvif).Assembly.Location), "Plugins", name);
            // CreateDirectory does nothing if the folder exists, and Copy overwrites, so
            // installing the same plug-in in several tests works.
            Directory.CreateDirectory(target);
            File.Copy(source, Path.Combine(target, name + ".dll"), true);
        }
    }
}
