/*
 * Wraps the ONVIF Media version 2.0 operations as blocking methods. Each method takes a generated
 * request message contract and a cancellation token, and returns the matching response contract.
 * Every method forwards to the inherited generic Execute with a fixed SOAP action string under the
 * ver20 media WSDL namespace, so the request type, response type and action string must be kept in
 * step by hand. The class declares no fields and fixes SOAP 1.2 as the message version when it is
 * constructed; the endpoint, credentials and channel handling come from the base ServiceClient.
 * Calls are independent of one another, so callers must handle ordering, such as creating a
 * profile before adding configurations to it.
 */
using System.CodeDom.Compiler;
using System.ServiceModel.Channels;
using System.Threading;
using Wcf.MessageContracts.Onvif.Ver20.Media;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    /// <summary>
    /// Has no access modifier, so it is internal and reachable only from this assembly. Its members
    /// are a constructor plus one thin wrapper per operation.
    /// </summary>
    class MediaServiceClient20 : ServiceClient
    {
        /// <summary>
        /// Passes MessageVersion.Soap12 to the base. In WCF that value pairs the SOAP 1.2 envelope
        /// with AddressingVersion.None, so the message version itself adds no WS-Addressing headers
        /// to any request sent through these wrappers.
        /// </summary>
        public MediaServiceClient20()
            : base(MessageVersion.Soap12)
        { }

        /// <summary>
        /// This and every wrapper below return Execute's result unchanged and contain no try/catch.
        /// Any exception thrown by Execute therefore reaches the caller directly, and the token is
        /// forwarded as given without being checked here.
        /// </summary>
        public SetSynchronizationPointResponse SetSynchronizationPoint(SetSynchronizationPointRequest request, CancellationToken cancellationToken)
        {
            // The two generic arguments choose the types used to write the request and read the
            // reply, while the string names the operation. All three must describe the same call:
            // pairing the SetOSD contracts with the SetMask action, for example, would send one
            // operation's body under another operation's action.
            return Execute<SetSynchronizationPointRequest, SetSynchronizationPointResponse>("http://www.onvif.org/ver20/media/wsdl/SetSynchronizationPoint", request, cancellationToken);
        }

        /// <summary>
        /// Adds no checks of its own. Whatever the response contract holds, including a null or
        /// empty member, is handed back to the caller as it was read.
        /// </summary>
        public GetSnapshotUriResponse GetSnapshotUri(GetSnapshotUriRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetSnapshotUriRequest, GetSnapshotUriResponse>("http://www.onvif.org/ver20/media/wsdl/GetSnapshotUri", request, cancellationToken);
        }

        /// <summary>
        /// The mode list returned here is not kept. A caller that picks a mode must pass its
        /// identifiers into SetVideoSourceMode itself.
        /// </summary>
        public GetVideoSourceModesResponse GetVideoSourceModes(GetVideoSourceModesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoSourceModesRequest, GetVideoSourceModesResponse>("http://www.onvif.org/ver20/media/wsdl/GetVideoSourceModes", request, cancellationToken);
        }

        /// <summary>
        /// Is a separate round trip from GetVideoSourceModes, and nothing in this class links the
        /// mode that was read to the mode that is written.
        /// </summary>
        public SetVideoSourceModeResponse SetVideoSourceMode(SetVideoSourceModeRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetVideoSourceModeRequest, SetVideoSourceModeResponse>("http://www.onvif.org/ver20/media/wsdl/SetVideoSourceMode", request, cancellationToken);
        }

        /// <summary>
        /// The OSD wrappers from here through DeleteOSD each make one independent call. No OSD
        /// token or list is cached between them, so each update or delete request must already
        /// carry the identifiers it acts on.
        /// </summary>
        public GetOSDsResponse GetOSDs(GetOSDsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetOSDsRequest, GetOSDsResponse>("http://www.onvif.org/ver20/media/wsdl/GetOSDs", request, cancellationToken);
        }

        /// <summary>
        /// The options are returned to the caller only. CreateOSD and SetOSD below do not consult
        /// them, so any check of values against the allowed options has to happen before those
        /// calls.
        /// </summary>
        public GetOSDOptionsResponse GetOSDOptions(GetOSDOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetOSDOptionsRequest, GetOSDOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetOSDOptions", request, cancellationToken);
        }

        /// <summary>
        /// Sends the whole request contract as the caller built it. This method neither merges it
        /// with a previous GetOSDs result nor fills in missing fields.
        /// </summary>
        public SetOSDResponse SetOSD(SetOSDRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetOSDRequest, SetOSDResponse>("http://www.onvif.org/ver20/media/wsdl/SetOSD", request, cancellationToken);
        }

        /// <summary>
        /// Whatever the device returns for the new OSD comes back only in the response. The caller
        /// must keep that value for any later SetOSD or DeleteOSD.
        /// </summary>
        public CreateOSDResponse CreateOSD(CreateOSDRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateOSDRequest, CreateOSDResponse>("http://www.onvif.org/ver20/media/wsdl/CreateOSD", request, cancellationToken);
        }

        /// <summary>
        /// Repeating this call with an identifier that was already deleted sends the same request
        /// again. The device's reply, or any exception from Execute, decides the outcome.
        /// </summary>
        public DeleteOSDResponse DeleteOSD(DeleteOSDRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteOSDRequest, DeleteOSDResponse>("http://www.onvif.org/ver20/media/wsdl/DeleteOSD", request, cancellationToken);
        }

        /// <summary>
        /// The mask wrappers from here through DeleteMask follow the same pattern as the OSD group.
        /// They hold no state between calls and pass each request through exactly as supplied.
        /// </summary>
        public GetMasksResponse GetMasks(GetMasksRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMasksRequest, GetMasksResponse>("http://www.onvif.org/ver20/media/wsdl/GetMasks", request, cancellationToken);
        }

        /// <summary>
        /// Returns the allowed mask settings unchanged. SetMask and CreateMask never read them, so
        /// checking against these options is left to the caller.
        /// </summary>
        public GetMaskOptionsResponse GetMaskOptions(GetMaskOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMaskOptionsRequest, GetMaskOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetMaskOptions", request, cancellationToken);
        }

        /// <summary>
        /// Sends the supplied mask definition as it stands, with no comparison to what GetMasks
        /// last returned.
        /// </summary>
        public SetMaskResponse SetMask(SetMaskRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetMaskRequest, SetMaskResponse>("http://www.onvif.org/ver20/media/wsdl/SetMask", request, cancellationToken);
        }

        /// <summary>
        /// Any identifier the device assigns to the new mask is available only in the response,
        /// which this class does not keep.
        /// </summary>
        public CreateMaskResponse CreateMask(CreateMaskRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateMaskRequest, CreateMaskResponse>("http://www.onvif.org/ver20/media/wsdl/CreateMask", request, cancellationToken);
        }

        /// <summary>
        /// Needs the mask's identifier in the request itself, because no created or listed mask is
        /// remembered here.
        /// </summary>
        public DeleteMaskResponse DeleteMask(DeleteMaskRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteMaskRequest, DeleteMaskResponse>("http://www.onvif.org/ver20/media/wsdl/DeleteMask", request, cancellationToken);
        }
        /// <summary>
        /// The capabilities are not stored anywhere. Callers that decide on other calls based on
        /// them must keep this response themselves.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>("http://www.onvif.org/ver20/media/wsdl/GetServiceCapabilities", request, cancellationToken);
        }
        /// <summary>
        /// Starts the profile operations that end at DeleteProfile. The profile returned here is
        /// not remembered, so AddConfiguration, RemoveConfiguration and DeleteProfile each need its
        /// identifier supplied again in their own request.
        /// </summary>
        public CreateProfileResponse CreateProfile(CreateProfileRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateProfileRequest, CreateProfileResponse>("http://www.onvif.org/ver20/media/wsdl/CreateProfile", request, cancellationToken);
        }
        /// <summary>
        /// Any filtering by profile or by configuration type is decided only by what the request
        /// contract carries, since this wrapper adds no parameters.
        /// </summary>
        public GetProfilesResponse GetProfiles(GetProfilesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetProfilesRequest, GetProfilesResponse>("http://www.onvif.org/ver20/media/wsdl/GetProfiles", request, cancellationToken);
        }
        /// <summary>
        /// Is sent as a single request. Attaching several configurations means putting them all in
        /// that request or making repeated calls, since this method does no batching.
        /// </summary>
        public AddConfigurationResponse AddConfiguration(AddConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddConfigurationRequest, AddConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/AddConfiguration", request, cancellationToken);
        }
        /// <summary>
        /// Mirrors AddConfiguration with the same single-call behaviour. Removing an entry that is
        /// already absent is handled only by the device's reply or an exception from Execute.
        /// </summary>
        public RemoveConfigurationResponse RemoveConfiguration(RemoveConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveConfigurationRequest, RemoveConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/RemoveConfiguration", request, cancellationToken);
        }
        /// <summary>
        /// Deleting a profile does not touch any state on this client, because the class holds
        /// none. Cached profile data held by callers is not updated.
        /// </summary>
        public DeleteProfileResponse DeleteProfile(DeleteProfileRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteProfileRequest, DeleteProfileResponse>("http://www.onvif.org/ver20/media/wsdl/DeleteProfile", request, cancellationToken);
        }
        /// <summary>
        /// The eight configuration getters from here through GetAudioDecoderConfigurations share
        /// one form: request in, matching response out. Any token or profile filter comes only from
        /// the request contract.
        /// </summary>
        public GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoSourceConfigurationsRequest, GetVideoSourceConfigurationsResponse>("http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurations", request, cancellationToken);
        }
        /// <summary>
        /// Returns the encoder configurations as read. No option or instance limits are applied
        /// here, since GetVideoEncoderConfigurationOptions and GetVideoEncoderInstances are
        /// separate calls.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoEncoderConfigurationsRequest, GetVideoEncoderConfigurationsResponse>("http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurations", request, cancellationToken);
        }
        public GetAudioSourceConfigurationsResponse GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioSourceConfigurationsRequest, GetAudioSourceConfigurationsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurations/", request, cancellationToken);
        }
        public GetAudioEncoderConfigurationsResponse GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioEncoderConfigurationsRequest, GetAudioEncoderConfigurationsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurations", request, cancellationToken);
        }
        public GetAnalyticsConfigurationsResponse GetAnalyticsConfigurations(GetAnalyticsConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAnalyticsConfigurationsRequest, GetAnalyticsConfigurationsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAnalyticsConfigurations", request, cancellationToken);
        }
        public GetMetadataConfigurationsResponse GetMetadataConfigurations(GetMetadataConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMetadataConfigurationsRequest, GetMetadataConfigurationsResponse>("http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurations", request, cancellationToken);
        }
        public GetAudioOutputConfigurationsResponse GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioOutputConfigurationsRequest, GetAudioOutputConfigurationsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurations", request, cancellationToken);
        }
        public GetAudioDecoderConfigurationsResponse GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioDecoderConfigurationsRequest, GetAudioDecoderConfigurationsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurations", request, cancellationToken);
        }
        /// <summary>
        /// The seven setters from here through SetAudioDecoderConfiguration each send a full
        /// configuration contract in one call. Nothing is read back or compared first, so a
        /// read-modify-write sequence must be built by the caller from the matching getter.
        /// </summary>
        public SetVideoSourceConfigurationResponse SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetVideoSourceConfigurationRequest, SetVideoSourceConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/SetVideoSourceConfiguration", request, cancellationToken);
        }
        public SetVideoEncoderConfigurationResponse SetVideoEncoderConfiguration(SetVideoEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetVideoEncoderConfigurationRequest, SetVideoEncoderConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/SetVideoEncoderConfiguration", request, cancellationToken);
        }
        public SetAudioSourceConfigurationResponse SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetAudioSourceConfigurationRequest, SetAudioSourceConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/SetAudioSourceConfiguration", request, cancellationToken);
        }
        public SetAudioEncoderConfigurationResponse SetAudioEncoderConfiguration(SetAudioEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetAudioEncoderConfigurationRequest, SetAudioEncoderConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/SetAudioEncoderConfiguration", request, cancellationToken);
        }
        public SetMetadataConfigurationResponse SetMetadataConfiguration(SetMetadataConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetMetadataConfigurationRequest, SetMetadataConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/SetMetadataConfiguration", request, cancellationToken);
        }
        public SetAudioOutputConfigurationResponse SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetAudioOutputConfigurationRequest, SetAudioOutputConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/SetAudioOutputConfiguration", request, cancellationToken);
        }
        public SetAudioDecoderConfigurationResponse SetAudioDecoderConfiguration(SetAudioDecoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetAudioDecoderConfigurationRequest, SetAudioDecoderConfigurationResponse>("http://www.onvif.org/ver20/media/wsdl/SetAudioDecoderConfiguration", request, cancellationToken);
        }
        /// <summary>
        /// The seven options queries from here through GetAudioDecoderConfigurationOptions return
        /// permitted ranges and choices only. The matching setters above do not consult them, and
        /// no result is cached between calls.
        /// </summary>
        public GetVideoSourceConfigurationOptionsResponse GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoSourceConfigurationOptionsRequest, GetVideoSourceConfigurationOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurationOptions/", request, cancellationToken);
        }
        public GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoEncoderConfigurationOptionsRequest, GetVideoEncoderConfigurationOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurationOptions", request, cancellationToken);
        }
        public GetAudioSourceConfigurationOptionsResponse GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioSourceConfigurationOptionsRequest, GetAudioSourceConfigurationOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurationOptions", request, cancellationToken);
        }
        public GetAudioEncoderConfigurationOptionsResponse GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioEncoderConfigurationOptionsRequest, GetAudioEncoderConfigurationOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurationOptions", request, cancellationToken);
        }
        public GetMetadataConfigurationOptionsResponse GetMetadataConfigurationOptions(GetMetadataConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMetadataConfigurationOptionsRequest, GetMetadataConfigurationOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurationOptions", request, cancellationToken);
        }

        /// <summary>
        /// Uses the same forwarding form as the other options queries. Its result is returned to
        /// the caller as read and is not kept here.
        /// </summary>
        public GetAudioOutputConfigurationOptionsResponse GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioOutputConfigurationOptionsRequest, GetAudioOutputConfigurationOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurationOptions", request, cancellationToken);
        }
        public GetAudioDecoderConfigurationOptionsResponse GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioDecoderConfigurationOptionsRequest, GetAudioDecoderConfigurationOptionsResponse>("http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurationOptions", request, cancellationToken);
        }

        /// <summary>
        /// Returns encoder instance information as received. Nothing here enforces it when video
        /// encoder configurations are set afterwards.
        /// </summary>
        public GetVideoEncoderInstancesResponse GetVideoEncoderInstances(GetVideoEncoderInstancesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoEncoderInstancesRequest, GetVideoEncoderInstancesResponse>("http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderInstances", request, cancellationToken);
        }
        /// <summary>
        /// Hands back the response as read. Any stream address inside it is neither parsed nor
        /// validated before it reaches the caller.
        /// </summary>
        public GetStreamUriResponse GetStreamUri(GetStreamUriRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetStreamUriRequest, GetStreamUriResponse>("http://www.onvif.org/ver20/media/wsdl/GetStreamUri", request, cancellationToken);
        }

        /// <summary>
        /// This class keeps no record of multicast streams it has started. A caller that starts one
        /// must later issue StopMulticastStreaming itself with a matching request.
        /// </summary>
        public StartMulticastStreamingResponse StartMulticastStreaming(StartMulticastStreamingRequest request, CancellationToken cancellationToken)
        {
            return Execute<StartMulticastStreamingRequest, StartMulticastStreamingResponse>("http://www.onvif.org/ver20/media/wsdl/StartMulticastStreaming", request, cancellationToken);
        }
        /// <summary>
        /// Is sent as an independent call. Stopping a stream that this client never started is not
        /// detected here and is decided by the device's reply or an exception from Execute.
        /// </summary>
        public StopMulticastStreamingResponse StopMulticastStreaming(StopMulticastStreamingRequest request, CancellationToken cancellationToken)
        {
            return Execute<StopMulticastStreamingRequest, StopMulticastStreamingResponse>("http://www.onvif.org/ver20/media/wsdl/StopMulticastStreaming", request, cancellationToken);
        }
    }
}
