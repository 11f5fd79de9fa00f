// Stand-in for the vendor ends of the cameras that the ONVIF device plug-ins talk to, served beside
// the ONVIF services of the stand-in camera (same host and port, as on those cameras):
//  - a VCA camera: its rule list over HTTP (/VCA/Config/RE) and its analytics feed over a web socket
//    (/ws/vca, sub-protocol tracker-protocol), fed by SendVcaMessage;
//  - an LPR camera: its notifier settings as JSON over HTTP (lprconfig.cgi, read and rewritten by the
//    plug-in) and the TCP push server they describe, which sends the plate events given to
//    RaisePlateEvent through the notifier's template;
//  - an LPR camera that sends its plate reads as ONVIF metadata (MetadataStream XML, LprMetadata).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace OnvifCamera
{
    public partial class OnvifCameraDevice
    {
        private readonly List<WebSocket> _vcaSockets = new List<WebSocket>();
        private TcpListener _lprListener;
        private readonly List<TcpClient> _lprClients = new List<TcpClient>();

        /// <summary>VCA rules by type, as the VCA camera lists them: type -> (id -> name).</summary>
        public Dictionary<string, Dictionary<string, string>> VcaRules { get; } = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>The LPR camera's notifier configuration ({"notificators": {...}}), as the plug-in reads and rewrites it.</summary>
        public string LprConfiguration { get; set; } = "{\"notificators\":{}}";

        public int VcaClientCount { get { lock (_vcaSockets) return _vcaSockets.Count; } }

        public int LprClientCount { get { lock (_lprClients) return _lprClients.Count(c => c.Connected); } }

        protected override bool ServeHttp(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path == "/ws/vca")
            {
                if (!context.Request.IsWebSocketRequest)
                    return Reply(context, 400, "text/plain", "web socket expected");
                _ = AcceptVcaClient(context);
                return true;
            }
            if (path == "/VCA/Config/RE")
            {
                if (!AuthenticateHttp(context)) return true;
                var rules = new Dictionary<string, object>();
                lock (VcaRules)
                    foreach (var type in VcaRules)
                        rules[type.Key] = type.Value.ToDictionary(r => r.Key, r => (object)new Dictionary<string, string> { ["name"] = r.Value, ["type"] = type.Key });
                return Reply(context, 200, "application/json", System.Text.Json.JsonSerializer.Serialize(rules));
            }
            if (path == "/draretia/lprconfig.cgi" || path == "/VaxALPR/api/lprconfig.cgi")
            {
                if (!AuthenticateHttp(context)) return true;
                if (context.Request.HttpMethod == "POST")
                {
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        LprConfiguration = System.Text.Json.Nodes.JsonNode.Parse(reader.ReadToEnd()).ToJsonString(new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
                    ApplyLprConfiguration();
                }
                return Reply(context, 200, "application/json", "{\"data\":" + LprConfiguration + "}");
            }
            if (path == "/draretia/test.cgi" || path == "/VaxALPR/api/test.cgi")
            {
                if (!AuthenticateHttp(context)) return true;
                RaisePlateEvent(context.Request.QueryString["plate"] ?? "TEST", null);
                return Reply(context, 200, "application/json", "{\"result\":\"ok\"}");
            }
            return false;
        }

        private static bool Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return true;
        }

        private async Task AcceptVcaClient(HttpListenerContext context)
        {
            var webSocketContext = await context.AcceptWebSocketAsync("tracker-protocol");
            var socket = webSocketContext.WebSocket;
            lock (_vcaSockets) _vcaSockets.Add(socket);
            var buffer = new byte[1024];
            try
            {
                while (socket.State == WebSocketState.Open)
                {
                    var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                        break;
                }
            }
            catch (WebSocketException)
            {
            }
            finally
            {
                lock (_vcaSockets) _vcaSockets.Remove(socket);
                socket.Dispose();
            }
        }

        /// <summary>Sends one analytics message ({"tag": ..., "data": ...}) to every connected VCA client.</summary>
        public void SendVcaMessage(string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            List<WebSocket> sockets;
            lock (_vcaSockets) sockets = _vcaSockets.ToList();
            foreach (var socket in sockets)
            {
                try
                {
                    socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
                }
                catch (AggregateException)
                {
                }
            }
        }

        /// <summary>Starts, moves or stops the TCP push server as the notifier configuration says.</summary>
        private void ApplyLprConfiguration()
        {
            var tcpServer = System.Text.Json.Nodes.JsonNode.Parse(LprConfiguration)?["notificators"]?["tcpserver"];
            bool enabled = tcpServer?["enabled"]?.GetValue<bool>() == true;
            int port = tcpServer?["port"]?.GetValue<int>() ?? 0;
            lock (_lprClients)
            {
                if (_lprListener != null && (!enabled || ((IPEndPoint)_lprListener.LocalEndpoint).Port != port))
                {
                    _lprListener.Stop();
                    _lprListener = null;
                }
                if (enabled && _lprListener == null)
                {
                    _lprListener = new TcpListener(IPAddress.Loopback, port);
                    _lprListener.Start();
                    _ = AcceptLprClients(_lprListener);
                }
            }
        }

        private async Task AcceptLprClients(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                    return;
                }
                lock (_lprClients) _lprClients.Add(client);
            }
        }

        /// <summary>
        /// A plate read: the notifier template with its placeholders filled in, pushed to every client
        /// of the TCP push server. list is "black", "white" or null.
        /// </summary>
        public void RaisePlateEvent(string plate, string list)
        {
            string template = System.Text.Json.Nodes.JsonNode.Parse(LprConfiguration)?["notificators"]?["tcpserver"]?["template"]?.GetValue<string>();
            if (template == null)
                return;
            var now = DateTime.UtcNow;
            // Only the plate, the two dates and the id vary here; every other placeholder gets the
            // same fixed value on each event, where a real camera fills them from the read it
            // made.
            var values = new Dictionary<string, string>
            {
                ["plateutf8"] = plate, ["tag"] = "", ["utcdate"] = now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                ["date"] = now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), ["processingtime"] = "12",
                ["countrycode"] = "CZ", ["confidence"] = "90", ["absoluteleft"] = "100", ["absolutetop"] = "200", ["absoluteright"] = "300",
                ["absolutebottom"] = "260", ["speed"] = "42", ["direction"] = "1", ["make"] = "Skoda", ["model"] = "Octavia", ["color"] = "blue",
                ["class"] = "car", ["id"] = Guid.NewGuid().ToString("N")
            };
            string text = template;
            foreach (var flag in new[] { ("ifblacklist", list == "black"), ("ifwhitelist", list == "white"), ("ifnolist", list == null) })
                text = System.Text.RegularExpressions.Regex.Replace(text, "\\$" + flag.Item1 + "\\$(.*?)\\$" + flag.Item1 + "\\$", flag.Item2 ? "$1" : "");
            foreach (var value in values)
                text = text.Replace("$" + value.Key + "$", value.Value);
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            List<TcpClient> clients;
            lock (_lprClients) clients = _lprClients.Where(c => c.Connected).ToList();
            foreach (var client in clients)
            {
                try
                {
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>An ONVIF metadata frame with one licence plate read, as an LPR camera streams it over RTSP.</summary>
        public static string LprMetadata(string plate, string plateType, double left, double top, double right, double bottom)
        {
            XNamespace tt = Ns.Tt;
            var box = new XElement(tt + "BoundingBox", new XAttribute("left", left), new XAttribute("top", top), new XAttribute("right", right), new XAttribute("bottom", bottom));
            // The vehicle type, brand, colour, country code, speed and ObjectId are fixed in this
            // frame; only the plate, plate type, bounding box and time come from the call, while a
            // real camera reports all of them from what it saw.
            return new XElement(tt + "MetadataStream", new XAttribute(XNamespace.Xmlns + "tt", tt),
                new XElement(tt + "VideoAnalytics",
                    new XElement(tt + "Frame", new XAttribute("UtcTime", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)),
                        new XElement(tt + "Object", new XAttribute("ObjectId", "1"),
                            new XElement(tt + "Appearance",
                                new XElement(tt + "VehicleInfo", new XElement(tt + "Type", "Car"), new XElement(tt + "Brand", "Skoda"), new XElement(tt + "Color", new XAttribute("__anyAttribute", "Blue"))),
                                new XElement(tt + "LicensePlateInfo", new XElement(tt + "PlateNumber", plate), new XElement(tt + "PlateType", plateType),
                                    new XElement(tt + "CountryCode", "CZ"), box),
                                new XElement(tt + "Data", new XElement(tt + "SimpleItem", new XAttribute("Name", "VehicleSpeed"), new XAttribute("Value", "42")))))))).ToString(SaveOptions.DisableFormatting);
        }

        public override void Dispose()
        {
            base.Dispose();
            _discovery?.Dispose();
            lock (_lprClients)
            {
                _lprListener?.Stop();
                foreach (var client in _lprClients) client.Dispose();
            }
            lock (_vcaSockets)
                foreach (var socket in _vcaSockets) socket.Abort();
        }
    }
}
