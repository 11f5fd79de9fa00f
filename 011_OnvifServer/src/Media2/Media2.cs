namespace OnvifServer.Media2
{
	using System.CodeDom.Compiler;
	using System.ServiceModel;


	/// <remarks/>
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(Namespace = "http://www.onvif.org/ver20/media/wsdl", ConfigurationName = "Media2.Media2")]
	public interface Media2
	{
		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetServiceCapabilities", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Capabilities" )]
		OnvifServer.Media2.Capabilities2 GetServiceCapabilities();

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetServiceCapabilities", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Capabilities" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.Capabilities2> GetServiceCapabilitiesAsync();

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/CreateProfile", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Token" )]
		OnvifServer.Media2.CreateProfileResponse CreateProfile(OnvifServer.Media2.CreateProfileRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/CreateProfile", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.CreateProfileResponse> CreateProfileAsync(OnvifServer.Media2.CreateProfileRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetProfiles", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Profiles" )]
		OnvifServer.Media2.GetProfilesResponse GetProfiles(OnvifServer.Media2.GetProfilesRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetProfiles", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetProfilesResponse> GetProfilesAsync(OnvifServer.Media2.GetProfilesRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/AddConfiguration", ReplyAction = "*" )]
		OnvifServer.Media2.AddConfigurationResponse AddConfiguration(OnvifServer.Media2.AddConfigurationRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/AddConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.AddConfigurationResponse> AddConfigurationAsync(OnvifServer.Media2.AddConfigurationRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/RemoveConfiguration", ReplyAction = "*" )]
		OnvifServer.Media2.RemoveConfigurationResponse RemoveConfiguration(OnvifServer.Media2.RemoveConfigurationRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/RemoveConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.RemoveConfigurationResponse> RemoveConfigurationAsync(OnvifServer.Media2.RemoveConfigurationRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/DeleteProfile", ReplyAction = "*" )]
		void DeleteProfile(
				string Token);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/DeleteProfile", ReplyAction = "*" )]
		System.Threading.Tasks.Task DeleteProfileAsync(
				string Token);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurations", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Configurations" )]
		OnvifServer.Media2.GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(OnvifServer.Media2.GetVideoSourceConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetVideoSourceConfigurationsResponse> GetVideoSourceConfigurationsAsync(OnvifServer.Media2.GetVideoSourceConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurations", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Configurations" )]
		OnvifServer.Media2.GetVideoEncoderConfigurationsResponse GetVideoEncoderConfigurations(OnvifServer.Media2.GetVideoEncoderConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetVideoEncoderConfigurationsResponse> GetVideoEncoderConfigurationsAsync(OnvifServer.Media2.GetVideoEncoderConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurations/", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Configurations" )]
		OnvifServer.Media2.GetAudioSourceConfigurationsResponse GetAudioSourceConfigurations(OnvifServer.Media2.GetAudioSourceConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurations/", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetAudioSourceConfigurationsResponse> GetAudioSourceConfigurationsAsync(OnvifServer.Media2.GetAudioSourceConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurations", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Configurations" )]
		OnvifServer.Media2.GetAudioEncoderConfigurationsResponse GetAudioEncoderConfigurations(OnvifServer.Media2.GetAudioEncoderConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetAudioEncoderConfigurationsResponse> GetAudioEncoderConfigurationsAsync(OnvifServer.Media2.GetAudioEncoderConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAnalyticsConfigurations", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Configurations" )]
		OnvifServer.Media2.GetAnalyticsConfigurationsResponse GetAnalyticsConfigurations(OnvifServer.Media2.GetAnalyticsConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAnalyticsConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetAnalyticsConfigurationsResponse> GetAnalyticsConfigurationsAsync(OnvifServer.Media2.GetAnalyticsConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurations", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Configurations" )]
		OnvifServer.Media2.GetMetadataConfigurationsResponse GetMetadataConfigurations(OnvifServer.Media2.GetMetadataConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetMetadataConfigurationsResponse> GetMetadataConfigurationsAsync(OnvifServer.Media2.GetMetadataConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurations", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Configurations" )]
		OnvifServer.Media2.GetAudioOutputConfigurationsResponse GetAudioOutputConfigurations(OnvifServer.Media2.GetAudioOutputConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetAudioOutputConfigurationsResponse> GetAudioOutputConfigurationsAsync(OnvifServer.Media2.GetAudioOutputConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurations", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Configurations" )]
		OnvifServer.Media2.GetAudioDecoderConfigurationsResponse GetAudioDecoderConfigurations(OnvifServer.Media2.GetAudioDecoderConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetAudioDecoderConfigurationsResponse> GetAudioDecoderConfigurationsAsync(OnvifServer.Media2.GetAudioDecoderConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoSourceConfiguration", ReplyAction = "*" )]
		void SetVideoSourceConfiguration(
				OnvifServer.Media2.VideoSourceConfiguration Configuration);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoSourceConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetVideoSourceConfigurationAsync(
				OnvifServer.Media2.VideoSourceConfiguration Configuration);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoEncoderConfiguration", ReplyAction = "*" )]
		void SetVideoEncoderConfiguration(
				OnvifServer.Media2.VideoEncoder2Configuration Configuration);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoEncoderConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetVideoEncoderConfigurationAsync(
				OnvifServer.Media2.VideoEncoder2Configuration Configuration);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioSourceConfiguration", ReplyAction = "*" )]
		void SetAudioSourceConfiguration(
				OnvifServer.Media2.AudioSourceConfiguration Configuration);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioSourceConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetAudioSourceConfigurationAsync(
				OnvifServer.Media2.AudioSourceConfiguration Configuration);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioEncoderConfiguration", ReplyAction = "*" )]
		void SetAudioEncoderConfiguration(
				OnvifServer.Media2.AudioEncoder2Configuration Configuration);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioEncoderConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetAudioEncoderConfigurationAsync(
				OnvifServer.Media2.AudioEncoder2Configuration Configuration);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetMetadataConfiguration", ReplyAction = "*" )]
		void SetMetadataConfiguration(
				OnvifServer.Media2.MetadataConfiguration Configuration);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetMetadataConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetMetadataConfigurationAsync(
				OnvifServer.Media2.MetadataConfiguration Configuration);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioOutputConfiguration", ReplyAction = "*" )]
		void SetAudioOutputConfiguration(
				OnvifServer.Media2.AudioOutputConfiguration Configuration);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioOutputConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetAudioOutputConfigurationAsync(
				OnvifServer.Media2.AudioOutputConfiguration Configuration);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioDecoderConfiguration", ReplyAction = "*" )]
		void SetAudioDecoderConfiguration(
				OnvifServer.Media2.AudioDecoderConfiguration Configuration);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioDecoderConfiguration", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetAudioDecoderConfigurationAsync(
				OnvifServer.Media2.AudioDecoderConfiguration Configuration);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurationOptions/", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		OnvifServer.Media2.VideoSourceConfigurationOptions GetVideoSourceConfigurationOptions(
				string ConfigurationToken,
				string ProfileToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurationOptions/", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptionsAsync(
				string ConfigurationToken,
				string ProfileToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		OnvifServer.Media2.GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(OnvifServer.Media2.GetVideoEncoderConfigurationOptionsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurationOptions", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetVideoEncoderConfigurationOptionsResponse> GetVideoEncoderConfigurationOptionsAsync(OnvifServer.Media2.GetVideoEncoderConfigurationOptionsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		OnvifServer.Media2.AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions(
				string ConfigurationToken,
				string ProfileToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioSourceConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptionsAsync(
				string ConfigurationToken,
				string ProfileToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		OnvifServer.Media2.GetAudioEncoderConfigurationOptionsResponse GetAudioEncoderConfigurationOptions(OnvifServer.Media2.GetAudioEncoderConfigurationOptionsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioEncoderConfigurationOptions", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetAudioEncoderConfigurationOptionsResponse> GetAudioEncoderConfigurationOptionsAsync(OnvifServer.Media2.GetAudioEncoderConfigurationOptionsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		OnvifServer.Media2.MetadataConfigurationOptions GetMetadataConfigurationOptions(
				string ConfigurationToken,
				string ProfileToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetMetadataConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.MetadataConfigurationOptions> GetMetadataConfigurationOptionsAsync(
				string ConfigurationToken,
				string ProfileToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		OnvifServer.Media2.AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(
				string ConfigurationToken,
				string ProfileToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioOutputConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptionsAsync(
				string ConfigurationToken,
				string ProfileToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurationOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		OnvifServer.Media2.GetAudioDecoderConfigurationOptionsResponse GetAudioDecoderConfigurationOptions(OnvifServer.Media2.GetAudioDecoderConfigurationOptionsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioDecoderConfigurationOptions", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetAudioDecoderConfigurationOptionsResponse> GetAudioDecoderConfigurationOptionsAsync(OnvifServer.Media2.GetAudioDecoderConfigurationOptionsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetEQPreset", ReplyAction = "*" )]
		OnvifServer.Media2.SetEQPresetResponse SetEQPreset(OnvifServer.Media2.SetEQPresetRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetEQPreset", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.SetEQPresetResponse> SetEQPresetAsync(OnvifServer.Media2.SetEQPresetRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderInstances", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Info" )]
		OnvifServer.Media2.EncoderInstanceInfo GetVideoEncoderInstances(string ConfigurationToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderInstances", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Info" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.EncoderInstanceInfo> GetVideoEncoderInstancesAsync(string ConfigurationToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetStreamUri", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Uri" )]
		OnvifServer.Media2.GetStreamUriResponse GetStreamUri(OnvifServer.Media2.GetStreamUriRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetStreamUri", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetStreamUriResponse> GetStreamUriAsync(OnvifServer.Media2.GetStreamUriRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/StartMulticastStreaming", ReplyAction = "*" )]
		void StartMulticastStreaming(
				string ProfileToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/StartMulticastStreaming", ReplyAction = "*" )]
		System.Threading.Tasks.Task StartMulticastStreamingAsync(
				string ProfileToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/StopMulticastStreaming", ReplyAction = "*" )]
		void StopMulticastStreaming(
				string ProfileToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/StopMulticastStreaming", ReplyAction = "*" )]
		System.Threading.Tasks.Task StopMulticastStreamingAsync(
				string ProfileToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetSynchronizationPoint", ReplyAction = "*" )]
		void SetSynchronizationPoint(
				string ProfileToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetSynchronizationPoint", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetSynchronizationPointAsync(
				string ProfileToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetSnapshotUri", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Uri" )]
		OnvifServer.Media2.GetSnapshotUriResponse GetSnapshotUri(OnvifServer.Media2.GetSnapshotUriRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetSnapshotUri", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetSnapshotUriResponse> GetSnapshotUriAsync(OnvifServer.Media2.GetSnapshotUriRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceModes", ReplyAction = "*" )]
		[return: MessageParameter( Name = "VideoSourceModes" )]
		OnvifServer.Media2.GetVideoSourceModesResponse GetVideoSourceModes(OnvifServer.Media2.GetVideoSourceModesRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetVideoSourceModes", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetVideoSourceModesResponse> GetVideoSourceModesAsync(OnvifServer.Media2.GetVideoSourceModesRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoSourceMode", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Reboot" )]
		bool SetVideoSourceMode(
				string VideoSourceToken,
				string VideoSourceModeToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetVideoSourceMode", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Reboot" )]
		System.Threading.Tasks.Task<bool> SetVideoSourceModeAsync(
				string VideoSourceToken,
				string VideoSourceModeToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetOSDs", ReplyAction = "*" )]
		[return: MessageParameter( Name = "OSDs" )]
		OnvifServer.Media2.GetOSDsResponse GetOSDs(OnvifServer.Media2.GetOSDsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetOSDs", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetOSDsResponse> GetOSDsAsync(OnvifServer.Media2.GetOSDsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetOSDOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "OSDOptions" )]
		OnvifServer.Media2.OSDConfigurationOptions GetOSDOptions(string ConfigurationToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetOSDOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "OSDOptions" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.OSDConfigurationOptions> GetOSDOptionsAsync(string ConfigurationToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetOSD", ReplyAction = "*" )]
		void SetOSD(
				OnvifServer.Media2.OSDConfiguration OSD);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetOSD", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetOSDAsync(
				OnvifServer.Media2.OSDConfiguration OSD);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/CreateOSD", ReplyAction = "*" )]
		[return: MessageParameter( Name = "OSDToken" )]
		string CreateOSD(
				OnvifServer.Media2.OSDConfiguration OSD);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/CreateOSD", ReplyAction = "*" )]
		[return: MessageParameter( Name = "OSDToken" )]
		System.Threading.Tasks.Task<string> CreateOSDAsync(
				OnvifServer.Media2.OSDConfiguration OSD);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/DeleteOSD", ReplyAction = "*" )]
		void DeleteOSD(
				string OSDToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/DeleteOSD", ReplyAction = "*" )]
		System.Threading.Tasks.Task DeleteOSDAsync(
				string OSDToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetMasks", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Masks" )]
		OnvifServer.Media2.GetMasksResponse GetMasks(OnvifServer.Media2.GetMasksRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetMasks", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetMasksResponse> GetMasksAsync(OnvifServer.Media2.GetMasksRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetMaskOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		OnvifServer.Media2.MaskOptions GetMaskOptions(string ConfigurationToken);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetMaskOptions", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Options" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.MaskOptions> GetMaskOptionsAsync(string ConfigurationToken);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetMask", ReplyAction = "*" )]
		void SetMask(
				OnvifServer.Media2.Mask Mask);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetMask", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetMaskAsync(
				OnvifServer.Media2.Mask Mask);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/CreateMask", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Token" )]
		string CreateMask(
				OnvifServer.Media2.Mask Mask);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/CreateMask", ReplyAction = "*" )]
		[return: MessageParameter( Name = "Token" )]
		System.Threading.Tasks.Task<string> CreateMaskAsync(
				OnvifServer.Media2.Mask Mask);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/DeleteMask", ReplyAction = "*" )]
		void DeleteMask(
				string Token);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/DeleteMask", ReplyAction = "*" )]
		System.Threading.Tasks.Task DeleteMaskAsync(
				string Token);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetWebRTCConfigurations", ReplyAction = "*" )]
		[return: MessageParameter( Name = "WebRTCConfiguration" )]
		OnvifServer.Media2.GetWebRTCConfigurationsResponse GetWebRTCConfigurations(OnvifServer.Media2.GetWebRTCConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetWebRTCConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetWebRTCConfigurationsResponse> GetWebRTCConfigurationsAsync(OnvifServer.Media2.GetWebRTCConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetWebRTCConfigurations", ReplyAction = "*" )]
		OnvifServer.Media2.SetWebRTCConfigurationsResponse SetWebRTCConfigurations(OnvifServer.Media2.SetWebRTCConfigurationsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetWebRTCConfigurations", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.SetWebRTCConfigurationsResponse> SetWebRTCConfigurationsAsync(OnvifServer.Media2.SetWebRTCConfigurationsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioClips", ReplyAction = "*" )]
		[return: MessageParameter( Name = "AudioClipItem" )]
		OnvifServer.Media2.GetAudioClipsResponse GetAudioClips(OnvifServer.Media2.GetAudioClipsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetAudioClips", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetAudioClipsResponse> GetAudioClipsAsync(OnvifServer.Media2.GetAudioClipsRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/AddAudioClip", ReplyAction = "*" )]
		OnvifServer.Media2.AddAudioClipResponse AddAudioClip(OnvifServer.Media2.AddAudioClipRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/AddAudioClip", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.AddAudioClipResponse> AddAudioClipAsync(OnvifServer.Media2.AddAudioClipRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioClip", ReplyAction = "*" )]
		void SetAudioClip(
				string Token,
				OnvifServer.Media2.AudioClip Configuration);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/SetAudioClip", ReplyAction = "*" )]
		System.Threading.Tasks.Task SetAudioClipAsync(
				string Token,
				OnvifServer.Media2.AudioClip Configuration);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/DeleteAudioClip", ReplyAction = "*" )]
		void DeleteAudioClip(
				string Token);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/DeleteAudioClip", ReplyAction = "*" )]
		System.Threading.Tasks.Task DeleteAudioClipAsync(
				string Token);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/PlayAudioClip", ReplyAction = "*" )]
		OnvifServer.Media2.PlayAudioClipResponse PlayAudioClip(OnvifServer.Media2.PlayAudioClipRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/PlayAudioClip", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.PlayAudioClipResponse> PlayAudioClipAsync(OnvifServer.Media2.PlayAudioClipRequest request);

		/// <remarks/>
		[XmlSerializerFormat( SupportFaults = true )]
		[ServiceKnownType( typeof( OnvifServer.Media2.DeviceEntity ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ReceiverConfiguration ) )]
		[ServiceKnownType( typeof( OnvifServer.Media2.ConfigurationEntity ) )]
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetPlayingAudioClips", ReplyAction = "*" )]
		[return: MessageParameter( Name = "PlayingAudioClips" )]
		OnvifServer.Media2.GetPlayingAudioClipsResponse GetPlayingAudioClips(OnvifServer.Media2.GetPlayingAudioClipsRequest request);

		/// <remarks/>
		[OperationContract( Action = "http://www.onvif.org/ver20/media/wsdl/GetPlayingAudioClips", ReplyAction = "*" )]
		System.Threading.Tasks.Task<OnvifServer.Media2.GetPlayingAudioClipsResponse> GetPlayingAudioClipsAsync(OnvifServer.Media2.GetPlayingAudioClipsRequest request);
	}
}
