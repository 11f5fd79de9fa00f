/*
 * Declares the device-side contracts. A factory creates an IDevice bound to a server event
 * handler. The device receives configuration, channel parameters, status and motion updates, and
 * can be terminated. A separate handler consumes motion data, and two enums name the search-token
 * and motion-event kinds.
 */
using System.Collections.Generic;

using OnvifServer.DeviceIo;

namespace OnvifServer
{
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
        IDevice CreateDevice(IOnvifServerManagerEventHandler eventHandler);
    }

    public interface IMotionDataHandler
    {
        void HandleMotionData(MotionData motionData);
    }
}
