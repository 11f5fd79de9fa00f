/*
 * Exposes the four ONVIF replay service operations, each passing the replay WSDL action string,
 * its request and the cancellation token to the inherited Execute and returning its response
 * unchanged.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Replay = Wcf.MessageContracts.Onvif.Ver10.Replay;
using System.Threading;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    class ReplayServiceClient10 : ServiceClient
    {
        public ReplayServiceClient10() : base(MessageVersion.Soap12) { }

        public Replay.GetServiceCapabilitiesResponse GetServiceCapabilities(Replay.GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            return Execute<Replay.GetServiceCapabilitiesRequest, Replay.GetServiceCapabilitiesResponse>("http://www.onvif.org/ver10/replay/wsdl/GetServiceCapabilities", request, cancellationToken);
        }

        /// <summary>
        /// In ONVIF the request names a recording token and a stream setup, and the response holds
        /// the address from which that recording can be replayed.
        /// </summary>
        public Replay.GetReplayUriResponse GetReplayUri(Replay.GetReplayUriRequest request, CancellationToken cancellationToken)
        {
            return Execute<Replay.GetReplayUriRequest, Replay.GetReplayUriResponse>("http://www.onvif.org/ver10/replay/wsdl/GetReplayUri", request , cancellationToken);
        }

        public Replay.GetReplayConfigurationResponse GetReplayConfiguration(Replay.GetReplayConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<Replay.GetReplayConfigurationRequest, Replay.GetReplayConfigurationResponse>("http://www.onvif.org/ver10/replay/wsdl/GetReplayConfiguration", request, cancellationToken);
        }

        
        public Replay.SetReplayConfigurationResponse SetReplayConfiguration(Replay.SetReplayConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<Replay.SetReplayConfigurationRequest, Replay.SetReplayConfigurationResponse>("http://www.onvif.org/ver10/replay/wsdl/SetReplayConfiguration", request, cancellationToken);
        }
    }
}
