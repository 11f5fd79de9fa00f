/*
 * Reads a JWT client token's claims to get the connector endpoint, token name and secret key, then
 * sends signed GET requests to that endpoint for the list of available servers or one server's
 * details, parsing the JSON replies into ServerData. Each request carries a TimeStamp header and
 * an AccessSign header, an HMAC-SHA256 over timestamp, method and path keyed by the token's
 * secret, so SetClientToken must run before either request method. ServerWatcher owns a background
 * thread that polls one server's details about once a minute. It raises ServerAddressChangedEvent
 * when the reported IP or CYNOTEC port differs from the last known pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ralsavel.Diagnostics;
using Newtonsoft.Json;

namespace CloudConnectorClient
{
  public class Client
  {
    public string ClientToken { get; set; }
    public string ClientTokenName { get; set; }
    public string ClientSecretKey { get; set; }
    private Uri CloudConnectorUri { get; set; }

    /// <summary>
    /// ClientToken is assigned before parsing, so it stays set even when parsing fails and the
    /// exception is logged and rethrown.
    /// </summary>
    public void SetClientToken(string clientToken)
    {
      ClientToken = clientToken;
      try
      {
        var handler = new JwtSecurityTokenHandler();
        var token = handler.ReadJwtToken(clientToken);

        // A missing CloudConnectorUri claim gives new Uri(null), which throws
        // ArgumentNullException; missing TokenName or ClientSecretKey claims just leave those
        // properties null.
        CloudConnectorUri = new Uri(token.Claims.FirstOrDefault(x => x.Type == "CloudConnectorUri")?.Value);
        ClientTokenName = token.Claims.FirstOrDefault(x => x.Type == "TokenName")?.Value;
        ClientSecretKey = token.Claims.FirstOrDefault(x => x.Type == "ClientSecretKey")?.Value;
      }
      catch (Exception ex)
      {
        Trace.Write(ex);
        throw;
      }
    }

    /// <summary>
    /// Every call builds and disposes its own HttpClient based at CloudConnectorUri; any
    /// non-success status becomes an Exception carrying the code, reason phrase and body, and all
    /// failures are traced and rethrown.
    /// </summary>
    public async Task<IEnumerable<ServerData>> GetServersListAsync(CancellationToken cancellationToken)
    {
      try
      {
        using (var httpClient = new HttpClient {BaseAddress = CloudConnectorUri})
        {
          var requestPath = $"/v1/available_servers?clientToken={ClientToken}";
          using (var message = new HttpRequestMessage(HttpMethod.Get, requestPath))
          {
            // Invariant culture fixes the timestamp text regardless of the thread culture; the
            // exact same string is both hashed and sent, so the receiver can recompute the
            // signature.
            var timeStamp = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
            // The signed path must be character-for-character the path sent, query string
            // included, or the signature will not match.
            var sign = CalcHmacSHA256(timeStamp, requestPath, "GET");
            message.Headers.Add("TimeStamp", timeStamp);
            message.Headers.Add("AccessSign", sign);

            using (var response = await httpClient.SendAsync(message, cancellationToken))
            {
              var responseContent = await response.Content.ReadAsStringAsync();
              if (!response.IsSuccessStatusCode)
              {
                throw new Exception($"Request failed: {(int) response.StatusCode} ({response.ReasonPhrase}). {responseContent}");
              }

              return JsonConvert.DeserializeObject<List<ServerData>>(responseContent);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Trace.Write(ex);
        throw;
      }
    }

    /// <summary>
    /// Same request and error pattern as GetServersListAsync; here the signed path also includes
    /// serverId in its query.
    /// </summary>
    public async Task<ServerData> GetServerInfoAsync(string serverId, CancellationToken cancellationToken)
    {
      try
      {
        using (var httpClient = new HttpClient { BaseAddress = CloudConnectorUri })
        {
          var requestPath = $"/v1/server_info?clientToken={ClientToken}&serverId={serverId}";
          using (var message = new HttpRequestMessage(HttpMethod.Get, requestPath))
          {
            var timeStamp = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
            var sign = CalcHmacSHA256(timeStamp, requestPath, "GET");
            message.Headers.Add("TimeStamp", timeStamp);
            message.Headers.Add("AccessSign", sign);

            using (var response = await httpClient.SendAsync(message, cancellationToken))
            {
              var responseContent = await response.Content.ReadAsStringAsync();
              if (!response.IsSuccessStatusCode)
              {
                throw new Exception($"Request failed: {(int)response.StatusCode} ({response.ReasonPhrase}). {responseContent}");
              }

              return JsonConvert.DeserializeObject<ServerData>(responseContent);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Trace.Write(ex);
        throw;
      }
    }

    /// <summary>
    /// The message is timestamp, method and path joined with no separator, so timestamp "T", method
    /// "GET" and path "/v1/x" hash "TGET/v1/x". The 32-byte digest is returned as a 44-character
    /// Base64 string. A null ClientSecretKey makes Encoding.ASCII.GetBytes throw.
    /// </summary>
    private string CalcHmacSHA256(string timeStamp, string requestPath, string requestMethod)
    {
      using (var hash = new HMACSHA256(Encoding.ASCII.GetBytes(ClientSecretKey)))
      {
        var stringToHash = timeStamp + requestMethod + requestPath;
        var bytesToHash = Encoding.ASCII.GetBytes(stringToHash);
        return Convert.ToBase64String(hash.ComputeHash(bytesToHash));
      }
    }

    /// <summary>
    /// CanReadToken only checks that the string is a readable JWT; it does not check claims, so
    /// SetClientToken can still throw for a token that passes.
    /// </summary>
    public static bool ValidateToken(string clientToken)
    {
      var jwtHandler = new JwtSecurityTokenHandler();
      return jwtHandler.CanReadToken(clientToken);
    }
  }

  /// <summary>
  /// Newtonsoft matches these properties to JSON keys by name; Status accepts either the enum name
  /// or its number.
  /// </summary>
  public class ServerData
  {
    public string ServerIpAddress { get; set; }
    public int ServerHTTPPort { get; set; }
    public int ServerHTTPSPort { get; set; }
    public int ServerCYNOTECPort { get; set; }
    public string ServerName { get; set; }
    public string ServerId { get; set; }
    public StatusType Status { get; set; }
    public string StatusMessage { get; set; }
    public DateTime TimeStamp { get; set; }
  }


  public enum StatusType
  {
    Ok,
    NoUPnPEnabled,
    PortsNotAssigned,
    FailedToMapHttpPort,
    FailedToMapHttpsPort,
    FailedToMapCynotecPort
  }

  public class ServerAddressChangedEventArgs : EventArgs
  {
    public ServerAddressChangedEventArgs(string serverHost, int serverPort)
    {
      ServerHost = serverHost;
      ServerPort = serverPort;
    }

    public string ServerHost { get; private set; }
    public int ServerPort { get; private set; }
  }

  /// <summary>
  /// Starts from the host and port given to the constructor, so the first poll raises the event
  /// only if the service reports something different.
  /// </summary>
  public class ServerWatcher : IDisposable
  {
    public ServerWatcher(string clientToken, string serverId, string clientTokenName, string serverHost, int serverPort)
    {
      ClientTokenName = clientTokenName;
      ClientToken = clientToken;
      ServerId = serverId;
      _serverHost = serverHost;
      _serverPort = serverPort;
    }

    public event EventHandler<ServerAddressChangedEventArgs> ServerAddressChangedEvent;

    public string ClientTokenName { get; private set; }
    public string ClientToken { get; private set; }
    public string ServerId { get; private set; }

    private Thread _watcherThread;
    /// <summary>
    /// Manual-reset: Stop sets it and it stays set until Start resets it, which lets a watcher be
    /// restarted after stopping.
    /// </summary>
    private readonly ManualResetEvent _watcherThreadTerminationEvent = new ManualResetEvent(false);
    private string _serverHost;
    private int _serverPort;

    public void Dispose()
    {
      Stop();
      // Stop runs first so the thread is no longer waiting on the handle when it is disposed.
      _watcherThreadTerminationEvent.Dispose();
    }

    public void Start()
    {
      if (_watcherThread != null)
      {
        return;
      }
      // Without this reset, a restart after Stop would see the old signal and end after one poll.
      _watcherThreadTerminationEvent.Reset();

      // отдельный поток для ожидания изменения IP  и порта сервера
      _watcherThread = new Thread(WatcherThreadProc);
      _watcherThread.Start();
    }

    public void Stop()
    {
      if (_watcherThread != null)
      {
        _watcherThreadTerminationEvent.Set();
        // Join can block for as long as a poll in progress takes, since that request uses
        // CancellationToken.None.
        _watcherThread.Join(); // ждем пока поток завершится
        _watcherThread = null;
      }
    }

    private void WatcherThreadProc()
    {
      try
      {
        // If SetClientToken throws here, the outer catch logs it and the thread ends, but
        // _watcherThread stays non-null, so Start does nothing until Stop is called.
        var client = new Client();
        client.SetClientToken(ClientToken);

        // The first poll happens immediately; afterwards WaitOne waits up to 60 s and returns true
        // once Stop signals, ending the loop.
        do
        {
          // Reading the event into a local keeps the null check and the invoke on the same
          // delegate even if subscribers change meanwhile.
          var eventHandler = ServerAddressChangedEvent;
          if (eventHandler != null)
          {
            // даже если обработчик события не назначен, надо дождаться сигнала остановки от _watcherThreadTerminationEvent
            ServerData serverData = null;
            try
            {
              // Result blocks this thread; a failure arrives wrapped in AggregateException, is
              // traced, and leaves serverData null so this round is skipped.
              serverData = client.GetServerInfoAsync(ServerId, CancellationToken.None).Result;
            }
            catch (Exception ex)
            {
              Trace.Write(ex);
            }
            // проверяем IP сервера
            if (eventHandler != null && 
                serverData != null &&
                serverData.ServerId == ServerId)
            {
              // Only a change in the CYNOTEC port or the IP address raises the event; changes to the
              // HTTP or HTTPS ports alone go unreported. _serverHost and _serverPort are updated
              // after the event, so each new address is reported once.
              if (serverData.ServerCYNOTECPort != _serverPort ||
                  serverData.ServerIpAddress != _serverHost)
              {
                // событие не сохраняем в статической переменной, чтобы при изменении обработчика (в потоке) обращения шло к актуальному обработчику
                eventHandler(this, new ServerAddressChangedEventArgs(serverData.ServerIpAddress, serverData.ServerCYNOTECPort));
                // The known pair is updated only after the handler returns; an exception from the
                // handler escapes to the outer catch and ends the thread with the old pair kept.
                _serverHost = serverData.ServerIpAddress;
                _serverPort = serverData.ServerCYNOTECPort;
              }
            }
          }
          // обычно такие циклы с ожиданием события реализуются по-другому 
          // (в окне ждем UserMessage под windows, в консольной программе с помощью Semaphore),
          // но в данном случае нам нужно синхронно выполнить на данный момент какое-то действие (запрос по http)
        }
        while (!_watcherThreadTerminationEvent.WaitOne(60 * 1000)); // дождаться сигнала остановки или 1 минуты
      }
      catch (Exception ex)
      {
        // Any exception reaching here ends the watcher thread after tracing; no event reports it.
        Trace.Write(ex);
      }
    }
  }
}
