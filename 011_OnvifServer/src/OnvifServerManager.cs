using System.Collections.Generic;

namespace OnvifServer
{
  internal enum EAccessClass
  {
    PRE_AUTH,
    READ_SYSTEM,
    READ_MEDIA
  }

  public enum EStream
  {
    Mainstream,
    Substream
  }

  /// <summary>
  /// Manager-level counterpart of IDevice: the same operations, with serverId choosing the target
  /// where IDevice takes none.
  /// </summary>
  public interface IOnvifServerManager
  {
    void UpdateConfiguration(Dictionary<int, ServerConfiguration> configuration);
    void SetChannelsParameters(int serverId, Dictionary<int, ChannelParameters> channelParametersDict);
    Dictionary<int, DeviceStatus> GetDeviceStatus();
    void Terminate();
    void UpdateChannelMotion(int serverId, MotionData motionData);
  }

  public interface IHttpRequestHandler
  {
    void HandleRequest(System.Net.HttpListenerContext httpListenerContext, System.Threading.WaitHandle waitHandle);
  }
}
