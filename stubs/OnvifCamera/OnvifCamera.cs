// Stand-in for an ONVIF IP camera (device, media, PTZ, imaging, device I/O, events, search and replay
// services) on 127.0.0.1. Every answer comes from the state below, and the set operations change it:
// a PTZ position moves, a relay switches, a preset is saved, imaging and network settings change.
// A host puts events in with RaiseEvent; they are handed out by PullMessages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace OnvifCamera
{
    public class PtzPosition
    {
        public float Pan, Tilt, Zoom;
    }

    public class Preset
    {
        public string Token, Name;
        public PtzPosition Position;
    }

    public class Relay
    {
        public string Token;
        public bool Active;
        public string Mode = "Bistable";
        public string DelayTime = "PT1S";
        public string IdleState = "open";
    }

    public class Recording
    {
        public string Token;
        public string SourceToken;
        public DateTime From, Until;
    }

    public class VideoEncoder
    {
        public string Token, Name, Encoding = "H264";
        public int Width, Height, FrameRate = 25, Bitrate = 4096, GovLength = 50;
        public float Quality = 5;
    }

    public partial class OnvifCameraDevice : SoapServer
    {
        private readonly object _lock = new object();
        /// <summary>
        /// One queue serves every pull point, so each event goes to whichever PullMessages call
        /// dequeues it first; an ONVIF device instead delivers each event to every subscription.
        /// </summary>
        private readonly Queue<XElement> _events = new Queue<XElement>();
        private readonly AutoResetEvent _eventArrived = new AutoResetEvent(false);
        private readonly Dictionary<string, object> _searches = new Dictionary<string, object>();
        private int _nextPreset = 1, _nextSearch = 1, _nextSubscription = 1;

        public OnvifCameraDevice(int port = 0)
            : base(port)
        {
            Encoders.Add(new VideoEncoder { Token = "VEC_1", Name = "Main", Width = 1920, Height = 1080 });
            Encoders.Add(new VideoEncoder { Token = "VEC_2", Name = "Sub", Width = 640, Height = 360, Bitrate = 512 });
            Relays.Add(new Relay { Token = "Relay_1" });
            Relays.Add(new Relay { Token = "Relay_2" });
        }

        public string Manufacturer { get; set; } = "StandIn";
        public string Model { get; set; } = "OnvifCamera-1";
        public string FirmwareVersion { get; set; } = "1.0";
        public bool HasPtz { get; set; } = true;
        public int RtspPort { get; set; } = 554;
        public List<VideoEncoder> Encoders { get; } = new List<VideoEncoder>();
        public PtzPosition Position { get; } = new PtzPosition();
        public PtzPosition Velocity { get; } = new PtzPosition();
        public PtzPosition Home { get; } = new PtzPosition();
        public List<Preset> Presets { get; } = new List<Preset>();
        public List<Relay> Relays { get; } = new List<Relay>();
        public Dictionary<string, float> Imaging { get; } = new Dictionary<string, float> { ["Brightness"] = 50, ["Contrast"] = 50, ["ColorSaturation"] = 50, ["Sharpness"] = 50 };
        public string IrCutFilter { get; set; } = "AUTO";
        public List<Recording> Recordings { get; } = new List<Recording>();
        public List<string> IPv4Addresses { get; } = new List<string> { "127.0.0.1/8" };
        public bool Dhcp { get; set; }
        public List<string> Gateways { get; } = new List<string> { "127.0.0.254" };
        public int RebootCount { get; private set; }

        private string Base => $"http://127.0.0.1:{Port}/onvif/";

        /// <summary>Queues an event for the pull points: a tt:Message on topic (e.g. "tns1:Device/Trigger/Relay").</summary>
        public void RaiseEvent(string topic, IDictionary<string, string> source, IDictionary<string, string> data, string operation = "Changed")
        {
            var message = new XElement(Ns.Wsnt + "NotificationMessage",
                new XElement(Ns.Wsnt + "Topic", new XAttribute("Dialect", "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet"), topic),
                new XElement(Ns.Wsnt + "Message",
                    new XElement(Ns.Tt + "Message",
                        new XAttribute("UtcTime", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)),
                        new XAttribute("PropertyOperation", operation),
                        new XElement(Ns.Tt + "Source", source?.Select(x => new XElement(Ns.Tt + "SimpleItem", new XAttribute("Name", x.Key), new XAttribute("Value", x.Value)))),
                        new XElement(Ns.Tt + "Data", data?.Select(x => new XElement(Ns.Tt + "SimpleItem", new XAttribute("Name", x.Key), new XAttribute("Value", x.Value)))))));
            lock (_lock)
                _events.Enqueue(message);
            _eventArrived.Set();
        }

        protected override object Handle(XElement op, Uri url)
        {
            string name = op.Name.LocalName;
            XNamespace ns = op.Name.Namespace;
            lock (_lock)
            {
                if (ns == Ns.Tds) return Device(name, op);
                if (ns == Ns.Trt) return Media(name, op);
                if (ns == Ns.Tptz && HasPtz) return Ptz(name, op);
                if (ns == Ns.Timg) return ImagingOp(name, op);
                if (ns == Ns.Tmd) return DeviceIO(name, op);
                if (ns == Ns.Tse) return Search(name, op);
                if (ns == Ns.Trp) return Replay(name, op);
            }
            if (ns == Ns.Tev || ns == Ns.Wsnt) return Events(name, op, url);
            throw NotSupported();
        }

        private static SoapFault NotSupported() => new SoapFault("Receiver", "ter:ActionNotSupported", "Optional action not implemented");

        private static XElement R(XNamespace ns, string name, params object[] content) => new XElement(ns + (name + "Response"), content);

        private static XElement Tt(string name, params object[] content) => new XElement(Ns.Tt + name, content);

        private static string Text(XElement op, string name) => op.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;

        private static string F(float value) => value.ToString(CultureInfo.InvariantCulture);

        // ---- device service
        private object Device(string name, XElement op)
        {
            switch (name)
            {
                case "GetSystemDateAndTime":
                    var now = DateTime.UtcNow;
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "SystemDateAndTime", Tt("DateTimeType", "Manual"), Tt("DaylightSavings", "false"),
                        Tt("TimeZone", Tt("TZ", "UTC0")),
                        Tt("UTCDateTime", Tt("Time", Tt("Hour", now.Hour), Tt("Minute", now.Minute), Tt("Second", now.Second)),
                            Tt("Date", Tt("Year", now.Year), Tt("Month", now.Month), Tt("Day", now.Day)))));
                case "GetDeviceInformation":
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "Manufacturer", Manufacturer), new XElement(Ns.Tds + "Model", Model),
                        new XElement(Ns.Tds + "FirmwareVersion", FirmwareVersion), new XElement(Ns.Tds + "SerialNumber", "SN" + Port), new XElement(Ns.Tds + "HardwareId", "HW1"));
                // The Category argument is not read, so the full set comes back for every request,
                // where a device returns only the category asked for.
                case "GetCapabilities":
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "Capabilities",
                        Tt("Device", Tt("XAddr", Base + "device_service")),
                        Tt("Events", Tt("XAddr", Base + "event_service"), Tt("WSSubscriptionPolicySupport", "false"), Tt("WSPullPointSupport", "true"), Tt("WSPausableSubscriptionManagerInterfaceSupport", "false")),
                        Tt("Imaging", Tt("XAddr", Base + "imaging_service")),
                        Tt("Media", Tt("XAddr", Base + "media_service")),
                        HasPtz ? Tt("PTZ", Tt("XAddr", Base + "ptz_service")) : null));
                case "GetServices":
                    // IncludeCapability is not read and no Capabilities element is ever added,
                    // unlike a device, which includes each service's capabilities when asked;
                    // every service also reports version 2.60.
                    return R(Ns.Tds, name, Services().Select(s => new XElement(Ns.Tds + "Service",
                        new XElement(Ns.Tds + "Namespace", s.Item1), new XElement(Ns.Tds + "XAddr", Base + s.Item2),
                        new XElement(Ns.Tds + "Version", new XElement(Ns.Tt + "Major", 2), new XElement(Ns.Tt + "Minor", 60)))));
                case "GetServiceCapabilities":
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "Capabilities", new XElement(Ns.Tds + "Network"),
                        new XElement(Ns.Tds + "Security", new XAttribute("UsernameToken", "true"), new XAttribute("HttpDigest", "true")), new XElement(Ns.Tds + "System")));
                case "GetNetworkProtocols":
                    return R(Ns.Tds, name,
                        new XElement(Ns.Tds + "NetworkProtocols", Tt("Name", "HTTP"), Tt("Enabled", "true"), Tt("Port", Port)),
                        new XElement(Ns.Tds + "NetworkProtocols", Tt("Name", "RTSP"), Tt("Enabled", "true"), Tt("Port", RtspPort)));
                case "GetRelayOutputs":
                    return R(Ns.Tds, name, Relays.Select(r => RelayElement(Ns.Tds + "RelayOutputs", r)));
                case "SetRelayOutputState":
                    SetRelayState(Text(op, "RelayOutputToken"), Text(op, "LogicalState"));
                    return R(Ns.Tds, name);
                case "SetRelayOutputSettings":
                    SetRelaySettings(Text(op, "RelayOutputToken"), op.Element(Ns.Tds + "Properties"));
                    return R(Ns.Tds, name);
                case "GetUsers":
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "User", Tt("Username", Username), Tt("UserLevel", "Administrator")));
                // Only the counter moves: nothing restarts and no state is reset, whereas a device
                // drops off the network for a while and comes back.
                case "SystemReboot":
                    RebootCount++;
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "Message", "Rebooting"));
                case "GetNetworkInterfaces":
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "NetworkInterfaces", new XAttribute("token", "eth0"), Tt("Enabled", "true"),
                        Tt("Info", Tt("Name", "eth0"), Tt("HwAddress", "00:11:22:33:44:55"), Tt("MTU", 1500)),
                        Tt("IPv4", Tt("Enabled", "true"), Tt("Config",
                            IPv4Addresses.Select(a => Tt("Manual", Tt("Address", a.Split('/')[0]), Tt("PrefixLength", a.Split('/')[1]))),
                            Dhcp ? Tt("FromDHCP", Tt("Address", "127.0.0.2"), Tt("PrefixLength", 8)) : null,
                            Tt("DHCP", Dhcp ? "true" : "false")))));
                // The addresses are only stored and echoed back by GetNetworkInterfaces; the
                // server keeps listening where it was, while a device changes the address it
                // answers on.
                case "SetNetworkInterfaces":
                    var ipv4 = op.Descendants(Ns.Tt + "IPv4").FirstOrDefault();
                    if (ipv4?.Element(Ns.Tt + "DHCP") != null) Dhcp = (bool)ipv4.Element(Ns.Tt + "DHCP");
                    var manual = ipv4?.Elements(Ns.Tt + "Manual").Select(m => m.Element(Ns.Tt + "Address").Value + "/" + m.Element(Ns.Tt + "PrefixLength").Value).ToList();
                    if (manual != null && manual.Count > 0) { IPv4Addresses.Clear(); IPv4Addresses.AddRange(manual); }
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "RebootNeeded", "false"));
                case "GetNetworkDefaultGateway":
                    return R(Ns.Tds, name, new XElement(Ns.Tds + "NetworkGateway", Gateways.Select(g => Tt("IPv4Address", g))));
                case "SetNetworkDefaultGateway":
                    Gateways.Clear();
                    Gateways.AddRange(op.Elements(Ns.Tds + "IPv4Address").Select(e => e.Value));
                    return R(Ns.Tds, name);
                default:
                    throw NotSupported();
            }
        }

        private IEnumerable<Tuple<string, string>> Services()
        {
            yield return Tuple.Create("http://www.onvif.org/ver10/device/wsdl", "device_service");
            yield return Tuple.Create("http://www.onvif.org/ver10/media/wsdl", "media_service");
            if (HasPtz) yield return Tuple.Create("http://www.onvif.org/ver20/ptz/wsdl", "ptz_service");
            yield return Tuple.Create("http://www.onvif.org/ver20/imaging/wsdl", "imaging_service");
            yield return Tuple.Create("http://www.onvif.org/ver10/deviceIO/wsdl", "deviceio_service");
            yield return Tuple.Create("http://www.onvif.org/ver10/events/wsdl", "event_service");
            yield return Tuple.Create("http://www.onvif.org/ver10/search/wsdl", "search_service");
            yield return Tuple.Create("http://www.onvif.org/ver10/replay/wsdl", "replay_service");
        }

        private XElement RelayElement(XName name, Relay relay) =>
            new XElement(name, new XAttribute("token", relay.Token),
                Tt("Properties", Tt("Mode", relay.Mode), Tt("DelayTime", relay.DelayTime), Tt("IdleState", relay.IdleState)));

        private Relay FindRelay(string token) => Relays.FirstOrDefault(r => r.Token == token) ?? throw new SoapFault("Sender", "ter:InvalidArgVal", "No such relay: " + token);

        private void SetRelayState(string token, string state) => FindRelay(token).Active = state == "active";

        private void SetRelaySettings(string token, XElement properties)
        {
            var relay = FindRelay(token);
            relay.Mode = (string)properties.Element(Ns.Tt + "Mode") ?? relay.Mode;
            relay.DelayTime = (string)properties.Element(Ns.Tt + "DelayTime") ?? relay.DelayTime;
            relay.IdleState = (string)properties.Element(Ns.Tt + "IdleState") ?? relay.IdleState;
        }

        // ---- media service
        private XElement EncoderElement(XName name, VideoEncoder e) =>
            new XElement(name, new XAttribute("token", e.Token), Tt("Name", e.Name), Tt("UseCount", 1), Tt("Encoding", e.Encoding),
                Tt("Resolution", Tt("Width", e.Width), Tt("Height", e.Height)), Tt("Quality", F(e.Quality)),
                Tt("RateControl", Tt("FrameRateLimit", e.FrameRate), Tt("EncodingInterval", 1), Tt("BitrateLimit", e.Bitrate)),
                Tt("H264", Tt("GovLength", e.GovLength), Tt("H264Profile", "Main")),
                Tt("Multicast", Tt("Address", Tt("Type", "IPv4"), Tt("IPv4Address", "239.0.0.1")), Tt("Port", 0), Tt("TTL", 1), Tt("AutoStart", "false")),
                Tt("SessionTimeout", "PT60S"));

        private XElement VideoSourceConfiguration(XName name) =>
            new XElement(name, new XAttribute("token", "VSC_1"), Tt("Name", "Source"), Tt("UseCount", 2), Tt("SourceToken", "VS_1"),
                Tt("Bounds", new XAttribute("x", 0), new XAttribute("y", 0), new XAttribute("width", 1920), new XAttribute("height", 1080)));

        private XElement PtzConfiguration(XName name) =>
            new XElement(name, new XAttribute("token", "PTZ_1"), Tt("Name", "PTZ"), Tt("UseCount", 2), Tt("NodeToken", "Node_1"),
                Tt("DefaultAbsolutePantTiltPositionSpace", "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace"),
                Tt("DefaultAbsoluteZoomPositionSpace", "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace"),
                Tt("DefaultRelativePanTiltTranslationSpace", "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationGenericSpace"),
                Tt("DefaultRelativeZoomTranslationSpace", "http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace"),
                Tt("DefaultContinuousPanTiltVelocitySpace", "http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace"),
                Tt("DefaultContinuousZoomVelocitySpace", "http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace"),
                Tt("DefaultPTZSpeed", Tt("PanTilt", new XAttribute("x", 1), new XAttribute("y", 1)), Tt("Zoom", new XAttribute("x", 1))),
                Tt("DefaultPTZTimeout", "PT5S"),
                Tt("PanTiltLimits", Tt("Range", Tt("URI", "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace"), Range("XRange", -1, 1), Range("YRange", -1, 1))),
                Tt("ZoomLimits", Tt("Range", Tt("URI", "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace"), Range("XRange", 0, 1))));

        private static XElement Range(string name, float min, float max) => Tt(name, Tt("Min", F(min)), Tt("Max", F(max)));

        private XElement Profile(XName name, int index)
        {
            var encoder = Encoders[index];
            return new XElement(name, new XAttribute("token", "Profile_" + (index + 1)), new XAttribute("fixed", "true"), Tt("Name", encoder.Name),
                VideoSourceConfiguration(Ns.Tt + "VideoSourceConfiguration"), EncoderElement(Ns.Tt + "VideoEncoderConfiguration", encoder),
                HasPtz ? PtzConfiguration(Ns.Tt + "PTZConfiguration") : null);
        }

        private int ProfileIndex(XElement op)
        {
            string token = Text(op, "ProfileToken");
            int index = Enumerable.Range(0, Encoders.Count).FirstOrDefault(i => "Profile_" + (i + 1) == token, -1);
            if (index < 0) throw new SoapFault("Sender", "ter:NoProfile", "No such profile: " + token);
            return index;
        }

        private object Media(string name, XElement op)
        {
            switch (name)
            {
                case "GetProfiles":
                    return R(Ns.Trt, name, Enumerable.Range(0, Encoders.Count).Select(i => Profile(Ns.Trt + "Profiles", i)));
                case "GetProfile":
                    return R(Ns.Trt, name, Profile(Ns.Trt + "Profile", ProfileIndex(op)));
                case "GetVideoSources":
                    return R(Ns.Trt, name, new XElement(Ns.Trt + "VideoSources", new XAttribute("token", "VS_1"), Tt("Framerate", 25), Tt("Resolution", Tt("Width", 1920), Tt("Height", 1080))));
                case "GetVideoSourceConfigurations":
                    return R(Ns.Trt, name, VideoSourceConfiguration(Ns.Trt + "Configurations"));
                case "GetVideoEncoderConfigurationOptions":
                    return R(Ns.Trt, name, new XElement(Ns.Trt + "Options", Tt("QualityRange", Tt("Min", 0), Tt("Max", 10)),
                        Tt("H264", Tt("ResolutionsAvailable", Tt("Width", 1920), Tt("Height", 1080)), Tt("ResolutionsAvailable", Tt("Width", 1280), Tt("Height", 720)),
                            Tt("ResolutionsAvailable", Tt("Width", 640), Tt("Height", 360)), Tt("GovLengthRange", Tt("Min", 1), Tt("Max", 150)),
                            Tt("FrameRateRange", Tt("Min", 1), Tt("Max", 30)), Tt("EncodingIntervalRange", Tt("Min", 1), Tt("Max", 1)),
                            Tt("H264ProfilesSupported", "Baseline"), Tt("H264ProfilesSupported", "Main"), Tt("H264ProfilesSupported", "High")),
                        Tt("Extension", Tt("H264", Tt("ResolutionsAvailable", Tt("Width", 1920), Tt("Height", 1080)), Tt("GovLengthRange", Tt("Min", 1), Tt("Max", 150)),
                            Tt("FrameRateRange", Tt("Min", 1), Tt("Max", 30)), Tt("EncodingIntervalRange", Tt("Min", 1), Tt("Max", 1)),
                            Tt("H264ProfilesSupported", "Main"), Tt("BitrateRange", Tt("Min", 64), Tt("Max", 16384))))));
                case "SetVideoEncoderConfiguration":
                    var configuration = op.Element(Ns.Trt + "Configuration");
                    // Values are stored as given, with no check against what
                    // GetVideoEncoderConfigurationOptions advertises, whereas a device refuses
                    // with a fault a configuration it cannot apply.
                    var encoder = Encoders.FirstOrDefault(e => e.Token == (string)configuration.Attribute("token")) ?? throw new SoapFault("Sender", "ter:NoConfig", "No such configuration");
                    encoder.Encoding = (string)configuration.Element(Ns.Tt + "Encoding") ?? encoder.Encoding;
                    var resolution = configuration.Element(Ns.Tt + "Resolution");
                    if (resolution != null) { encoder.Width = (int)resolution.Element(Ns.Tt + "Width"); encoder.Height = (int)resolution.Element(Ns.Tt + "Height"); }
                    encoder.Quality = (float?)configuration.Element(Ns.Tt + "Quality") ?? encoder.Quality;
                    var rate = configuration.Element(Ns.Tt + "RateControl");
                    if (rate != null) { encoder.FrameRate = (int?)rate.Element(Ns.Tt + "FrameRateLimit") ?? encoder.FrameRate; encoder.Bitrate = (int?)rate.Element(Ns.Tt + "BitrateLimit") ?? encoder.Bitrate; }
                    encoder.GovLength = (int?)configuration.Element(Ns.Tt + "H264")?.Element(Ns.Tt + "GovLength") ?? encoder.GovLength;
                    return R(Ns.Trt, name);
                // StreamSetup (stream type and transport) is not read, so every request for a
                // profile gets the same URI, unlike a device, which answers by the setup asked
                // for.
                case "GetStreamUri":
                    int index = ProfileIndex(op);
                    return R(Ns.Trt, name, new XElement(Ns.Trt + "MediaUri", Tt("Uri", $"rtsp://127.0.0.1:{RtspPort}/stream{index + 1}"),
                        Tt("InvalidAfterConnect", "false"), Tt("InvalidAfterReboot", "false"), Tt("Timeout", "PT0S")));
                default:
                    throw NotSupported();
            }
        }

        // ---- PTZ service
        private static XElement Vector(XName name, PtzPosition p) =>
            new XElement(name, Tt("PanTilt", new XAttribute("x", F(p.Pan)), new XAttribute("y", F(p.Tilt))), Tt("Zoom", new XAttribute("x", F(p.Zoom))));

        private static void Read(XElement vector, PtzPosition into, bool relative)
        {
            var panTilt = vector?.Element(Ns.Tt + "PanTilt");
            var zoom = vector?.Element(Ns.Tt + "Zoom");
            if (panTilt != null)
            {
                float x = (float)panTilt.Attribute("x"), y = (float)panTilt.Attribute("y");
                into.Pan = Clamp(relative ? into.Pan + x : x, -1, 1);
                into.Tilt = Clamp(relative ? into.Tilt + y : y, -1, 1);
            }
            if (zoom != null)
            {
                float x = (float)zoom.Attribute("x");
                into.Zoom = Clamp(relative ? into.Zoom + x : x, relative ? 0 : -1, 1);
            }
        }

        private static float Clamp(float v, float min, float max) => Math.Max(min, Math.Min(max, v));

        private XElement Node(XName name) =>
            new XElement(name, new XAttribute("token", "Node_1"), Tt("Name", "PTZ"),
                Tt("SupportedPTZSpaces",
                    Tt("AbsolutePanTiltPositionSpace", Tt("URI", "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace"), Range("XRange", -1, 1), Range("YRange", -1, 1)),
                    Tt("AbsoluteZoomPositionSpace", Tt("URI", "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace"), Range("XRange", 0, 1)),
                    Tt("RelativePanTiltTranslationSpace", Tt("URI", "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationGenericSpace"), Range("XRange", -1, 1), Range("YRange", -1, 1)),
                    Tt("RelativeZoomTranslationSpace", Tt("URI", "http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace"), Range("XRange", -1, 1)),
                    Tt("ContinuousPanTiltVelocitySpace", Tt("URI", "http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace"), Range("XRange", -1, 1), Range("YRange", -1, 1)),
                    Tt("ContinuousZoomVelocitySpace", Tt("URI", "http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace"), Range("XRange", -1, 1)),
                    Tt("PanTiltSpeedSpace", Tt("URI", "http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace"), Range("XRange", 0, 1)),
                    Tt("ZoomSpeedSpace", Tt("URI", "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace"), Range("XRange", 0, 1))),
                Tt("MaximumNumberOfPresets", 16), Tt("HomeSupported", "true"));

        private object Ptz(string name, XElement op)
        {
            switch (name)
            {
                case "GetNodes":
                    return R(Ns.Tptz, name, Node(Ns.Tptz + "PTZNode"));
                // GetNode here and GetConfiguration below do not read the token, so any token,
                // even an unknown one, gets the single node or configuration; a device answers an
                // unknown token with a fault.
                case "GetNode":
                    return R(Ns.Tptz, name, Node(Ns.Tptz + "PTZNode"));
                case "GetConfigurations":
                    return R(Ns.Tptz, name, PtzConfiguration(Ns.Tptz + "PTZConfiguration"));
                case "GetConfiguration":
                    return R(Ns.Tptz, name, PtzConfiguration(Ns.Tptz + "PTZConfiguration"));
                case "GetConfigurationOptions":
                    return R(Ns.Tptz, name, new XElement(Ns.Tptz + "PTZConfigurationOptions", Tt("Spaces", Node(Ns.Tt + "Node").Element(Ns.Tt + "SupportedPTZSpaces").Elements()), Tt("PTZTimeout", Tt("Min", "PT1S"), Tt("Max", "PT60S"))));
                case "GetPresets":
                    return R(Ns.Tptz, name, Presets.Select(p => new XElement(Ns.Tptz + "Preset", new XAttribute("token", p.Token), Tt("Name", p.Name), Vector(Ns.Tt + "PTZPosition", p.Position))));
                case "SetPreset":
                    string token = Text(op, "PresetToken");
                    var preset = Presets.FirstOrDefault(p => p.Token == token);
                    if (preset == null)
                    {
                        if (Presets.Count >= 16) throw new SoapFault("Receiver", "ter:TooManyPresets", "Preset list is full");
                        preset = new Preset { Token = string.IsNullOrEmpty(token) ? "Preset_" + _nextPreset++ : token };
                        Presets.Add(preset);
                    }
                    preset.Name = Text(op, "PresetName") ?? preset.Name ?? preset.Token;
                    preset.Position = new PtzPosition { Pan = Position.Pan, Tilt = Position.Tilt, Zoom = Position.Zoom };
                    return R(Ns.Tptz, name, new XElement(Ns.Tptz + "PresetToken", preset.Token));
                case "RemovePreset":
                    if (Presets.RemoveAll(p => p.Token == Text(op, "PresetToken")) == 0) throw new SoapFault("Sender", "ter:NoToken", "No such preset");
                    return R(Ns.Tptz, name);
                case "GotoPreset":
                    var target = Presets.FirstOrDefault(p => p.Token == Text(op, "PresetToken")) ?? throw new SoapFault("Sender", "ter:NoToken", "No such preset");
                    (Position.Pan, Position.Tilt, Position.Zoom) = (target.Position.Pan, target.Position.Tilt, target.Position.Zoom);
                    return R(Ns.Tptz, name);
                case "GotoHomePosition":
                    (Position.Pan, Position.Tilt, Position.Zoom) = (Home.Pan, Home.Tilt, Home.Zoom);
                    return R(Ns.Tptz, name);
                case "SetHomePosition":
                    (Home.Pan, Home.Tilt, Home.Zoom) = (Position.Pan, Position.Tilt, Position.Zoom);
                    return R(Ns.Tptz, name);
                // Absolute and relative moves land at once and any Speed is ignored, so GetStatus
                // reports IDLE straight away; a real camera travels to the target over time.
                case "AbsoluteMove":
                    Read(op.Element(Ns.Tptz + "Position"), Position, false);
                    return R(Ns.Tptz, name);
                case "RelativeMove":
                    Read(op.Element(Ns.Tptz + "Translation"), Position, true);
                    return R(Ns.Tptz, name);
                // The velocity is only stored: Position never advances and Timeout is not read, so
                // GetStatus shows MOVING until Stop, where a camera keeps turning and halts by
                // itself after its timeout.
                case "ContinuousMove":
                    Velocity.Pan = Velocity.Tilt = Velocity.Zoom = 0;
                    Read(op.Element(Ns.Tptz + "Velocity"), Velocity, false);
                    return R(Ns.Tptz, name);
                case "Stop":
                    Velocity.Pan = Velocity.Tilt = Velocity.Zoom = 0;
                    return R(Ns.Tptz, name);
                case "GetStatus":
                    bool moving = Velocity.Pan != 0 || Velocity.Tilt != 0 || Velocity.Zoom != 0;
                    return R(Ns.Tptz, name, new XElement(Ns.Tptz + "PTZStatus", Vector(Ns.Tt + "Position", Position),
                        Tt("MoveStatus", Tt("PanTilt", moving ? "MOVING" : "IDLE"), Tt("Zoom", moving ? "MOVING" : "IDLE")),
                        Tt("UtcTime", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc))));
                default:
                    throw NotSupported();
            }
        }

        // ---- imaging service
        private object ImagingOp(string name, XElement op)
        {
            switch (name)
            {
                case "GetImagingSettings":
                    return R(Ns.Timg, name, new XElement(Ns.Timg + "ImagingSettings",
                        Tt("Brightness", F(Imaging["Brightness"])), Tt("ColorSaturation", F(Imaging["ColorSaturation"])), Tt("Contrast", F(Imaging["Contrast"])),
                        Tt("Exposure", Tt("Mode", "AUTO")), Tt("Focus", Tt("AutoFocusMode", "AUTO")), Tt("IrCutFilter", IrCutFilter), Tt("Sharpness", F(Imaging["Sharpness"])),
                        Tt("WhiteBalance", Tt("Mode", "AUTO"))));
                // Only the four numeric settings and IrCutFilter are kept, with no range check;
                // Exposure, Focus and WhiteBalance in the request are dropped and VideoSourceToken
                // is not read, whereas a device applies or refuses each setting.
                case "SetImagingSettings":
                    var settings = op.Element(Ns.Timg + "ImagingSettings");
                    foreach (var key in Imaging.Keys.ToList())
                    {
                        var value = settings.Element(Ns.Tt + key);
                        if (value != null) Imaging[key] = (float)value;
                    }
                    IrCutFilter = (string)settings.Element(Ns.Tt + "IrCutFilter") ?? IrCutFilter;
                    return R(Ns.Timg, name);
                case "GetOptions":
                    return R(Ns.Timg, name, new XElement(Ns.Timg + "ImagingOptions", Range("Brightness", 0, 100), Range("ColorSaturation", 0, 100), Range("Contrast", 0, 100),
                        Tt("Exposure", Tt("Mode", "AUTO"), Tt("Mode", "MANUAL")), Tt("Focus", Tt("AutoFocusModes", "AUTO"), Tt("AutoFocusModes", "MANUAL"), Range("DefaultSpeed", 0, 1)),
                        Tt("IrCutFilterModes", "ON"), Tt("IrCutFilterModes", "OFF"), Tt("IrCutFilterModes", "AUTO"), Range("Sharpness", 0, 100), Tt("WhiteBalance", Tt("Mode", "AUTO"), Tt("Mode", "MANUAL"))));
                case "GetMoveOptions":
                    return R(Ns.Timg, name, new XElement(Ns.Timg + "MoveOptions", Tt("Continuous", Range("Speed", -1, 1))));
                // Focus moves and stops are accepted and do nothing, where a camera drives its
                // lens.
                case "Move":
                case "Stop":
                    return R(Ns.Timg, name);
                default:
                    throw NotSupported();
            }
        }

        // ---- device I/O service
        private object DeviceIO(string name, XElement op)
        {
            switch (name)
            {
                case "GetServiceCapabilities":
                    return R(Ns.Tmd, name, new XElement(Ns.Tmd + "Capabilities", new XAttribute("VideoSources", 1), new XAttribute("VideoOutputs", 0), new XAttribute("AudioSources", 0),
                        new XAttribute("AudioOutputs", 0), new XAttribute("RelayOutputs", Relays.Count), new XAttribute("SerialPorts", 0), new XAttribute("DigitalInputs", 1)));
                case "GetVideoSources":
                    return R(Ns.Tmd, name, new XElement(Ns.Tmd + "Token", "VS_1"));
                case "GetAudioSources":
                case "GetAudioOutputs":
                    return R(Ns.Tmd, name);
                case "GetDigitalInputs":
                    return R(Ns.Tmd, name, new XElement(Ns.Tmd + "DigitalInputs", new XAttribute("token", "DI_1"), new XAttribute("IdleState", "open")));
                case "GetRelayOutputs":
                    return R(Ns.Tmd, name, Relays.Select(r => RelayElement(Ns.Tmd + "RelayOutputs", r)));
                case "GetRelayOutputOptions":
                    return R(Ns.Tmd, name, Relays.Select(r => new XElement(Ns.Tmd + "RelayOutputOptions", new XAttribute("token", r.Token),
                        new XElement(Ns.Tt + "Mode", "Monostable"), new XElement(Ns.Tt + "Mode", "Bistable"), new XElement(Ns.Tt + "DelayTimes", "1 2 5"), new XElement(Ns.Tt + "Discrete", "true"))));
                // Only Active flips: no event is raised, and a Monostable relay never drops back
                // after DelayTime, as a device's monostable output does.
                case "SetRelayOutputState":
                    SetRelayState(Text(op, "RelayOutputToken"), Text(op, "LogicalState"));
                    return R(Ns.Tmd, name);
                case "SetRelayOutputSettings":
                    var relayOutput = op.Element(Ns.Tmd + "RelayOutput");
                    SetRelaySettings((string)relayOutput.Attribute("token"), relayOutput.Element(Ns.Tt + "Properties"));
                    return R(Ns.Tmd, name);
                default:
                    throw NotSupported();
            }
        }

        // ---- events service (pull point)
        private object Events(string name, XElement op, Uri url)
        {
            switch (name)
            {
                case "GetServiceCapabilities":
                    return R(Ns.Tev, name, new XElement(Ns.Tev + "Capabilities", new XAttribute("WSSubscriptionPolicySupport", "false"),
                        new XAttribute("WSPullPointSupport", "true"), new XAttribute("WSPausableSubscriptionManagerInterfaceSupport", "false")));
                // TopicSet is sent empty, so topics passed to RaiseEvent are not listed, whereas a
                // device lists every topic it can raise.
                case "GetEventProperties":
                    return R(Ns.Tev, name, new XElement(Ns.Tev + "TopicNamespaceLocation", "http://www.onvif.org/onvif/ver10/topics/topicns.xml"),
                        new XElement(Ns.Wsnt + "FixedTopicSet", "true"), new XElement(XName.Get("TopicSet", "http://docs.oasis-open.org/wsn/t-1")),
                        new XElement(Ns.Wsnt + "TopicExpressionDialect", "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet"),
                        new XElement(Ns.Tev + "MessageContentFilterDialect", "http://www.onvif.org/ver10/tev/messageContentFilter/ItemFilter"),
                        new XElement(Ns.Tev + "MessageContentSchemaLocation", "http://www.onvif.org/onvif/ver10/schema/onvif.xsd"));
                case "CreatePullPointSubscription":
                    int id;
                    // Subscriptions are only numbered and never recorded: the address handed out
                    // is not checked on later calls and the termination time is never enforced,
                    // while a device ends a subscription that is not renewed in time.
                    lock (_lock) id = _nextSubscription++;
                    var now = DateTime.UtcNow;
                    return R(Ns.Tev, name, new XElement(Ns.Tev + "SubscriptionReference", new XElement(Ns.Wsa + "Address", Base + "event_service/subscription" + id)),
                        new XElement(Ns.Wsnt + "CurrentTime", XmlConvert.ToString(now, XmlDateTimeSerializationMode.Utc)),
                        new XElement(Ns.Wsnt + "TerminationTime", XmlConvert.ToString(now.AddMinutes(10), XmlDateTimeSerializationMode.Utc)));
                // The wait is cut to at most 2 seconds whatever Timeout asks; a device may hold
                // the call for the whole Timeout when no event comes. Example: Timeout PT10S with
                // an empty queue returns an empty response after about 2 seconds.
                case "PullMessages":
                    var timeout = XmlConvert.ToTimeSpan(Text(op, "Timeout") ?? "PT1S");
                    int limit = int.Parse(Text(op, "MessageLimit") ?? "10", CultureInfo.InvariantCulture);
                    var messages = new List<XElement>();
                    var until = DateTime.UtcNow + TimeSpan.FromMilliseconds(Math.Min(timeout.TotalMilliseconds, 2000));
                    while (true)
                    {
                        lock (_lock)
                            while (_events.Count > 0 && messages.Count < limit) messages.Add(_events.Dequeue());
                        var left = until - DateTime.UtcNow;
                        if (messages.Count > 0 || left <= TimeSpan.Zero) break;
                        _eventArrived.WaitOne(left);
                    }
                    var current = DateTime.UtcNow;
                    return R(Ns.Tev, name, new XElement(Ns.Tev + "CurrentTime", XmlConvert.ToString(current, XmlDateTimeSerializationMode.Utc)),
                        new XElement(Ns.Tev + "TerminationTime", XmlConvert.ToString(current.AddMinutes(10), XmlDateTimeSerializationMode.Utc)), messages);
                // Renew and Unsubscribe change nothing: a fresh ten-minute termination time is
                // returned and pulls still succeed after Unsubscribe, unlike a device, which ends
                // the subscription.
                case "Renew":
                    return new XElement(Ns.Wsnt + "RenewResponse", new XElement(Ns.Wsnt + "TerminationTime", XmlConvert.ToString(DateTime.UtcNow.AddMinutes(10), XmlDateTimeSerializationMode.Utc)));
                case "Unsubscribe":
                    return new XElement(Ns.Wsnt + "UnsubscribeResponse");
                case "SetSynchronizationPoint":
                    return R(Ns.Tev, name);
                default:
                    throw NotSupported();
            }
        }

        // ---- search and replay (edge recordings)
        private object Search(string name, XElement op)
        {
            switch (name)
            {
                case "GetServiceCapabilities":
                    return R(Ns.Tse, name, new XElement(Ns.Tse + "Capabilities", new XAttribute("MetadataSearch", "false")));
                case "GetRecordingSummary":
                    return R(Ns.Tse, name, new XElement(Ns.Tse + "Summary",
                        Tt("DataFrom", XmlConvert.ToString(Recordings.Select(r => r.From).DefaultIfEmpty(DateTime.UtcNow).Min(), XmlDateTimeSerializationMode.Utc)),
                        Tt("DataUntil", XmlConvert.ToString(Recordings.Select(r => r.Until).DefaultIfEmpty(DateTime.UtcNow).Max(), XmlDateTimeSerializationMode.Utc)),
                        Tt("NumberRecordings", Recordings.Count)));
                // The search scope and filters are not read, and the token's entry in _searches is
                // never consulted by the result calls, so every search finds the same things,
                // where a device searches by the given scope.
                case "FindRecordings":
                case "FindEvents":
                    string searchToken = "Search_" + _nextSearch++;
                    _searches[searchToken] = name;
                    return R(Ns.Tse, name, new XElement(Ns.Tse + "SearchToken", searchToken));
                // Every search token, even an unknown or ended one, gets all recordings at once
                // with SearchState Completed, and event searches below always come back empty; a
                // device answers an unknown token with a fault.
                case "GetRecordingSearchResults":
                    return R(Ns.Tse, name, new XElement(Ns.Tse + "ResultList", Tt("SearchState", "Completed"),
                        Recordings.Select(r => Tt("RecordingInformation", Tt("RecordingToken", r.Token),
                            Tt("Source", Tt("SourceId", r.SourceToken), Tt("Name", "Camera"), Tt("Location", ""), Tt("Description", ""), Tt("Address", "")),
                            Tt("EarliestRecording", XmlConvert.ToString(r.From, XmlDateTimeSerializationMode.Utc)),
                            Tt("LatestRecording", XmlConvert.ToString(r.Until, XmlDateTimeSerializationMode.Utc)),
                            Tt("Content", ""), Tt("RecordingStatus", "Stopped")))));
                case "GetEventSearchResults":
                    return R(Ns.Tse, name, new XElement(Ns.Tse + "ResultList", Tt("SearchState", "Completed")));
                // An unknown token is removed without complaint, where a device answers it with a
                // fault.
                case "EndSearch":
                    _searches.Remove(Text(op, "SearchToken") ?? string.Empty);
                    return R(Ns.Tse, name, new XElement(Ns.Tse + "Endpoint", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)));
                default:
                    throw NotSupported();
            }
        }

        private object Replay(string name, XElement op)
        {
            switch (name)
            {
                case "GetServiceCapabilities":
                    return R(Ns.Trp, name, new XElement(Ns.Trp + "Capabilities", new XAttribute("ReversePlayback", "false")));
                case "GetReplayUri":
                    string token = Text(op, "RecordingToken");
                    if (Recordings.All(r => r.Token != token)) throw new SoapFault("Sender", "ter:NoRecording", "No such recording");
                    return R(Ns.Trp, name, new XElement(Ns.Trp + "Uri", $"rtsp://127.0.0.1:{RtspPort}/replay/{token}"));
                default:
                    throw NotSupported();
            }
        }
    }
}
