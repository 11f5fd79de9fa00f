using System;
using System.Threading.Tasks;
using OnvifServer.Replay;

namespace OnvifServer
{
    /// <summary>The replay operations this server does not offer; the request handler answers them with ActionNotSupported.</summary>
    internal partial class OnvifServiceReplay
    {
        public Task<GetReplayConfigurationResponse> GetReplayConfigurationAsync(GetReplayConfigurationRequest request) => throw new NotImplementedException();
        public Task<SetReplayConfigurationResponse> SetReplayConfigurationAsync(SetReplayConfigurationRequest request) => throw new NotImplementedException();
    }
}
