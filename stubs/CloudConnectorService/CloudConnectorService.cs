// Stand-in for the cloud CloudConnector service, the maker's cloud service that can't be had here.
// It issues client tokens (JWTs signed with its own key, carrying the claims 004 reads), keeps the
// state of the servers it is told about, and answers 004's two calls (available_servers,
// server_info) after checking the token's signature and the request's HMAC AccessSign. It listens
// on 127.0.0.1 only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using CloudConnectorClient;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace CloudConnectorServiceStandIn
{
    public class CloudConnectorService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly SymmetricSecurityKey _tokenKey = new SymmetricSecurityKey(RandomNumberGenerator.GetBytes(32));
        private readonly ConcurrentDictionary<string, ServerData> _servers = new ConcurrentDictionary<string, ServerData>();

        public string Url { get; private set; }

        public int RequestCount { get; private set; }

        public void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            Task.Run(Loop);
        }

        public void Dispose() => _listener.Close();

        /// <summary>Adds a server or replaces its state, as the server's own reports to the cloud do.</summary>
        public void SetServer(ServerData server)
        {
            server.TimeStamp = DateTime.UtcNow;
            _servers[server.ServerId] = server;
        }

        /// <summary>A client token for the given servers, signed by this service.</summary>
        public string IssueClientToken(string tokenName, params string[] serverIds)
        {
            var claims = new List<Claim>
            {
                new Claim("CloudConnectorUri", Url),
                new Claim("TokenName", tokenName),
                new Claim("ClientSecretKey", Convert.ToBase64String(RandomNumberGenerator.GetBytes(24))),
            };
            claims.AddRange(serverIds.Select(id => new Claim("ServerId", id)));
            var token = new JwtSecurityToken(claims: claims, signingCredentials: new SigningCredentials(_tokenKey, SecurityAlgorithms.HmacSha256));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        private async Task Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch { return; }
                RequestCount++;
                (int status, string body) = Answer(context.Request);
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private (int, string) Answer(HttpListenerRequest request)
        {
            var handler = new JwtSecurityTokenHandler();
            JwtSecurityToken token;
            try
            {
                handler.ValidateToken(request.QueryString["clientToken"], new TokenValidationParameters
                {
                    IssuerSigningKey = _tokenKey,
                    ValidateIssuer = false,
                    ValidateAudience = false,
                    ValidateLifetime = false,
                }, out SecurityToken validated);
                token = (JwtSecurityToken)validated;
            }
            catch (Exception)
            {
                return (401, "Invalid client token.");
            }

            var secretKey = token.Claims.First(c => c.Type == "ClientSecretKey").Value;
            var signed = (request.Headers["TimeStamp"] ?? "") + request.HttpMethod + request.RawUrl;
            using (var hmac = new HMACSHA256(Encoding.ASCII.GetBytes(secretKey)))
            {
                if (request.Headers["AccessSign"] != Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(signed))))
                    return (401, "Wrong access signature.");
            }

            var allowed = token.Claims.Where(c => c.Type == "ServerId").Select(c => c.Value).ToHashSet();
            switch (request.Url.AbsolutePath)
            {
                case "/v1/available_servers":
                    return (200, JsonConvert.SerializeObject(_servers.Values.Where(s => allowed.Contains(s.ServerId)).ToList()));
                case "/v1/server_info":
                    var serverId = request.QueryString["serverId"];
                    if (serverId == null || !allowed.Contains(serverId) || !_servers.TryGetValue(serverId, out var server))
                        return (404, "Unknown server.");
                    return (200, JsonConvert.SerializeObject(server));
                default:
                    return (404, "Not found.");
            }
        }
    }
}
