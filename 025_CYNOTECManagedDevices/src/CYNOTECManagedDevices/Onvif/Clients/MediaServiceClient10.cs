/*
 * Exposes the ONVIF version 1.0 Media service as typed, synchronous calls built on the inherited
 * ServiceClient. Each public method takes a message-contract request from the Ver10.Media
 * namespace and a CancellationToken. It passes both to the generic Execute together with an action
 * string literal and returns Execute's result unchanged. The class holds no fields, so endpoint,
 * transport, serialization and error handling all come from the base class. Nothing here orders
 * the calls, so sequencing such as creating a profile before attaching configurations to it is
 * left to callers and the device.
 */
namespace CYNOTECManagedDevices.Onvif.Clients
{
    using System.ServiceModel.Channels;
    using System.Threading;

    using Wcf.MessageContracts.Onvif.Ver10.Media;

    /// <summary>
    /// Internal, so only this assembly can construct it. Every method is a single return statement
    /// with no try/catch, so exceptions from Execute reach the caller directly. All instances share
    /// whatever the base class keeps, since this class adds nothing of its own.
    /// </summary>
    internal class MediaServiceClient10 : ServiceClient
    {
        /// <summary>
        /// MessageVersion.Soap12 means SOAP 1.2 envelopes with AddressingVersion.None, so the
        /// message version adds no WS-Addressing headers. Changing this argument changes the
        /// envelope for every operation below at once.
        /// </summary>
        public MediaServiceClient10()
            : base(MessageVersion.Soap12)
        {

        }

        /// <summary>
        /// Fetches the options a device offers for audio decoder configurations. The request is not
        /// checked here, so a null request reaches Execute as is.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsResponse GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            // The type arguments name the contract to send and the contract Execute must return,
            // and the literal chooses the operation. The token is passed through untouched, so
            // cancellation is handled entirely inside Execute.
            return Execute<GetAudioDecoderConfigurationOptionsRequest, GetAudioDecoderConfigurationOptionsResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfigurationOptions", request, cancellationToken);
        }

        /// <summary>
        /// Queries how many video encoder instances the device guarantees at once. The returned
        /// object is whatever Execute produced for the response contract, with no post-processing
        /// here.
        /// </summary>
        public GetGuaranteedNumberOfVideoEncoderInstancesResponse GetGuaranteedNumberOfVideoEncoderInstances(GetGuaranteedNumberOfVideoEncoderInstancesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetGuaranteedNumberOfVideoEncoderInstancesRequest, GetGuaranteedNumberOfVideoEncoderInstancesResponse>("http://www.onvif.org/ver10/media/wsdl/GetGuaranteedNumberOfVideoEncoderInstances", request, cancellationToken);
        }

        /// <summary>
        /// Requests a URI for pulling a media stream. The call blocks until Execute returns because
        /// nothing here wraps it in a task.
        /// </summary>
        public GetStreamUriResponse GetStreamUri(GetStreamUriRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetStreamUriRequest, GetStreamUriResponse>("http://www.onvif.org/ver10/media/wsdl/GetStreamUri", request, cancellationToken);
        }

        /// <summary>
        /// Starts multicast streaming. This class keeps no record of started streams, so a caller
        /// that needs to stop them later must track them itself.
        /// </summary>
        public StartMulticastStreamingResponse StartMulticastStreaming(StartMulticastStreamingRequest request, CancellationToken cancellationToken)
        {
            return Execute<StartMulticastStreamingRequest, StartMulticastStreamingResponse>("http://www.onvif.org/ver10/media/wsdl/StartMulticastStreaming", request, cancellationToken);
        }

        /// <summary>
        /// Stops multicast streaming. Nothing here checks that a matching StartMulticastStreaming
        /// call was made first, so that check is left to the device.
        /// </summary>
        public StopMulticastStreamingResponse StopMulticastStreaming(StopMulticastStreamingRequest request, CancellationToken cancellationToken)
        {
            return Execute<StopMulticastStreamingRequest, StopMulticastStreamingResponse>("http://www.onvif.org/ver10/media/wsdl/StopMulticastStreaming", request, cancellationToken);
        }

        /// <summary>
        /// Asks the device for a synchronization point in a stream. Like every method in this
        /// class, it returns the response without reading any of its content.
        /// </summary>
        public SetSynchronizationPointResponse SetSynchronizationPoint(SetSynchronizationPointRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetSynchronizationPointRequest, SetSynchronizationPointResponse>("http://www.onvif.org/ver10/media/wsdl/SetSynchronizationPoint", request, cancellationToken);
        }

        /// <summary>
        /// Requests a URI for a still snapshot rather than a stream, following the same
        /// pass-through shape as GetStreamUri.
        /// </summary>
        public GetSnapshotUriResponse GetSnapshotUri(GetSnapshotUriRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetSnapshotUriRequest, GetSnapshotUriResponse>("http://www.onvif.org/ver10/media/wsdl/GetSnapshotUri", request, cancellationToken);
        }

        /// <summary>
        /// Reads the modes a video source supports. This is the read side of SetVideoSourceMode
        /// below, which switches a source to a chosen mode.
        /// </summary>
        public GetVideoSourceModesResponse GetVideoSourceModes(GetVideoSourceModesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoSourceModesRequest, GetVideoSourceModesResponse>("http://www.onvif.org/ver10/media/wsdl/GetVideoSourceModes", request, cancellationToken);
        }

        /// <summary>
        /// Switches a video source mode. Any error the device raises surfaces through Execute, not
        /// through a return value checked here.
        /// </summary>
        public SetVideoSourceModeResponse SetVideoSourceMode(SetVideoSourceModeRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetVideoSourceModeRequest, SetVideoSourceModeResponse>("http://www.onvif.org/ver10/media/wsdl/SetVideoSourceMode", request, cancellationToken);
        }

        /// <summary>
        /// Lists on-screen display items. GetOSD below fetches a single one, and GetOSDOptions
        /// reports what can be configured.
        /// </summary>
        public GetOSDsResponse GetOSDs(GetOSDsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetOSDsRequest, GetOSDsResponse>("http://www.onvif.org/ver10/media/wsdl/GetOSDs", request, cancellationToken);
        }

        /// <summary>
        /// Fetches one on-screen display item, identified by whatever the request contract carries.
        /// </summary>
        public GetOSDResponse GetOSD(GetOSDRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetOSDRequest, GetOSDResponse>("http://www.onvif.org/ver10/media/wsdl/GetOSD", request, cancellationToken);
        }

        /// <summary>
        /// Reads the allowed settings for on-screen displays. A caller can consult these before
        /// building a SetOSD or CreateOSD request.
        /// </summary>
        public GetOSDOptionsResponse GetOSDOptions(GetOSDOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetOSDOptionsRequest, GetOSDOptionsResponse>("http://www.onvif.org/ver10/media/wsdl/GetOSDOptions", request, cancellationToken);
        }

        /// <summary>
        /// Changes an existing on-screen display item and returns the device's response unmodified.
        /// </summary>
        public SetOSDResponse SetOSD(SetOSDRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetOSDRequest, SetOSDResponse>("http://www.onvif.org/ver10/media/wsdl/SetOSD", request, cancellationToken);
        }

        /// <summary>
        /// Creates a new on-screen display item. The matching DeleteOSD below removes one, and no
        /// state is kept here between the two calls.
        /// </summary>
        public CreateOSDResponse CreateOSD(CreateOSDRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateOSDRequest, CreateOSDResponse>("http://www.onvif.org/ver10/media/wsdl/CreateOSD", request, cancellationToken);
        }

        /// <summary>
        /// Deletes an on-screen display item. Sending the same request twice reaches the device
        /// twice, because nothing here deduplicates calls.
        /// </summary>
        public DeleteOSDResponse DeleteOSD(DeleteOSDRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteOSDRequest, DeleteOSDResponse>("http://www.onvif.org/ver10/media/wsdl/DeleteOSD", request, cancellationToken);
        }

        /// <summary>
        /// Lists all audio output configurations. The singular GetAudioOutputConfiguration further
        /// down fetches just one.
        /// </summary>
        public GetAudioOutputConfigurationsResponse GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioOutputConfigurationsRequest, GetAudioOutputConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists all audio decoder configurations. The singular GetAudioDecoderConfiguration
        /// further down fetches just one.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioDecoderConfigurationsRequest, GetAudioDecoderConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single video source configuration. The plural form near the end of the class
        /// lists them all.
        /// </summary>
        public GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoSourceConfigurationRequest, GetVideoSourceConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/GetVideoSourceConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single video encoder configuration. Results are not cached, so each call is a
        /// fresh request.
        /// </summary>
        public GetVideoEncoderConfigurationResponse GetVideoEncoderConfiguration(GetVideoEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoEncoderConfigurationRequest, GetVideoEncoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single audio source configuration through the same pass-through path as the
        /// other getters.
        /// </summary>
        public GetAudioSourceConfigurationResponse GetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioSourceConfigurationRequest, GetAudioSourceConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioSourceConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single audio encoder configuration and returns the response contract
        /// unchanged.
        /// </summary>
        public GetAudioEncoderConfigurationResponse GetAudioEncoderConfiguration(GetAudioEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioEncoderConfigurationRequest, GetAudioEncoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single video analytics configuration. Its plural counterpart is
        /// GetVideoAnalyticsConfigurations near the end.
        /// </summary>
        public GetVideoAnalyticsConfigurationResponse GetVideoAnalyticsConfiguration(GetVideoAnalyticsConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoAnalyticsConfigurationRequest, GetVideoAnalyticsConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/GetVideoAnalyticsConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single metadata configuration. Its plural counterpart is
        /// GetMetadataConfigurations at the end of the class.
        /// </summary>
        public GetMetadataConfigurationResponse GetMetadataConfiguration(GetMetadataConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMetadataConfigurationRequest, GetMetadataConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/GetMetadataConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single audio output configuration, the singular partner of
        /// GetAudioOutputConfigurations above.
        /// </summary>
        public GetAudioOutputConfigurationResponse GetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioOutputConfigurationRequest, GetAudioOutputConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single audio decoder configuration, the singular partner of
        /// GetAudioDecoderConfigurations above.
        /// </summary>
        public GetAudioDecoderConfigurationResponse GetAudioDecoderConfiguration(GetAudioDecoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioDecoderConfigurationRequest, GetAudioDecoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioDecoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Lists video encoder configurations the device considers compatible with what the request
        /// names. Such a result is a natural input for AddVideoEncoderConfiguration.
        /// </summary>
        public GetCompatibleVideoEncoderConfigurationsResponse GetCompatibleVideoEncoderConfigurations(GetCompatibleVideoEncoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetCompatibleVideoEncoderConfigurationsRequest, GetCompatibleVideoEncoderConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoEncoderConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists compatible video source configurations. These are candidates for
        /// AddVideoSourceConfiguration below.
        /// </summary>
        public GetCompatibleVideoSourceConfigurationsResponse GetCompatibleVideoSourceConfigurations(GetCompatibleVideoSourceConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetCompatibleVideoSourceConfigurationsRequest, GetCompatibleVideoSourceConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoSourceConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists compatible audio encoder configurations. These are candidates for
        /// AddAudioEncoderConfiguration below.
        /// </summary>
        public GetCompatibleAudioEncoderConfigurationsResponse GetCompatibleAudioEncoderConfigurations(GetCompatibleAudioEncoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetCompatibleAudioEncoderConfigurationsRequest, GetCompatibleAudioEncoderConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioEncoderConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists compatible audio source configurations. These are candidates for
        /// AddAudioSourceConfiguration below.
        /// </summary>
        public GetCompatibleAudioSourceConfigurationsResponse GetCompatibleAudioSourceConfigurations(GetCompatibleAudioSourceConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetCompatibleAudioSourceConfigurationsRequest, GetCompatibleAudioSourceConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioSourceConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists compatible video analytics configurations. These are candidates for
        /// AddVideoAnalyticsConfiguration below.
        /// </summary>
        public GetCompatibleVideoAnalyticsConfigurationsResponse GetCompatibleVideoAnalyticsConfigurations(GetCompatibleVideoAnalyticsConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetCompatibleVideoAnalyticsConfigurationsRequest, GetCompatibleVideoAnalyticsConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetCompatibleVideoAnalyticsConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists compatible metadata configurations. These are candidates for
        /// AddMetadataConfiguration below.
        /// </summary>
        public GetCompatibleMetadataConfigurationsResponse GetCompatibleMetadataConfigurations(GetCompatibleMetadataConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetCompatibleMetadataConfigurationsRequest, GetCompatibleMetadataConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetCompatibleMetadataConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists compatible audio output configurations. These are candidates for
        /// AddAudioOutputConfiguration below.
        /// </summary>
        public GetCompatibleAudioOutputConfigurationsResponse GetCompatibleAudioOutputConfigurations(GetCompatibleAudioOutputConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetCompatibleAudioOutputConfigurationsRequest, GetCompatibleAudioOutputConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioOutputConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists compatible audio decoder configurations. These are candidates for
        /// AddAudioDecoderConfiguration below.
        /// </summary>
        public GetCompatibleAudioDecoderConfigurationsResponse GetCompatibleAudioDecoderConfigurations(GetCompatibleAudioDecoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetCompatibleAudioDecoderConfigurationsRequest, GetCompatibleAudioDecoderConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetCompatibleAudioDecoderConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Writes a video source configuration. Nothing here validates the request against
        /// GetVideoSourceConfigurationOptions, so rejection can come only from the device.
        /// </summary>
        public SetVideoSourceConfigurationResponse SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetVideoSourceConfigurationRequest, SetVideoSourceConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/SetVideoSourceConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Writes a video encoder configuration. The options a device accepts can be read first
        /// with GetVideoEncoderConfigurationOptions.
        /// </summary>
        public SetVideoEncoderConfigurationResponse SetVideoEncoderConfiguration(SetVideoEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetVideoEncoderConfigurationRequest, SetVideoEncoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/SetVideoEncoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Writes an audio source configuration. The options a device accepts can be read first
        /// with GetAudioSourceConfigurationOptions.
        /// </summary>
        public SetAudioSourceConfigurationResponse SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetAudioSourceConfigurationRequest, SetAudioSourceConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/SetAudioSourceConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Writes an audio encoder configuration. The options a device accepts can be read first
        /// with GetAudioEncoderConfigurationOptions.
        /// </summary>
        public SetAudioEncoderConfigurationResponse SetAudioEncoderConfiguration(SetAudioEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetAudioEncoderConfigurationRequest, SetAudioEncoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/SetAudioEncoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Writes a video analytics configuration and returns the device's response unmodified.
        /// </summary>
        public SetVideoAnalyticsConfigurationResponse SetVideoAnalyticsConfiguration(SetVideoAnalyticsConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetVideoAnalyticsConfigurationRequest, SetVideoAnalyticsConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/SetVideoAnalyticsConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Writes a metadata configuration. The options a device accepts can be read first with
        /// GetMetadataConfigurationOptions.
        /// </summary>
        public SetMetadataConfigurationResponse SetMetadataConfiguration(SetMetadataConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetMetadataConfigurationRequest, SetMetadataConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/SetMetadataConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Writes an audio output configuration. The options a device accepts can be read first
        /// with GetAudioOutputConfigurationOptions.
        /// </summary>
        public SetAudioOutputConfigurationResponse SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetAudioOutputConfigurationRequest, SetAudioOutputConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/SetAudioOutputConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Writes an audio decoder configuration. The options a device accepts can be read first
        /// with GetAudioDecoderConfigurationOptions near the top of the class.
        /// </summary>
        public SetAudioDecoderConfigurationResponse SetAudioDecoderConfiguration(SetAudioDecoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<SetAudioDecoderConfigurationRequest, SetAudioDecoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/SetAudioDecoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Reads the allowed ranges for video source configurations, which a caller can use to
        /// build a valid SetVideoSourceConfiguration request.
        /// </summary>
        public GetVideoSourceConfigurationOptionsResponse GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoSourceConfigurationOptionsRequest, GetVideoSourceConfigurationOptionsResponse>("http://www.onvif.org/ver10/media/wsdlGetVideoSourceConfigurationOptions/", request, cancellationToken);
        }

        /// <summary>
        /// Reads the allowed settings for video encoder configurations, such as those a
        /// SetVideoEncoderConfiguration request may carry.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoEncoderConfigurationOptionsRequest, GetVideoEncoderConfigurationOptionsResponse>("http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfigurationOptions", request, cancellationToken);
        }

        /// <summary>
        /// Reads the allowed settings for audio source configurations through the same single
        /// Execute call.
        /// </summary>
        public GetAudioSourceConfigurationOptionsResponse GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioSourceConfigurationOptionsRequest, GetAudioSourceConfigurationOptionsResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioSourceConfigurationOptions", request, cancellationToken);
        }

        /// <summary>
        /// Reads the allowed settings for audio encoder configurations and returns them as the
        /// response contract.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioEncoderConfigurationOptionsRequest, GetAudioEncoderConfigurationOptionsResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfigurationOptions", request, cancellationToken);
        }

        /// <summary>
        /// Reads the allowed settings for metadata configurations, forwarding request and token as
        /// given.
        /// </summary>
        public GetMetadataConfigurationOptionsResponse GetMetadataConfigurationOptions(GetMetadataConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMetadataConfigurationOptionsRequest, GetMetadataConfigurationOptionsResponse>("http://www.onvif.org/ver10/media/wsdl/GetMetadataConfigurationOptions", request, cancellationToken);
        }

        /// <summary>
        /// Reads the allowed settings for audio output configurations, forwarding request and token
        /// as given.
        /// </summary>
        public GetAudioOutputConfigurationOptionsResponse GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioOutputConfigurationOptionsRequest, GetAudioOutputConfigurationOptionsResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioOutputConfigurationOptions", request, cancellationToken);
        }

        /// <summary>
        /// Asks the media service which capabilities it supports. A caller can use the answer to
        /// decide which of the other operations to attempt.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>("http://www.onvif.org/ver10/media/wsdl/GetServiceCapabilities", request, cancellationToken);
        }

        /// <summary>
        /// Lists the video sources the device exposes. Their tokens are the kind of input many
        /// configuration calls refer to.
        /// </summary>
        public GetVideoSourcesResponse GetVideoSources(GetVideoSourcesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoSourcesRequest, GetVideoSourcesResponse>("http://www.onvif.org/ver10/media/wsdlGetVideoSources/", request, cancellationToken);
        }

        /// <summary>
        /// Lists the audio sources the device exposes.
        /// </summary>
        public GetAudioSourcesResponse GetAudioSources(GetAudioSourcesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioSourcesRequest, GetAudioSourcesResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioSources", request, cancellationToken);
        }

        /// <summary>
        /// Lists the audio outputs the device exposes.
        /// </summary>
        public GetAudioOutputsResponse GetAudioOutputs(GetAudioOutputsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioOutputsRequest, GetAudioOutputsResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioOutputs", request, cancellationToken);
        }

        /// <summary>
        /// Creates a media profile. Add-configuration calls below attach configurations to a
        /// profile, and DeleteProfile removes it.
        /// </summary>
        public CreateProfileResponse CreateProfile(CreateProfileRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateProfileRequest, CreateProfileResponse>("http://www.onvif.org/ver10/media/wsdl/CreateProfile", request, cancellationToken);
        }

        /// <summary>
        /// Fetches one media profile as described by the request.
        /// </summary>
        public GetProfileResponse GetProfile(GetProfileRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetProfileRequest, GetProfileResponse>("http://www.onvif.org/ver10/media/wsdlGetProfile/", request, cancellationToken);
        }

        /// <summary>
        /// Lists all media profiles. With GetProfile above, this is the read side of CreateProfile
        /// and DeleteProfile.
        /// </summary>
        public GetProfilesResponse GetProfiles(GetProfilesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetProfilesRequest, GetProfilesResponse>("http://www.onvif.org/ver10/media/wsdl/GetProfiles", request, cancellationToken);
        }

        /// <summary>
        /// Attaches a video encoder configuration to a profile. RemoveVideoEncoderConfiguration
        /// detaches it again.
        /// </summary>
        public AddVideoEncoderConfigurationResponse AddVideoEncoderConfiguration(AddVideoEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddVideoEncoderConfigurationRequest, AddVideoEncoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddVideoEncoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the video encoder configuration from a profile. This is the inverse of the call
        /// above.
        /// </summary>
        public RemoveVideoEncoderConfigurationResponse RemoveVideoEncoderConfiguration(RemoveVideoEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveVideoEncoderConfigurationRequest, RemoveVideoEncoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemoveVideoEncoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Attaches a video source configuration to a profile.
        /// </summary>
        public AddVideoSourceConfigurationResponse AddVideoSourceConfiguration(AddVideoSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddVideoSourceConfigurationRequest, AddVideoSourceConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddVideoSourceConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the video source configuration from a profile. This is the inverse of
        /// AddVideoSourceConfiguration.
        /// </summary>
        public RemoveVideoSourceConfigurationResponse RemoveVideoSourceConfiguration(RemoveVideoSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveVideoSourceConfigurationRequest, RemoveVideoSourceConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemoveVideoSourceConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Attaches an audio encoder configuration to a profile.
        /// </summary>
        public AddAudioEncoderConfigurationResponse AddAudioEncoderConfiguration(AddAudioEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddAudioEncoderConfigurationRequest, AddAudioEncoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddAudioEncoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the audio encoder configuration from a profile. This is the inverse of
        /// AddAudioEncoderConfiguration.
        /// </summary>
        public RemoveAudioEncoderConfigurationResponse RemoveAudioEncoderConfiguration(RemoveAudioEncoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveAudioEncoderConfigurationRequest, RemoveAudioEncoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemoveAudioEncoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Attaches an audio source configuration to a profile.
        /// </summary>
        public AddAudioSourceConfigurationResponse AddAudioSourceConfiguration(AddAudioSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddAudioSourceConfigurationRequest, AddAudioSourceConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddAudioSourceConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the audio source configuration from a profile. This is the inverse of
        /// AddAudioSourceConfiguration.
        /// </summary>
        public RemoveAudioSourceConfigurationResponse RemoveAudioSourceConfiguration(RemoveAudioSourceConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveAudioSourceConfigurationRequest, RemoveAudioSourceConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemoveAudioSourceConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Attaches a PTZ configuration to a profile through the media service; the PTZ operations
        /// themselves are not part of this class.
        /// </summary>
        public AddPTZConfigurationResponse AddPTZConfiguration(AddPTZConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddPTZConfigurationRequest, AddPTZConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddPTZConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the PTZ configuration from a profile. This is the inverse of
        /// AddPTZConfiguration.
        /// </summary>
        public RemovePTZConfigurationResponse RemovePTZConfiguration(RemovePTZConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemovePTZConfigurationRequest, RemovePTZConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemovePTZConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Attaches a video analytics configuration to a profile.
        /// </summary>
        public AddVideoAnalyticsConfigurationResponse AddVideoAnalyticsConfiguration(AddVideoAnalyticsConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddVideoAnalyticsConfigurationRequest, AddVideoAnalyticsConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddVideoAnalyticsConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the video analytics configuration from a profile. This is the inverse of
        /// AddVideoAnalyticsConfiguration.
        /// </summary>
        public RemoveVideoAnalyticsConfigurationResponse RemoveVideoAnalyticsConfiguration(RemoveVideoAnalyticsConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveVideoAnalyticsConfigurationRequest, RemoveVideoAnalyticsConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemoveVideoAnalyticsConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Attaches a metadata configuration to a profile.
        /// </summary>
        public AddMetadataConfigurationResponse AddMetadataConfiguration(AddMetadataConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddMetadataConfigurationRequest, AddMetadataConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddMetadataConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the metadata configuration from a profile. This is the inverse of
        /// AddMetadataConfiguration.
        /// </summary>
        public RemoveMetadataConfigurationResponse RemoveMetadataConfiguration(RemoveMetadataConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveMetadataConfigurationRequest, RemoveMetadataConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemoveMetadataConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Attaches an audio output configuration to a profile.
        /// </summary>
        public AddAudioOutputConfigurationResponse AddAudioOutputConfiguration(AddAudioOutputConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddAudioOutputConfigurationRequest, AddAudioOutputConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddAudioOutputConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the audio output configuration from a profile. This is the inverse of
        /// AddAudioOutputConfiguration.
        /// </summary>
        public RemoveAudioOutputConfigurationResponse RemoveAudioOutputConfiguration(RemoveAudioOutputConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveAudioOutputConfigurationRequest, RemoveAudioOutputConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemoveAudioOutputConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Attaches an audio decoder configuration to a profile.
        /// </summary>
        public AddAudioDecoderConfigurationResponse AddAudioDecoderConfiguration(AddAudioDecoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<AddAudioDecoderConfigurationRequest, AddAudioDecoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/AddAudioDecoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Detaches the audio decoder configuration from a profile. This is the inverse of
        /// AddAudioDecoderConfiguration.
        /// </summary>
        public RemoveAudioDecoderConfigurationResponse RemoveAudioDecoderConfiguration(RemoveAudioDecoderConfigurationRequest request, CancellationToken cancellationToken)
        {
            return Execute<RemoveAudioDecoderConfigurationRequest, RemoveAudioDecoderConfigurationResponse>("http://www.onvif.org/ver10/media/wsdl/RemoveAudioDecoderConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Deletes a media profile. No state is cleared here afterwards because this class holds
        /// none.
        /// </summary>
        public DeleteProfileResponse DeleteProfile(DeleteProfileRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteProfileRequest, DeleteProfileResponse>("http://www.onvif.org/ver10/media/wsdl/DeleteProfile", request, cancellationToken);
        }

        /// <summary>
        /// Lists all video source configurations, the plural form of GetVideoSourceConfiguration.
        /// </summary>
        public GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoSourceConfigurationsRequest, GetVideoSourceConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetVideoSourceConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists all video encoder configurations, the plural form of GetVideoEncoderConfiguration.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoEncoderConfigurationsRequest, GetVideoEncoderConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetVideoEncoderConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists all audio source configurations, the plural form of GetAudioSourceConfiguration.
        /// </summary>
        public GetAudioSourceConfigurationsResponse GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioSourceConfigurationsRequest, GetAudioSourceConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdlGetAudioSourceConfigurations/", request, cancellationToken);
        }

        /// <summary>
        /// Lists all audio encoder configurations, the plural form of GetAudioEncoderConfiguration.
        /// </summary>
        public GetAudioEncoderConfigurationsResponse GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAudioEncoderConfigurationsRequest, GetAudioEncoderConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetAudioEncoderConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists all video analytics configurations, the plural form of
        /// GetVideoAnalyticsConfiguration.
        /// </summary>
        public GetVideoAnalyticsConfigurationsResponse GetVideoAnalyticsConfigurations(GetVideoAnalyticsConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetVideoAnalyticsConfigurationsRequest, GetVideoAnalyticsConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetVideoAnalyticsConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Lists all metadata configurations, the plural form of GetMetadataConfiguration, and
        /// returns Execute's result unchanged like the rest of the class.
        /// </summary>
        public GetMetadataConfigurationsResponse GetMetadataConfigurations(GetMetadataConfigurationsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetMetadataConfigurationsRequest, GetMetadataConfigurationsResponse>("http://www.onvif.org/ver10/media/wsdl/GetMetadataConfigurations", request, cancellationToken);
        }
    }
}
