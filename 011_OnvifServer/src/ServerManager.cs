/*
 * Owns a set of devices keyed by server id and applies configuration changes on one dedicated
 * worker thread. UpdateConfiguration stores the new dictionary and signals an event. The worker
 * then wakes and, under the shared lock, terminates devices no longer configured, creates devices
 * for new ids whose product version has a supported major number, and passes each device its
 * configuration. Status, channel-parameter and motion calls look up devices under the same lock.
 * Terminate cancels the token, which ends the worker loop, then terminates and clears every
 * device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;

namespace OnvifServer
{
  public class ServerManager : IOnvifServerManager
  {
    /// <summary>
    /// Runs once before the type is first used, creating the shared class logger and calling
    /// RefreshConfiguration on the logging setup.
    /// </summary>
    static ServerManager()
    {
      Logger = LogManager.GetCurrentClassLogger();

      OnvifLogging.Logger.RefreshConfiguration();
    }

    public ServerManager(IOnvifServerManagerEventHandler eventHandler)
    {
      _eventHandler = eventHandler;
      _cancellationTokenSource = new CancellationTokenSource();
      _event = new AutoResetEvent(false);
      // The worker starts here, so a signal sent right after construction is not lost: an
      // AutoResetEvent stays set until a waiting thread consumes it.
      _thread = new Thread(() => WorkerThread(_cancellationTokenSource.Token, _event, _eventHandler));
      _thread.Start();
    }

    public void UpdateConfiguration(Dictionary<int, ServerConfiguration> configuration)
    {
      // Only the latest dictionary is kept. Several calls made before the worker wakes collapse
      // into one update that uses the last dictionary, because the event signals only once.
      _configuration = configuration;
      _event.Set();
    }

    public Dictionary<int, DeviceStatus> GetDeviceStatus()
    {
      var status = new Dictionary<int, DeviceStatus>();

      // Statuses are collected under the lock, so the device set cannot change during enumeration.
      lock (_lock)
        foreach (var device in _devices)
          status[device.Key] = device.Value.GetStatus();

      return status;
    }

    public void SetChannelsParameters(int serverId, Dictionary<int, ChannelParameters> channelParametersDict)
    {
      IDevice? device;

      // The lookup runs under the lock, but the device call runs after the lock is released, so a
      // slow device does not block configuration updates. Unknown ids are ignored.
      lock (_lock)
        if (!_devices.TryGetValue(serverId, out device))
          return;

      device.SetChannelsParameters(channelParametersDict);
    }

    public void Terminate()
    {
      using (Logger.PushScopeProperties(GetLogScope()))
      {
        Logger.Trace("");

        // Cancelling first makes the worker return at its next wait. An update already waiting on
        // the lock also returns early once it sees the cancellation.
        _cancellationTokenSource.Cancel();

        lock (_lock)
        {
          foreach (var device in _devices)
            device.Value.Terminate();
          _devices.Clear();
        }
      }
    }

    public void UpdateChannelMotion(int serverId, MotionData motionData)
    {
      IDevice? device;

      // Same pattern as SetChannelsParameters: the lookup is locked, the call is made outside the
      // lock, and unknown ids are ignored.
      lock (_lock)
        if (!_devices.TryGetValue(serverId, out device))
          return;

      device.UpdateChannelMotion(motionData);
    }

    private void WorkerThread(CancellationToken cancellationToken, AutoResetEvent newConfigEvent, IOnvifServerManagerEventHandler eventHandler)
    {
      using (Logger.PushScopeProperties(GetLogScope()))
      {
        Logger.Trace("");

        // WaitAny reports the lowest signaled index, so cancellation (index 0) wins when both
        // handles are set.
        var handles = new WaitHandle[] { cancellationToken.WaitHandle, newConfigEvent };
        while (true)
        {
          int handle = WaitHandle.WaitAny(handles);
          if (handle == 0)
            return;
          if (handle == 1)
          {
            // A failed update is logged and the loop keeps running, so one bad configuration does
            // not stop later updates.
            try
            {
              // The field is read at wake time, so the worker uses the most recent dictionary
              // passed to UpdateConfiguration.
              UpdateConfigurationInternal(_configuration, eventHandler);
            }
            catch (Exception ex)
            {
              Logger.Trace(ex);
              Logger.Warn(() => ex.Message ?? "");
            }
          }
        }
      }
    }

    private static (int, int, int, int) ParseVersion(string version)
    {
      string[] versionNumbers = version.Split(new[] { '.' });
      if (4 != versionNumbers.Length)
        throw new ArgumentException("Invalid version number; invalid number of version parts, expected 4 (major.minor.build.revision)", nameof(version));

      if (!int.TryParse(versionNumbers[0], out int major))
        throw new ArgumentException("Invalid version number; invalid major number", nameof(version));

      if (!int.TryParse(versionNumbers[1], out int minor))
        throw new ArgumentException("Invalid version number; invalid minor number", nameof(version));

      if (!int.TryParse(versionNumbers[2], out int build))
        throw new ArgumentException("Invalid version number; invalid build number", nameof(version));

      if (!int.TryParse(versionNumbers[3], out int revision))
        throw new ArgumentException("Invalid version number; invalid revision number", nameof(version));

      return (major, minor, build, revision);
    }

    private bool CheckProductVersion(string version)
    {
      try
      {
        var (major, _, _, _) = ParseVersion(version);

        return major >= _supportedVersionMajor;
      }
      catch (Exception ex)
      {
        Logger.Trace(ex);
        Logger.Warn(() => ex.Message ?? "");
      }

      return false;
    }

    private void UpdateConfigurationInternal(Dictionary<int, ServerConfiguration> configDict, IOnvifServerManagerEventHandler eventHandler)
    {
      Logger.Trace("");

      lock (_lock)
      {
        // A cancellation that arrived while this thread waited for the lock stops the update
        // before any device is created.
        if (_cancellationTokenSource.IsCancellationRequested)
          return;

        // Terminates the device before removing it from the map. The id must be present, because
        // the indexer throws otherwise.
        bool RemoveDevice(int resourceId)
        {
          Logger.Debug("Removing device \"{0}\"", resourceId);
          _devices[resourceId].Terminate();
          return _devices.Remove(resourceId);
        }

        // ToList copies the ids first, because removing entries while enumerating the dictionary's
        // keys would throw.
        foreach (var resourceId in _devices.Keys.Except(configDict.Keys).ToList())
          RemoveDevice(resourceId);

        foreach (var resourceId in configDict.Keys.Except(_devices.Keys))
        {
          // A new id with an unsupported or unparsable version is skipped, so no device is created
          // for it.
          if (!CheckProductVersion(configDict[resourceId].ProductVersion))
            continue;

          Logger.Debug("Creating device \"{0}\"", resourceId);

          // The device is created with only its id and the handler; its settings arrive in the
          // loop below.
          IDevice device = DeviceFactory.CreateDevice(resourceId, eventHandler);
          _devices.Add(resourceId, device);
        }

        // The keys are copied to an array because RemoveDevice may delete entries during the loop.
        int[] resourceIds = new int[_devices.Keys.Count];
        _devices.Keys.CopyTo(resourceIds, 0);

        foreach (int resourceId in resourceIds)
        {
          var device = _devices[resourceId];

          if (CheckProductVersion(configDict[resourceId].ProductVersion))
            device.UpdateConfiguration(configDict[resourceId]);
          else
          {
            Logger.Warn(() => $"Version of device \"{resourceId}\" is not supported, removing");
            RemoveDevice(resourceId);
          }
        }
      }
    }

    /// <summary>
    /// Returns an empty dictionary, so the pushed log scope adds no properties.
    /// </summary>
    private Dictionary<string, object> GetLogScope()
    {
      return new Dictionary<string, object>();
    }

    private static readonly Logger Logger;

    /// <summary>
    /// Lowest major version number accepted in a device's ProductVersion.
    /// </summary>
    private readonly int _supportedVersionMajor = 1;

    private readonly IOnvifServerManagerEventHandler _eventHandler;

    private readonly Thread _thread;

    private readonly AutoResetEvent _event;

    private readonly CancellationTokenSource _cancellationTokenSource;

    /// <summary>
    /// Guards every read and write of _devices, both in the public methods and in the worker's
    /// update.
    /// </summary>
    private object _lock = new object();

    private Dictionary<int, IDevice> _devices = new Dictionary<int, IDevice>();

    /// <summary>
    /// Written by UpdateConfiguration on the caller's thread and read by the worker without the
    /// lock. It starts empty.
    /// </summary>
    private Dictionary<int, ServerConfiguration> _configuration = new Dictionary<int, ServerConfiguration>();
  }
}
