// Example host for 011_OnvifServer: does the part of the product's server process, which is not in
// the repository. It creates the plug-in's RpcObject through its RpcFactory with an in-process
// transport, answers the plug-in's callbacks (users, recordings, status, motion), configures one or
// two virtual ONVIF devices on 127.0.0.1, pushes channel parameters and, every few seconds, motion.
// Point an ONVIF client at http://127.0.0.1:<port>/onvif/device_service (user admin, password admin).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using OnvifServer;
using Ri.Rpc.Managed;

/// <summary>
/// Passes each request's bytes straight to the receiving side's CallMethod and returns its reply on
/// the same thread, so every call blocks until the other side has handled it. The class implements
/// both transport interfaces so that one type carries the plug-in's callbacks into the host core
/// and the host's proxy calls into the plug-in.
/// </summary>
class InProcessTransport : Ri.ProcessRpc.IRpcTransport, IRpcCoreTransport
{
    private readonly Func<ReadOnlyMemory<byte>, ReadOnlyMemory<byte>> _call;
    public InProcessTransport(Func<ReadOnlyMemory<byte>, ReadOnlyMemory<byte>> call) => _call = call;
    public ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input) => _call(input);
}

/// <summary>The host's side of the callbacks: its users (HA1 of the digest realm) and its recordings.</summary>
class Host : IOnvifServerManagerEventHandler
{
    /// <summary>
    /// The realm is hashed into every HA1 that FindUser returns, so a client's digest answer only
    /// matches if it was computed with this same realm.
    /// </summary>
    public const string Realm = "CMSSystem";
    /// <summary>
    /// Maps each user name to its plain password, and FindUser hashes it on every lookup. The
    /// default comparer makes user names case-sensitive.
    /// </summary>
    public Dictionary<string, string> Users = new Dictionary<string, string> { ["admin"] = "admin" };
    public List<RecordingData> Recordings = new List<RecordingData>();

    /// <summary>
    /// This is a field rather than a property so that Interlocked.Increment and Volatile.Read can
    /// take it by ref. Callbacks increment it while Main polls it from its own thread.
    /// </summary>
    public int StatusUpdates;

    public void OnStatusUpdated()
    {
        Interlocked.Increment(ref StatusUpdates);
        Console.WriteLine("host: device status changed");
    }

    public void OnMotionDataUpdated(MotionData motionData) => Console.WriteLine($"host: motion on channel {motionData.ChannelId}: {motionData.MotionPresent}");

    /// <summary>
    /// The same list instance is handed out on every call, whatever the serverId, so both devices
    /// report the same recordings.
    /// </summary>
    public void OnRequestServerRecordings(int serverId, out List<RecordingData> recordings) => recordings = Recordings;

    /// <summary>
    /// An unknown or null user name gives false with userId 0 and ha1 null. On success userId is
    /// still 0.
    /// </summary>
    public bool FindUser(int serverId, string userName, out int userId, out string ha1)
    {
        userId = 0;
        ha1 = null;
        if (userName == null || !Users.TryGetValue(userName, out var password))
            return false;
        // HA1 is the lowercase hex MD5 of "user:realm:password". For the default user that is the
        // MD5 of "admin:CMSSystem:admin".
        ha1 = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes($"{userName}:{Realm}:{password}"))).ToLowerInvariant();
        return true;
    }
}

static class Program
{
    /// <summary>
    /// Both devices get the same single channel 0 with the same RTSP paths and ports. Only the id,
    /// name, serial number and listening port differ.
    /// </summary>
    public static ServerConfiguration Device(int id, int port) => new ServerConfiguration
    {
        IsEnabled = true,
        ProductVersion = "1.0.0.0",
        ResourceId = id,
        DeviceName = "Virtual camera " + id,
        ListeningAddressIPv4 = "127.0.0.1",
        ListenPort = port,
        UserName = "admin",
        Password = "admin",
        Channels = new List<DeviceChannelConfiguration>
        {
            new DeviceChannelConfiguration { ChannelId = 0, ChannelName = "Entrance", MainStreamRtspPath = "/live/0", MainStreamRtspPort = 8554, SubStreamRtspPath = "/live/0s", SubStreamRtspPort = 8554, SourceIdentifier = "Camera-1" },
        },
        DeviceInformation = new DeviceInformation { Manufacturer = "Example", Model = "Virtual ONVIF device", FirmwareVersion = "1.0", SerialNumber = "SN-" + id, HardwareId = "HW-1" },
    };

    static void Main(string[] args)
    {
        // The first argument is the first device's port, and the second device listens one port
        // higher, so the default gives 8080 and 8081. The second argument is the run time in
        // seconds. A non-numeric argument makes int.Parse throw.
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        int seconds = args.Length > 1 ? int.Parse(args[1]) : 60;

        var host = new Host();
        // Taking one timestamp keeps the recording's range and its track's range identical: two
        // hours back to now, as OLE Automation dates.
        var now = DateTime.UtcNow;
        host.Recordings.Add(new RecordingData
        {
            Id = "rec-0", ChannelId = 0, StreamType = EStream.Main, Status = RecordingStatusType.Recording,
            DateFrom = now.AddHours(-2).ToOADate(), DateUntil = now.ToOADate(),
            Tracks = new List<TrackData> { new TrackData { Type = TrackDataType.Video, DateFrom = now.AddHours(-2).ToOADate(), DateUntil = now.ToOADate() } },
        });

        // The handler stub is registered as the global stub under Guid.Empty. The plug-in's
        // callbacks arrive through the transport passed to CreateRpcObject, which feeds
        // hostCore.CallMethod.
        var hostCore = new RpcCore();
        hostCore.RegisterGlobalStub(Guid.Empty, Stub_IOnvifServerManagerEventHandler.CreateStub(host));
        var rpcObject = new RpcFactory().CreateRpcObject(new InProcessTransport(hostCore.CallMethod));
        // The plug-in's RpcObject, cast to IRpcTransport, is its entry point. The proxy's calls
        // travel through a second in-process transport into it.
        var manager = Proxy_IOnvifServerManager.CreateProxy(Guid.Empty, new RpcRemoteCore(new InProcessTransport(((Ri.ProcessRpc.IRpcTransport)rpcObject).CallMethod)));

        // The dictionary keys 1 and 2 are the server ids that the later SetChannelsParameters and
        // UpdateChannelMotion calls address.
        manager.UpdateConfiguration(new Dictionary<int, ServerConfiguration> { [1] = Device(1, port), [2] = Device(2, port + 1) });
        var parameters = new ChannelParameters
        {
            MainVideoParameters = new VideoParameters { Width = 1920, Height = 1080, Framerate = 25, VideoCodecIANA = "H264" },
            SubstreamVideoParameters = new VideoParameters { Width = 640, Height = 360, Framerate = 25, VideoCodecIANA = "H264" },
            AudioParameters = new AudioParameters { BitrateKbps = 64, SampleRateHz = 8000, ChannelNumber = 1, AudioCodecIANA = "G711-0" },
        };
        // Each device reports its status once its listener has bound its port (or failed to).
        for (int i = 0; i < 50 && Volatile.Read(ref host.StatusUpdates) < 2; i++)
            Thread.Sleep(100);
        // The wait above ends after two status callbacks or after 5 s (50 × 100 ms), whichever
        // comes first. The parameters are sent either way, and one instance serves channel 0 of
        // both devices.
        manager.SetChannelsParameters(1, new Dictionary<int, ChannelParameters> { [0] = parameters });
        manager.SetChannelsParameters(2, new Dictionary<int, ChannelParameters> { [0] = parameters });
        // Prints one line per device id with the status the manager returns, whether or not its
        // listener bound.
        foreach (var status in manager.GetDeviceStatus())
            Console.WriteLine($"host: device {status.Key} status {status.Value.ErrorCode} {status.Value.ErrorDescription}");
        Console.WriteLine($"host: ONVIF devices at http://127.0.0.1:{port}/onvif/device_service and http://127.0.0.1:{port + 1}/onvif/device_service (admin/admin) for {seconds} s");

        bool motion = false;
        // With the default of 60 seconds, t runs 0, 5, …, 55, giving 12 pushes over 60 s. With 7
        // seconds, t runs 0 and 5, giving 2 pushes over 10 s.
        for (int t = 0; t < seconds; t += 5)
        {
            Thread.Sleep(5000);
            // Motion is toggled before each push, so the first push reports motion, the second
            // reports none, and so on.
            motion = !motion;
            // Only device 1 receives motion. The 2×1 grid has two cells: the first is 1 while
            // motion is present, and the second is always 0.
            manager.UpdateChannelMotion(1, new MotionData { ChannelId = 0, Stream = EStream.Main, Timestamp = DateTime.UtcNow.ToOADate(), MotionPresent = motion, Width = 2, Height = 1, GridData = new List<byte> { (byte)(motion ? 1 : 0), 0 } });
        }
        manager.Terminate();
        Console.WriteLine("host: terminated");
    }
}
