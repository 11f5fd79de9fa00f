/*
 * Answers replay-service requests by reporting a default capabilities object and building an RTSP
 * address for a recorded stream. The constructor takes a server context that lists recordings, and
 * UpdateConfiguration supplies the archive-stream settings; GetReplayUriAsync needs both and
 * throws until the configuration is set. Every synchronous method blocks on its Async counterpart.
 */
using System;
using System.ServiceModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Channels;
using System.Threading.Tasks;
using NLog;
using OnvifServer.Replay;

namespace OnvifServer
{
    internal partial class OnvifServiceReplay : ReplayPort
    {
        /// <summary>
        /// Source of the recordings looked up by token; mandatory, so the constructor rejects null.
        /// </summary>
        private readonly OnvifServerContext _server;
        private Config _config;
        
        public OnvifServiceReplay(OnvifServerContext server)
        {
            _server = server ?? throw new ArgumentNullException(nameof(server));
        }

        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request)
            => GetServiceCapabilitiesAsync(request)
                .GetAwaiter()
                .GetResult();
        
        public GetReplayUriResponse GetReplayUri(GetReplayUriRequest request)
            => GetReplayUriAsync(request)
                .GetAwaiter()
                .GetResult();

        public GetReplayConfigurationResponse GetReplayConfiguration(GetReplayConfigurationRequest request)
            => GetReplayConfigurationAsync(request)
                .GetAwaiter()
                .GetResult();

        public SetReplayConfigurationResponse SetReplayConfiguration(SetReplayConfigurationRequest request)
            => SetReplayConfigurationAsync(request)
                .GetAwaiter()
                .GetResult();
        

        public Task<GetServiceCapabilitiesResponse> GetServiceCapabilitiesAsync(GetServiceCapabilitiesRequest request)
        {
            return Task.FromResult(new GetServiceCapabilitiesResponse(GetCapabilities()));
        }

        public Task<GetReplayUriResponse> GetReplayUriAsync(GetReplayUriRequest request)
        {
            if (request is null) throw new ArgumentNullException(nameof(request));

            var context = RequestContext.Current;
            
            // Read once into a local, so a concurrent UpdateConfiguration cannot swap settings
            // halfway through building the address.
            var config = _config ?? throw new InvalidOperationException("Replay service configuration was not set. Call UpdateConfiguration() before using the service.");

            // When there is no current request context, null is passed on to the helper as the
            // HTTP request.
            var hostAddress = ClientRequestHandler.GetHostAddressAndPort(context?.HttpRequest);

            var hostIp = hostAddress.HostAddress;

            // ToDictionary throws if two recordings share an Id, the indexer below throws
            // KeyNotFoundException for an unknown token, and First throws
            // InvalidOperationException when no archive stream matches the recording's channel and
            // stream type.
            var recordings = _server.GetRecordings().ToDictionary(x => x.Id);

            var recording = recordings[request.RecordingToken];
            
            var stream = config.ArchiveStreams.First(x => x.ChannelId == recording.ChannelId && x.StreamType == recording.StreamType);
            
            var uri = new UriBuilder
            {
                Scheme = "rtsp",
                Host = hostIp,
                Port = stream.RtspPort,
                Path = stream.RtspPath,
                Query = $"id={recording.Id}"
            };

            return Task.FromResult(new GetReplayUriResponse
            {
                Uri = uri.ToString()
            });
        }

        /// <summary>Returns the capabilities of the replay service. The result is returned in a typed answer.</summary>
        public static Replay.Capabilities GetCapabilities()
        {
            var result = new Replay.Capabilities()
            {
            };
            
            return result;
        }
        
        /// <summary>
        /// Must run before GetReplayUri; passing null makes later address requests throw again.
        /// </summary>
        public void UpdateConfiguration(Config config)
        {
            _config = config;
        }
    }
}
