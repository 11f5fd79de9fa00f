using System.Collections.Generic;

using OnvifServer.DeviceIo;

namespace OnvifServer
{
    public enum TrackDataType
    {
        Video,
        Audio,
        Metadata
    }

    internal enum SearchTokenKind
    {
        Recording,
        Event
    }

    internal enum EventType
    {
        None,
        MotionStarted,
        MotionEnded
    }

    public enum RecordingStatusType
    {
        Unknown,
        Recording,
        Stopped
    }

    public interface IOnvifServerManagerEventHandler
  {
    void OnStatusUpdated();
    void OnMotionDataUpdated(MotionData motionData);
    void OnRequestServerRecordings(int serverId, out List<RecordingData> recordingDataArray);
    /// <summary>
    /// Returns false for an unknown user. ha1 is used verbatim as the HA1 text in the response
    /// hash, and the digest check discards userId.
    /// </summary>
    bool FindUser(int serverId, string userName, out int userId, out string ha1);
  }

  public interface IDevice
    {
        void UpdateConfiguration(ServerConfiguration serverConfiguration);
        void SetChannelsParameters(Dictionary<int, ChannelParameters> channelParametersDict);
        DeviceStatus GetStatus();
        void SetStatus(DeviceStatus status);
        void Terminate();
        void UpdateChannelMotion(MotionData motionData);
    }

    public interface IDeviceFactory
    {
        /// <summary>
        /// The handler passed here is the channel through which a device reports status and motion
        /// and looks up users.
        /// </summary>
        IDevice CreateDevice(IOnvifServerManagerEventHandler eventHandler);
    }

    public interface IMotionDataHandler
    {
        void HandleMotionData(MotionData motionData);
    }
}
