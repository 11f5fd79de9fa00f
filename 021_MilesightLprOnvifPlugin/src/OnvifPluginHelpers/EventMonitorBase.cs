namespace OnvifPluginHelpers
{
  using System;
  using System.Collections.Generic;
  using System.Net;
  using System.Net.Http;
  using System.Text;
  using System.Threading;
  using System.Threading.Tasks;
  using CYNOTECManagedDevices;

  /// <summary>
  /// Base of a plug-in's event monitor: one worker thread per device runs EventMonitorWorker while
  /// at least one channel is monitored. The worker returns to be run again (after a pause, or at once
  /// when the configuration changes) until the last channel stops or the plug-in terminates.
  /// </summary>
  public abstract class EventMonitorBase
  {
    /// <summary>Pause before the worker runs again after it returned or failed.</summary>
    protected static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(5);

    protected readonly object _lock = new object();

    protected readonly string _id;

    /// <summary>The monitored channels.</summary>
    protected readonly HashSet<int> _channels = new HashSet<int>();

    /// <summary>Set when the device configuration changes; the worker waits on it.</summary>
    protected readonly ManualResetEvent _configUpdatedEvent = new ManualResetEvent(false);

    private IOnvifPluginCallBack _callback;
    private CancellationTokenSource _cancellationTokenSource;
    private Thread _worker;

    protected EventMonitorBase(string id)
    {
      _id = id;
    }

    protected IOnvifPluginCallBack Callback
    {
      get { lock (_lock) { return _callback; } }
    }

    /// <summary>The token of the running worker; a cancelled token when none runs.</summary>
    protected CancellationToken GetCancellationToken()
    {
      lock (_lock)
      {
        return _cancellationTokenSource?.Token ?? new CancellationToken(true);
      }
    }

    /// <summary>"&lt;id&gt;:&lt;rule&gt;", the form the host knows a plug-in's VCA rule by; null for no rule.</summary>
    protected string GetFullVcaRuleId(string ruleId)
    {
      if (string.IsNullOrEmpty(ruleId))
        return null;
      return string.Format("{0}:{1}", _id, ruleId);
    }

    /// <summary>Adds the channel; the first channel starts the worker. True when the worker was started.</summary>
    public virtual bool Start(int channelId, IOnvifPluginCallBack callback)
    {
      lock (_lock)
      {
        _callback = callback;
        _channels.Add(channelId);
        if (_worker != null)
          return false;
        var cancellationTokenSource = new CancellationTokenSource();
        _cancellationTokenSource = cancellationTokenSource;
        _worker = new Thread(() => Run(cancellationTokenSource.Token, callback))
        {
          IsBackground = true,
          Name = _id + " event monitor"
        };
        _worker.Start();
        return true;
      }
    }

    /// <summary>
    /// Removes the channel; the last channel, or terminate, stops the worker and waits for it up to
    /// timeout milliseconds (-1: no limit). True when a worker was stopped.
    /// </summary>
    public virtual bool Stop(int channelId, bool terminate = false, int timeout = -1)
    {
      Thread worker;
      lock (_lock)
      {
        _channels.Remove(channelId);
        if (terminate)
          _channels.Clear();
        if (_worker == null || _channels.Count > 0)
          return false;
        worker = _worker;
        _worker = null;
        _cancellationTokenSource.Cancel();
        _cancellationTokenSource = null;
      }
      if (worker != Thread.CurrentThread)
        worker.Join(timeout);
      return true;
    }

    /// <summary>Monitors the device until the token is cancelled; false when it could not (no configuration yet).</summary>
    protected abstract bool EventMonitorWorker(CancellationToken cancellationToken, IOnvifPluginCallBack callback);

    private void Run(CancellationToken cancellationToken, IOnvifPluginCallBack callback)
    {
      while (!cancellationToken.IsCancellationRequested)
      {
        try
        {
          EventMonitorWorker(cancellationToken, callback);
        }
        catch (Exception ex) when (!(ex is OperationCanceledException && cancellationToken.IsCancellationRequested))
        {
          callback.Warning(ex, "Event monitor failed");
        }
        catch (OperationCanceledException)
        {
          break;
        }
        WaitHandle.WaitAny(new[] { cancellationToken.WaitHandle, _configUpdatedEvent }, RetryDelay);
      }
    }

    /// <summary>HTTP GET with the device's credentials (digest or basic, as the device asks); throws on an error status.</summary>
    protected byte[] Download(string url, string username, string password, CancellationToken cancellationToken, int timeout)
    {
      return Send(HttpMethod.Get, url, username, password, null, cancellationToken, timeout);
    }

    /// <summary>HTTP POST of a JSON body with the device's credentials; returns the answer.</summary>
    protected byte[] Upload(string url, string username, string password, string body, CancellationToken cancellationToken, int timeout)
    {
      return Send(HttpMethod.Post, url, username, password, body, cancellationToken, timeout);
    }

    private static byte[] Send(HttpMethod method, string url, string username, string password, string body, CancellationToken cancellationToken, int timeout)
    {
      var handler = new HttpClientHandler
      {
        Credentials = new NetworkCredential(username, password),
        PreAuthenticate = true,
        ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true
      };
      using (var client = new HttpClient(handler) { Timeout = timeout < 0 ? Timeout.InfiniteTimeSpan : TimeSpan.FromMilliseconds(timeout) })
      using (var request = new HttpRequestMessage(method, url))
      {
        if (body != null)
          request.Content = new StringContent(body, Encoding.UTF8, "application/json");
        using (var response = client.SendAsync(request, cancellationToken).GetAwaiter().GetResult())
        {
          response.EnsureSuccessStatusCode();
          return response.Content.ReadAsByteArrayAsync(cancellationToken).GetAwaiter().GetResult();
        }
      }
    }
  }
}
