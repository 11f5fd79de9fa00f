// Stand-in for an ONVIF IP camera: the HTTP/SOAP end. It answers the ONVIF operations a recording
// server's driver asks, from the camera state it keeps (OnvifCamera.cs), checks the caller by
// WS-Security UsernameToken or HTTP Digest, and answers unknown operations with the ONVIF
// ActionNotSupported fault. It is not a full ONVIF device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace OnvifCamera
{
    public static class Ns
    {
        public static readonly XNamespace S = "http://www.w3.org/2003/05/soap-envelope";
        public static readonly XNamespace Tt = "http://www.onvif.org/ver10/schema";
        public static readonly XNamespace Tds = "http://www.onvif.org/ver10/device/wsdl";
        public static readonly XNamespace Trt = "http://www.onvif.org/ver10/media/wsdl";
        public static readonly XNamespace Tptz = "http://www.onvif.org/ver20/ptz/wsdl";
        public static readonly XNamespace Timg = "http://www.onvif.org/ver20/imaging/wsdl";
        public static readonly XNamespace Tmd = "http://www.onvif.org/ver10/deviceIO/wsdl";
        public static readonly XNamespace Tev = "http://www.onvif.org/ver10/events/wsdl";
        public static readonly XNamespace Tse = "http://www.onvif.org/ver10/search/wsdl";
        public static readonly XNamespace Trp = "http://www.onvif.org/ver10/replay/wsdl";
        public static readonly XNamespace Wsnt = "http://docs.oasis-open.org/wsn/b-2";
        public static readonly XNamespace Wsa = "http://www.w3.org/2005/08/addressing";
        public static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public static readonly XNamespace Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        public static readonly XNamespace Ter = "http://www.onvif.org/ver10/error";
        public static readonly XNamespace Tns1 = "http://www.onvif.org/ver10/topics";
    }

    /// <summary>A SOAP fault the camera answers with.</summary>
    public class SoapFault : Exception
    {
        public SoapFault(string code, string subcode, string reason, HttpStatusCode status = HttpStatusCode.BadRequest)
            : base(reason)
        {
            Code = code;
            Subcode = subcode;
            Status = status;
        }

        public string Code { get; }
        public string Subcode { get; }
        public HttpStatusCode Status { get; }
    }

    /// <summary>HTTP listener on 127.0.0.1 that hands each SOAP request body to the camera.</summary>
    public abstract class SoapServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private const string Realm = "OnvifCamera";
        private static readonly HashSet<string> PreAuthOperations = new HashSet<string> { "GetSystemDateAndTime", "GetServices", "GetServiceCapabilities", "GetCapabilities", "GetWsdlUrl", "GetHostname", "GetEndpointReference" };

        protected SoapServer(int port)
        {
            Port = port == 0 ? FreePort() : port;
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
        }

        public int Port { get; }

        public string Username { get; set; } = "admin";

        public string Password { get; set; } = "admin";

        /// <summary>Each operation as it arrived ("Device/GetCapabilities"), for a host's log.</summary>
        public List<string> Requests { get; } = new List<string>();

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        public virtual void Dispose()
        {
            _stop.Cancel();
            try { _listener.Close(); } catch (ObjectDisposedException) { }
        }

        private async Task AcceptLoop()
        {
            while (!_stop.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (_stop.IsCancellationRequested || !_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }

                _ = Task.Run(() => Serve(context));
            }
        }

        /// <summary>Answers a request that is not SOAP (vendor HTTP ends); false when there is none.</summary>
        protected virtual bool ServeHttp(HttpListenerContext context) => false;

        private void Serve(HttpListenerContext context)
        {
            try
            {
                if (ServeHttp(context))
                    return;
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                XElement envelope = XElement.Parse(body);
                XElement operation = envelope.Element(Ns.S + "Body")?.Elements().FirstOrDefault()
                                     ?? throw new SoapFault("Sender", "ter:InvalidArgVal", "No operation");
                lock (Requests)
                    Requests.Add(ServiceName(operation.Name.Namespace) + "/" + operation.Name.LocalName);
                // The device service's pre-authentication operations are answered to anyone, as ONVIF devices do.
                bool anonymous = operation.Name.Namespace == Ns.Tds && PreAuthOperations.Contains(operation.Name.LocalName);
                if (!anonymous && !Authenticate(envelope, context))
                    return;
                object result = Handle(operation, context.Request.Url);
                Write(context, HttpStatusCode.OK, Envelope(result));
            }
            catch (SoapFault fault)
            {
                Write(context, fault.Status, Fault(fault));
            }
            catch (Exception ex) when (ex is System.Xml.XmlException || ex is FormatException || ex is InvalidOperationException || ex is KeyNotFoundException)
            {
                Write(context, HttpStatusCode.BadRequest, Fault(new SoapFault("Sender", "ter:InvalidArgVal", ex.Message)));
            }
        }

        private static string ServiceName(XNamespace ns) =>
            ns == Ns.Tds ? "Device" : ns == Ns.Trt ? "Media" : ns == Ns.Tptz ? "PTZ" : ns == Ns.Timg ? "Imaging" : ns == Ns.Tmd ? "DeviceIO"
            : ns == Ns.Tev || ns == Ns.Wsnt ? "Events" : ns == Ns.Tse ? "Search" : ns == Ns.Trp ? "Replay" : ns.NamespaceName;

        /// <summary>Handles one operation: an XElement answer (or several), null for an empty response element.</summary>
        protected abstract object Handle(XElement operation, Uri url);

        private bool Authenticate(XElement envelope, HttpListenerContext context)
        {
            var token = envelope.Element(Ns.S + "Header")?.Element(Ns.Wsse + "Security")?.Element(Ns.Wsse + "UsernameToken");
            if (token != null)
            {
                if (CheckUsernameToken(token))
                    return true;
                throw new SoapFault("Sender", "ter:NotAuthorized", "Sender not authorized", HttpStatusCode.BadRequest);
            }

            string authorization = context.Request.Headers["Authorization"];
            if (authorization != null && authorization.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase)
                && CheckDigest(authorization.Substring(7), context.Request.HttpMethod))
                return true;
            context.Response.AddHeader("WWW-Authenticate",
                $"Digest realm=\"{Realm}\", qop=\"auth\", nonce=\"{Convert.ToBase64String(RandomNumberGenerator.GetBytes(16))}\", algorithm=MD5");
            Write(context, HttpStatusCode.Unauthorized, Fault(new SoapFault("Sender", "ter:NotAuthorized", "Sender not authorized")));
            return false;
        }

        /// <summary>Base64(SHA1(nonce + created + password)) must match the password digest sent.</summary>
        private bool CheckUsernameToken(XElement token)
        {
            // Only the digest is compared here: the age of Created and the reuse of a Nonce are
            // not checked, and the Password element's Type attribute is ignored, while the
            // WS-Security UsernameToken profile recommends that the receiver reject stale
            // timestamps and nonces it has already seen.
            if ((string)token.Element(Ns.Wsse + "Username") != Username)
                return false;
            byte[] nonce = Convert.FromBase64String((string)token.Element(Ns.Wsse + "Nonce") ?? string.Empty);
            string created = (string)token.Element(Ns.Wsu + "Created") ?? string.Empty;
            byte[] data = nonce.Concat(Encoding.UTF8.GetBytes(created)).Concat(Encoding.UTF8.GetBytes(Password)).ToArray();
            return Convert.ToBase64String(SHA1.HashData(data)) == (string)token.Element(Ns.Wsse + "Password");
        }

        /// <summary>HTTP Digest check for the vendor HTTP ends; answers 401 with a challenge when it fails.</summary>
        protected bool AuthenticateHttp(HttpListenerContext context)
        {
            string authorization = context.Request.Headers["Authorization"];
            if (authorization != null && authorization.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase)
                && CheckDigest(authorization.Substring(7), context.Request.HttpMethod))
                return true;
            context.Response.AddHeader("WWW-Authenticate",
                $"Digest realm=\"{Realm}\", qop=\"auth\", nonce=\"{Convert.ToBase64String(RandomNumberGenerator.GetBytes(16))}\", algorithm=MD5");
            context.Response.StatusCode = 401;
            context.Response.Close();
            return false;
        }

        private bool CheckDigest(string parameters, string method)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(parameters, "(\\w+)=(?:\"([^\"]*)\"|([^,\\s]*))"))
                values[m.Groups[1].Value] = m.Groups[2].Success && m.Groups[2].Length > 0 ? m.Groups[2].Value : m.Groups[3].Value;
            // The realm, nonce, nc and cnonce are taken as the client sends them, and the nonce
            // given in the challenge is not remembered, so any nonce is accepted here; under HTTP
            // Digest (RFC 7616) the server checks that the nonce is one it issued and still valid.
            if (!values.TryGetValue("username", out var user) || user != Username)
                return false;
            static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
            string ha1 = Md5($"{user}:{values.GetValueOrDefault("realm")}:{Password}");
            string ha2 = Md5($"{method}:{values.GetValueOrDefault("uri")}");
            string expected = values.ContainsKey("qop")
                ? Md5($"{ha1}:{values.GetValueOrDefault("nonce")}:{values.GetValueOrDefault("nc")}:{values.GetValueOrDefault("cnonce")}:{values["qop"]}:{ha2}")
                : Md5($"{ha1}:{values.GetValueOrDefault("nonce")}:{ha2}");
            return string.Equals(expected, values.GetValueOrDefault("response"), StringComparison.OrdinalIgnoreCase);
        }

        private static XElement Envelope(object body) =>
            new XElement(Ns.S + "Envelope",
                new XAttribute(XNamespace.Xmlns + "s", Ns.S), new XAttribute(XNamespace.Xmlns + "tt", Ns.Tt),
                new XAttribute(XNamespace.Xmlns + "tds", Ns.Tds), new XAttribute(XNamespace.Xmlns + "trt", Ns.Trt),
                new XAttribute(XNamespace.Xmlns + "tptz", Ns.Tptz), new XAttribute(XNamespace.Xmlns + "timg", Ns.Timg),
                new XAttribute(XNamespace.Xmlns + "tmd", Ns.Tmd), new XAttribute(XNamespace.Xmlns + "tev", Ns.Tev),
                new XAttribute(XNamespace.Xmlns + "wsnt", Ns.Wsnt), new XAttribute(XNamespace.Xmlns + "wsa", Ns.Wsa),
                new XAttribute(XNamespace.Xmlns + "tns1", Ns.Tns1), new XAttribute(XNamespace.Xmlns + "ter", Ns.Ter),
                new XElement(Ns.S + "Body", body));

        private static XElement Fault(SoapFault fault) =>
            Envelope(new XElement(Ns.S + "Fault",
                new XElement(Ns.S + "Code", new XElement(Ns.S + "Value", "s:" + fault.Code),
                    new XElement(Ns.S + "Subcode", new XElement(Ns.S + "Value", fault.Subcode))),
                new XElement(Ns.S + "Reason", new XElement(Ns.S + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), fault.Message))));

        private static void Write(HttpListenerContext context, HttpStatusCode status, XElement envelope)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = "application/soap+xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
