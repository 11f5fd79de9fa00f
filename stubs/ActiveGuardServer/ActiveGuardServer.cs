// Stand-in for the Active Guard AI server, which can't be had here. It serves the REST calls
// that 028_ActiveGuardService makes (system information, cameras information and the matching-list
// queries per watchlist section) behind HTTP digest login, from the cameras and watchlists it is
// given, on 127.0.0.1.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ActiveGuardServer
{
    public class ActiveGuardServerStandIn : IDisposable
    {
        private const string Realm = "ActiveGuard";
        private readonly string _username;
        private readonly string _password;
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _nonce = Guid.NewGuid().ToString("N");

        public ActiveGuardServerStandIn(string username, string password)
        {
            _username = username;
            _password = password;
        }

        /// <summary>Camera id and name of each camera the server knows.</summary>
        public List<(string Id, string Name)> Cameras { get; } = new List<(string, string)>();

        /// <summary>Watchlists per request section (section_face, section_people, section_vehicle,
        /// section_lpr, section_genesis, section_container): id and name; face names are "first last".</summary>
        public Dictionary<string, List<(string Id, string Name)>> Watchlists { get; } = new Dictionary<string, List<(string, string)>>();

        /// <summary>Each answered request as "METHOD path[ section]", in order.</summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        public int Port { get; private set; }

        public void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Reply(context.Response, 500, JsonConvert.SerializeObject(new { error = ex.Message }));
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();

            if (!IsAuthorized(request.HttpMethod, request.Headers["Authorization"]))
            {
                context.Response.AddHeader("WWW-Authenticate", $"Digest realm=\"{Realm}\", nonce=\"{_nonce}\", qop=\"auth\", algorithm=MD5");
                Reply(context.Response, 401, "");
                return;
            }

            string path = request.Url.AbsolutePath;
            object result;
            if (request.HttpMethod == "GET" && path == "/ai/system/info")
            {
                Requests.Enqueue("GET " + path);
                result = new
                {
                    multi_ai_soft_version = "stand-in",
                    alarm_type_list = Watchlists.Keys.Select(k => new { section = k, alarm_type = new[] { "matching" } })
                };
            }
            else if (request.HttpMethod == "GET" && path == "/ai/v1.0/cameras/info")
            {
                Requests.Enqueue("GET " + path);
                result = new
                {
                    system_type_list = new[]
                    {
                        new
                        {
                            system_type = "AI",
                            srv_id_list = new[] { new { srv_id = "9999", cameras = Cameras.Select(c => new { camera_id = c.Id, camera_name = c.Name, is_enabled = "1" }) } }
                        }
                    }
                };
            }
            else if (request.HttpMethod == "POST" && path == "/ai/v1.0/matchinglist/list")
            {
                string section = JObject.Parse(body).Properties().Select(p => p.Name).First(n => n.StartsWith("section_"));
                Requests.Enqueue("POST " + path + " " + section);
                Watchlists.TryGetValue(section, out var lists);
                lists = lists ?? new List<(string, string)>();
                result = new
                {
                    result_count = lists.Count,
                    system_type = "AI",
                    matching_list = lists.Select(l => section == "section_face"
                        ? (object)new { matching_list_id = l.Id, first_name = l.Name.Split(' ')[0], last_name = l.Name.Contains(' ') ? l.Name.Substring(l.Name.IndexOf(' ') + 1) : "" }
                        : new { matching_list_id = l.Id, matching_list_name = l.Name })
                };
            }
            else
            {
                Reply(context.Response, 404, JsonConvert.SerializeObject(new { status_body = new { status = false } }));
                return;
            }

            Reply(context.Response, 200, JsonConvert.SerializeObject(new { status_body = new { status = true }, result_body = result }));
        }

        /// <summary>
        /// Checks an RFC 7616 digest answer (MD5, qop=auth) against the configured user and
        /// password and this server's nonce.
        /// </summary>
        private bool IsAuthorized(string method, string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase))
                return false;

            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var part in SplitFields(authorization.Substring(7)))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                    fields[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim().Trim('"');
            }

            if (!fields.TryGetValue("username", out var user) || user != _username ||
                !fields.TryGetValue("nonce", out var nonce) || nonce != _nonce ||
                !fields.TryGetValue("uri", out var uri) || !fields.TryGetValue("response", out var response))
                return false;

            string ha1 = Md5($"{_username}:{Realm}:{_password}");
            string ha2 = Md5($"{method}:{uri}");
            string expected = fields.TryGetValue("qop", out var qop)
                ? Md5($"{ha1}:{nonce}:{fields["nc"]}:{fields["cnonce"]}:{qop}:{ha2}")
                : Md5($"{ha1}:{nonce}:{ha2}");
            return expected == response;
        }

        private static IEnumerable<string> SplitFields(string text)
        {
            var current = new StringBuilder();
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '"')
                    quoted = !quoted;
                if (c == ',' && !quoted)
                {
                    yield return current.ToString();
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            yield return current.ToString();
        }

        private static string Md5(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        private static void Reply(HttpListenerResponse response, int status, string json)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
