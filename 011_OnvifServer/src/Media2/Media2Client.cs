namespace OnvifServer.Media2 {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Media2Client : System.ServiceModel.ClientBase<Media2>, Media2 {
        
        /// <remarks/>
        public Media2Client() {
        }
        
        /// <remarks/>
        public Media2Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public Media2Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public Media2Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public Media2Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public Capabilities2 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<Capabilities2> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateProfileResponse Media2.CreateProfile(CreateProfileRequest request) {
            return base.Channel.CreateProfile(request);
        }
        
        /// <remarks/>
        public string CreateProfile(string Name, ConfigurationRef[] Configuration) {
            CreateProfileRequest inValue = new CreateProfileRequest();
            inValue.Name = Name;
            inValue.Configuration = Configuration;
            CreateProfileResponse retVal = ((Media2)(this)).CreateProfile(inValue);
            return retVal.Token;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateProfileResponse> Media2.CreateProfileAsync(CreateProfileRequest request) {
            return base.Channel.CreateProfileAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<CreateProfileResponse> CreateProfileAsync(string Name, ConfigurationRef[] Configuration) {
            CreateProfileRequest inValue = new CreateProfileRequest();
            inValue.Name = Name;
            inValue.Configuration = Configuration;
            return ((Media2)(this)).CreateProfileAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetProfilesResponse Media2.GetProfiles(GetProfilesRequest request) {
            return base.Channel.GetProfiles(request);
        }
        
        /// <remarks/>
        public MediaProfile[] GetProfiles(string Token, string[] Type) {
            GetProfilesRequest inValue = new GetProfilesRequest();
            inValue.Token = Token;
            inValue.Type = Type;
            GetProfilesResponse retVal = ((Media2)(this)).GetProfiles(inValue);
            return retVal.Profiles;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetProfilesResponse> Media2.GetProfilesAsync(GetProfilesRequest request) {
            return base.Channel.GetProfilesAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetProfilesResponse> GetProfilesAsync(string Token, string[] Type) {
            GetProfilesRequest inValue = new GetProfilesRequest();
            inValue.Token = Token;
            inValue.Type = Type;
            return ((Media2)(this)).GetProfilesAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddConfigurationResponse Media2.AddConfiguration(AddConfigurationRequest request) {
            return base.Channel.AddConfiguration(request);
        }
        
        /// <remarks/>
        public void AddConfiguration(string ProfileToken, string Name, ConfigurationRef[] Configuration) {
            AddConfigurationRequest inValue = new AddConfigurationRequest();
            inValue.ProfileToken = ProfileToken;
            inValue.Name = Name;
            inValue.Configuration = Configuration;
            AddConfigurationResponse retVal = ((Media2)(this)).AddConfiguration(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddConfigurationResponse> Media2.AddConfigurationAsync(AddConfigurationRequest request) {
            return base.Channel.AddConfigurationAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<AddConfigurationResponse> AddConfigurationAsync(string ProfileToken, string Name, ConfigurationRef[] Configuration) {
            AddConfigurationRequest inValue = new AddConfigurationRequest();
            inValue.ProfileToken = ProfileToken;
            inValue.Name = Name;
            inValue.Configuration = Configuration;
            return ((Media2)(this)).AddConfigurationAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveConfigurationResponse Media2.RemoveConfiguration(RemoveConfigurationRequest request) {
            return base.Channel.RemoveConfiguration(request);
        }
        
        /// <remarks/>
        public void RemoveConfiguration(string ProfileToken, ConfigurationRef[] Configuration) {
            RemoveConfigurationRequest inValue = new RemoveConfigurationRequest();
            inValue.ProfileToken = ProfileToken;
            inValue.Configuration = Configuration;
            RemoveConfigurationResponse retVal = ((Media2)(this)).RemoveConfiguration(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RemoveConfigurationResponse> Media2.RemoveConfigurationAsync(RemoveConfigurationRequest request) {
            return base.Channel.RemoveConfigurationAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<RemoveConfigurationResponse> RemoveConfigurationAsync(string ProfileToken, ConfigurationRef[] Configuration) {
            RemoveConfigurationRequest inValue = new RemoveConfigurationRequest();
            inValue.ProfileToken = ProfileToken;
            inValue.Configuration = Configuration;
            return ((Media2)(this)).RemoveConfigurationAsync(inValue);
        }
        
        /// <remarks/>
        public void DeleteProfile(string Token) {
            base.Channel.DeleteProfile(Token);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task DeleteProfileAsync(string Token) {
            return base.Channel.DeleteProfileAsync(Token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoSourceConfigurationsResponse Media2.GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request) {
            return base.Channel.GetVideoSourceConfigurations(request);
        }
        
        /// <remarks/>
        public VideoSourceConfiguration[] GetVideoSourceConfigurations(string ConfigurationToken, string ProfileToken) {
            GetVideoSourceConfigurationsRequest inValue = new GetVideoSourceConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetVideoSourceConfigurationsResponse retVal = ((Media2)(this)).GetVideoSourceConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVideoSourceConfigurationsResponse> Media2.GetVideoSourceConfigurationsAsync(GetVideoSourceConfigurationsRequest request) {
            return base.Channel.GetVideoSourceConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetVideoSourceConfigurationsResponse> GetVideoSourceConfigurationsAsync(string ConfigurationToken, string ProfileToken) {
            GetVideoSourceConfigurationsRequest inValue = new GetVideoSourceConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetVideoSourceConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoEncoderConfigurationsResponse Media2.GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetVideoEncoderConfigurations(request);
        }
        
        /// <remarks/>
        public VideoEncoder2Configuration[] GetVideoEncoderConfigurations(string ConfigurationToken, string ProfileToken) {
            GetVideoEncoderConfigurationsRequest inValue = new GetVideoEncoderConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetVideoEncoderConfigurationsResponse retVal = ((Media2)(this)).GetVideoEncoderConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVideoEncoderConfigurationsResponse> Media2.GetVideoEncoderConfigurationsAsync(GetVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetVideoEncoderConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetVideoEncoderConfigurationsResponse> GetVideoEncoderConfigurationsAsync(string ConfigurationToken, string ProfileToken) {
            GetVideoEncoderConfigurationsRequest inValue = new GetVideoEncoderConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetVideoEncoderConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioSourceConfigurationsResponse Media2.GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request) {
            return base.Channel.GetAudioSourceConfigurations(request);
        }
        
        /// <remarks/>
        public AudioSourceConfiguration[] GetAudioSourceConfigurations(string ConfigurationToken, string ProfileToken) {
            GetAudioSourceConfigurationsRequest inValue = new GetAudioSourceConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetAudioSourceConfigurationsResponse retVal = ((Media2)(this)).GetAudioSourceConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAudioSourceConfigurationsResponse> Media2.GetAudioSourceConfigurationsAsync(GetAudioSourceConfigurationsRequest request) {
            return base.Channel.GetAudioSourceConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAudioSourceConfigurationsResponse> GetAudioSourceConfigurationsAsync(string ConfigurationToken, string ProfileToken) {
            GetAudioSourceConfigurationsRequest inValue = new GetAudioSourceConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetAudioSourceConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioEncoderConfigurationsResponse Media2.GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetAudioEncoderConfigurations(request);
        }
        
        /// <remarks/>
        public AudioEncoder2Configuration[] GetAudioEncoderConfigurations(string ConfigurationToken, string ProfileToken) {
            GetAudioEncoderConfigurationsRequest inValue = new GetAudioEncoderConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetAudioEncoderConfigurationsResponse retVal = ((Media2)(this)).GetAudioEncoderConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAudioEncoderConfigurationsResponse> Media2.GetAudioEncoderConfigurationsAsync(GetAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetAudioEncoderConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAudioEncoderConfigurationsResponse> GetAudioEncoderConfigurationsAsync(string ConfigurationToken, string ProfileToken) {
            GetAudioEncoderConfigurationsRequest inValue = new GetAudioEncoderConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetAudioEncoderConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAnalyticsConfigurationsResponse Media2.GetAnalyticsConfigurations(GetAnalyticsConfigurationsRequest request) {
            return base.Channel.GetAnalyticsConfigurations(request);
        }
        
        /// <remarks/>
        public VideoAnalyticsConfiguration[] GetAnalyticsConfigurations(string ConfigurationToken, string ProfileToken) {
            GetAnalyticsConfigurationsRequest inValue = new GetAnalyticsConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetAnalyticsConfigurationsResponse retVal = ((Media2)(this)).GetAnalyticsConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAnalyticsConfigurationsResponse> Media2.GetAnalyticsConfigurationsAsync(GetAnalyticsConfigurationsRequest request) {
            return base.Channel.GetAnalyticsConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAnalyticsConfigurationsResponse> GetAnalyticsConfigurationsAsync(string ConfigurationToken, string ProfileToken) {
            GetAnalyticsConfigurationsRequest inValue = new GetAnalyticsConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetAnalyticsConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMetadataConfigurationsResponse Media2.GetMetadataConfigurations(GetMetadataConfigurationsRequest request) {
            return base.Channel.GetMetadataConfigurations(request);
        }
        
        /// <remarks/>
        public MetadataConfiguration[] GetMetadataConfigurations(string ConfigurationToken, string ProfileToken) {
            GetMetadataConfigurationsRequest inValue = new GetMetadataConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetMetadataConfigurationsResponse retVal = ((Media2)(this)).GetMetadataConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetMetadataConfigurationsResponse> Media2.GetMetadataConfigurationsAsync(GetMetadataConfigurationsRequest request) {
            return base.Channel.GetMetadataConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetMetadataConfigurationsResponse> GetMetadataConfigurationsAsync(string ConfigurationToken, string ProfileToken) {
            GetMetadataConfigurationsRequest inValue = new GetMetadataConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetMetadataConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputConfigurationsResponse Media2.GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request) {
            return base.Channel.GetAudioOutputConfigurations(request);
        }
        
        /// <remarks/>
        public AudioOutputConfiguration[] GetAudioOutputConfigurations(string ConfigurationToken, string ProfileToken) {
            GetAudioOutputConfigurationsRequest inValue = new GetAudioOutputConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetAudioOutputConfigurationsResponse retVal = ((Media2)(this)).GetAudioOutputConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAudioOutputConfigurationsResponse> Media2.GetAudioOutputConfigurationsAsync(GetAudioOutputConfigurationsRequest request) {
            return base.Channel.GetAudioOutputConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAudioOutputConfigurationsResponse> GetAudioOutputConfigurationsAsync(string ConfigurationToken, string ProfileToken) {
            GetAudioOutputConfigurationsRequest inValue = new GetAudioOutputConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetAudioOutputConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioDecoderConfigurationsResponse Media2.GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetAudioDecoderConfigurations(request);
        }
        
        /// <remarks/>
        public AudioDecoderConfiguration[] GetAudioDecoderConfigurations(string ConfigurationToken, string ProfileToken) {
            GetAudioDecoderConfigurationsRequest inValue = new GetAudioDecoderConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetAudioDecoderConfigurationsResponse retVal = ((Media2)(this)).GetAudioDecoderConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAudioDecoderConfigurationsResponse> Media2.GetAudioDecoderConfigurationsAsync(GetAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetAudioDecoderConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAudioDecoderConfigurationsResponse> GetAudioDecoderConfigurationsAsync(string ConfigurationToken, string ProfileToken) {
            GetAudioDecoderConfigurationsRequest inValue = new GetAudioDecoderConfigurationsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetAudioDecoderConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        public void SetVideoSourceConfiguration(VideoSourceConfiguration Configuration) {
            base.Channel.SetVideoSourceConfiguration(Configuration);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetVideoSourceConfigurationAsync(VideoSourceConfiguration Configuration) {
            return base.Channel.SetVideoSourceConfigurationAsync(Configuration);
        }
        
        /// <remarks/>
        public void SetVideoEncoderConfiguration(VideoEncoder2Configuration Configuration) {
            base.Channel.SetVideoEncoderConfiguration(Configuration);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetVideoEncoderConfigurationAsync(VideoEncoder2Configuration Configuration) {
            return base.Channel.SetVideoEncoderConfigurationAsync(Configuration);
        }
        
        /// <remarks/>
        public void SetAudioSourceConfiguration(AudioSourceConfiguration Configuration) {
            base.Channel.SetAudioSourceConfiguration(Configuration);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetAudioSourceConfigurationAsync(AudioSourceConfiguration Configuration) {
            return base.Channel.SetAudioSourceConfigurationAsync(Configuration);
        }
        
        /// <remarks/>
        public void SetAudioEncoderConfiguration(AudioEncoder2Configuration Configuration) {
            base.Channel.SetAudioEncoderConfiguration(Configuration);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetAudioEncoderConfigurationAsync(AudioEncoder2Configuration Configuration) {
            return base.Channel.SetAudioEncoderConfigurationAsync(Configuration);
        }
        
        /// <remarks/>
        public void SetMetadataConfiguration(MetadataConfiguration Configuration) {
            base.Channel.SetMetadataConfiguration(Configuration);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetMetadataConfigurationAsync(MetadataConfiguration Configuration) {
            return base.Channel.SetMetadataConfigurationAsync(Configuration);
        }
        
        /// <remarks/>
        public void SetAudioOutputConfiguration(AudioOutputConfiguration Configuration) {
            base.Channel.SetAudioOutputConfiguration(Configuration);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetAudioOutputConfigurationAsync(AudioOutputConfiguration Configuration) {
            return base.Channel.SetAudioOutputConfigurationAsync(Configuration);
        }
        
        /// <remarks/>
        public void SetAudioDecoderConfiguration(AudioDecoderConfiguration Configuration) {
            base.Channel.SetAudioDecoderConfiguration(Configuration);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetAudioDecoderConfigurationAsync(AudioDecoderConfiguration Configuration) {
            return base.Channel.SetAudioDecoderConfigurationAsync(Configuration);
        }
        
        /// <remarks/>
        public VideoSourceConfigurationOptions GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetVideoSourceConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetVideoSourceConfigurationOptionsAsync(ConfigurationToken, ProfileToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoEncoderConfigurationOptionsResponse Media2.GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetVideoEncoderConfigurationOptions(request);
        }
        
        /// <remarks/>
        public VideoEncoder2ConfigurationOptions[] GetVideoEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            GetVideoEncoderConfigurationOptionsRequest inValue = new GetVideoEncoderConfigurationOptionsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetVideoEncoderConfigurationOptionsResponse retVal = ((Media2)(this)).GetVideoEncoderConfigurationOptions(inValue);
            return retVal.Options;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVideoEncoderConfigurationOptionsResponse> Media2.GetVideoEncoderConfigurationOptionsAsync(GetVideoEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetVideoEncoderConfigurationOptionsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetVideoEncoderConfigurationOptionsResponse> GetVideoEncoderConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            GetVideoEncoderConfigurationOptionsRequest inValue = new GetVideoEncoderConfigurationOptionsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetVideoEncoderConfigurationOptionsAsync(inValue);
        }
        
        /// <remarks/>
        public AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioSourceConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioSourceConfigurationOptionsAsync(ConfigurationToken, ProfileToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioEncoderConfigurationOptionsResponse Media2.GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioEncoderConfigurationOptions(request);
        }
        
        /// <remarks/>
        public AudioEncoder2ConfigurationOptions[] GetAudioEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            GetAudioEncoderConfigurationOptionsRequest inValue = new GetAudioEncoderConfigurationOptionsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetAudioEncoderConfigurationOptionsResponse retVal = ((Media2)(this)).GetAudioEncoderConfigurationOptions(inValue);
            return retVal.Options;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAudioEncoderConfigurationOptionsResponse> Media2.GetAudioEncoderConfigurationOptionsAsync(GetAudioEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioEncoderConfigurationOptionsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAudioEncoderConfigurationOptionsResponse> GetAudioEncoderConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            GetAudioEncoderConfigurationOptionsRequest inValue = new GetAudioEncoderConfigurationOptionsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetAudioEncoderConfigurationOptionsAsync(inValue);
        }
        
        /// <remarks/>
        public MetadataConfigurationOptions GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetMetadataConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<MetadataConfigurationOptions> GetMetadataConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetMetadataConfigurationOptionsAsync(ConfigurationToken, ProfileToken);
        }
        
        /// <remarks/>
        public AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioOutputConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioOutputConfigurationOptionsAsync(ConfigurationToken, ProfileToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioDecoderConfigurationOptionsResponse Media2.GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioDecoderConfigurationOptions(request);
        }
        
        /// <remarks/>
        public AudioEncoder2ConfigurationOptions[] GetAudioDecoderConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            GetAudioDecoderConfigurationOptionsRequest inValue = new GetAudioDecoderConfigurationOptionsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            GetAudioDecoderConfigurationOptionsResponse retVal = ((Media2)(this)).GetAudioDecoderConfigurationOptions(inValue);
            return retVal.Options;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAudioDecoderConfigurationOptionsResponse> Media2.GetAudioDecoderConfigurationOptionsAsync(GetAudioDecoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioDecoderConfigurationOptionsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAudioDecoderConfigurationOptionsResponse> GetAudioDecoderConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            GetAudioDecoderConfigurationOptionsRequest inValue = new GetAudioDecoderConfigurationOptionsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetAudioDecoderConfigurationOptionsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetEQPresetResponse Media2.SetEQPreset(SetEQPresetRequest request) {
            return base.Channel.SetEQPreset(request);
        }
        
        /// <remarks/>
        public void SetEQPreset(EQPreset Configuration) {
            SetEQPresetRequest inValue = new SetEQPresetRequest();
            inValue.Configuration = Configuration;
            SetEQPresetResponse retVal = ((Media2)(this)).SetEQPreset(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetEQPresetResponse> Media2.SetEQPresetAsync(SetEQPresetRequest request) {
            return base.Channel.SetEQPresetAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SetEQPresetResponse> SetEQPresetAsync(EQPreset Configuration) {
            SetEQPresetRequest inValue = new SetEQPresetRequest();
            inValue.Configuration = Configuration;
            return ((Media2)(this)).SetEQPresetAsync(inValue);
        }
        
        /// <remarks/>
        public EncoderInstanceInfo GetVideoEncoderInstances(string ConfigurationToken) {
            return base.Channel.GetVideoEncoderInstances(ConfigurationToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<EncoderInstanceInfo> GetVideoEncoderInstancesAsync(string ConfigurationToken) {
            return base.Channel.GetVideoEncoderInstancesAsync(ConfigurationToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStreamUriResponse Media2.GetStreamUri(GetStreamUriRequest request) {
            return base.Channel.GetStreamUri(request);
        }
        
        /// <remarks/>
        public string GetStreamUri(string Protocol, string ProfileToken) {
            GetStreamUriRequest inValue = new GetStreamUriRequest();
            inValue.Protocol = Protocol;
            inValue.ProfileToken = ProfileToken;
            GetStreamUriResponse retVal = ((Media2)(this)).GetStreamUri(inValue);
            return retVal.Uri;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetStreamUriResponse> Media2.GetStreamUriAsync(GetStreamUriRequest request) {
            return base.Channel.GetStreamUriAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetStreamUriResponse> GetStreamUriAsync(string Protocol, string ProfileToken) {
            GetStreamUriRequest inValue = new GetStreamUriRequest();
            inValue.Protocol = Protocol;
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetStreamUriAsync(inValue);
        }
        
        /// <remarks/>
        public void StartMulticastStreaming(string ProfileToken) {
            base.Channel.StartMulticastStreaming(ProfileToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task StartMulticastStreamingAsync(string ProfileToken) {
            return base.Channel.StartMulticastStreamingAsync(ProfileToken);
        }
        
        /// <remarks/>
        public void StopMulticastStreaming(string ProfileToken) {
            base.Channel.StopMulticastStreaming(ProfileToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task StopMulticastStreamingAsync(string ProfileToken) {
            return base.Channel.StopMulticastStreamingAsync(ProfileToken);
        }
        
        /// <remarks/>
        public void SetSynchronizationPoint(string ProfileToken) {
            base.Channel.SetSynchronizationPoint(ProfileToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetSynchronizationPointAsync(string ProfileToken) {
            return base.Channel.SetSynchronizationPointAsync(ProfileToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSnapshotUriResponse Media2.GetSnapshotUri(GetSnapshotUriRequest request) {
            return base.Channel.GetSnapshotUri(request);
        }
        
        /// <remarks/>
        public string GetSnapshotUri(string ProfileToken) {
            GetSnapshotUriRequest inValue = new GetSnapshotUriRequest();
            inValue.ProfileToken = ProfileToken;
            GetSnapshotUriResponse retVal = ((Media2)(this)).GetSnapshotUri(inValue);
            return retVal.Uri;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSnapshotUriResponse> Media2.GetSnapshotUriAsync(GetSnapshotUriRequest request) {
            return base.Channel.GetSnapshotUriAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetSnapshotUriResponse> GetSnapshotUriAsync(string ProfileToken) {
            GetSnapshotUriRequest inValue = new GetSnapshotUriRequest();
            inValue.ProfileToken = ProfileToken;
            return ((Media2)(this)).GetSnapshotUriAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoSourceModesResponse Media2.GetVideoSourceModes(GetVideoSourceModesRequest request) {
            return base.Channel.GetVideoSourceModes(request);
        }
        
        /// <remarks/>
        public VideoSourceMode[] GetVideoSourceModes(string VideoSourceToken) {
            GetVideoSourceModesRequest inValue = new GetVideoSourceModesRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            GetVideoSourceModesResponse retVal = ((Media2)(this)).GetVideoSourceModes(inValue);
            return retVal.VideoSourceModes;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVideoSourceModesResponse> Media2.GetVideoSourceModesAsync(GetVideoSourceModesRequest request) {
            return base.Channel.GetVideoSourceModesAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetVideoSourceModesResponse> GetVideoSourceModesAsync(string VideoSourceToken) {
            GetVideoSourceModesRequest inValue = new GetVideoSourceModesRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            return ((Media2)(this)).GetVideoSourceModesAsync(inValue);
        }
        
        /// <remarks/>
        public bool SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken) {
            return base.Channel.SetVideoSourceMode(VideoSourceToken, VideoSourceModeToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<bool> SetVideoSourceModeAsync(string VideoSourceToken, string VideoSourceModeToken) {
            return base.Channel.SetVideoSourceModeAsync(VideoSourceToken, VideoSourceModeToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOSDsResponse Media2.GetOSDs(GetOSDsRequest request) {
            return base.Channel.GetOSDs(request);
        }
        
        /// <remarks/>
        public OSDConfiguration[] GetOSDs(string OSDToken, string ConfigurationToken) {
            GetOSDsRequest inValue = new GetOSDsRequest();
            inValue.OSDToken = OSDToken;
            inValue.ConfigurationToken = ConfigurationToken;
            GetOSDsResponse retVal = ((Media2)(this)).GetOSDs(inValue);
            return retVal.OSDs;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOSDsResponse> Media2.GetOSDsAsync(GetOSDsRequest request) {
            return base.Channel.GetOSDsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetOSDsResponse> GetOSDsAsync(string OSDToken, string ConfigurationToken) {
            GetOSDsRequest inValue = new GetOSDsRequest();
            inValue.OSDToken = OSDToken;
            inValue.ConfigurationToken = ConfigurationToken;
            return ((Media2)(this)).GetOSDsAsync(inValue);
        }
        
        /// <remarks/>
        public OSDConfigurationOptions GetOSDOptions(string ConfigurationToken) {
            return base.Channel.GetOSDOptions(ConfigurationToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<OSDConfigurationOptions> GetOSDOptionsAsync(string ConfigurationToken) {
            return base.Channel.GetOSDOptionsAsync(ConfigurationToken);
        }
        
        /// <remarks/>
        public void SetOSD(OSDConfiguration OSD) {
            base.Channel.SetOSD(OSD);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetOSDAsync(OSDConfiguration OSD) {
            return base.Channel.SetOSDAsync(OSD);
        }
        
        /// <remarks/>
        public string CreateOSD(OSDConfiguration OSD) {
            return base.Channel.CreateOSD(OSD);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> CreateOSDAsync(OSDConfiguration OSD) {
            return base.Channel.CreateOSDAsync(OSD);
        }
        
        /// <remarks/>
        public void DeleteOSD(string OSDToken) {
            base.Channel.DeleteOSD(OSDToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task DeleteOSDAsync(string OSDToken) {
            return base.Channel.DeleteOSDAsync(OSDToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMasksResponse Media2.GetMasks(GetMasksRequest request) {
            return base.Channel.GetMasks(request);
        }
        
        /// <remarks/>
        public Mask[] GetMasks(string Token, string ConfigurationToken) {
            GetMasksRequest inValue = new GetMasksRequest();
            inValue.Token = Token;
            inValue.ConfigurationToken = ConfigurationToken;
            GetMasksResponse retVal = ((Media2)(this)).GetMasks(inValue);
            return retVal.Masks;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetMasksResponse> Media2.GetMasksAsync(GetMasksRequest request) {
            return base.Channel.GetMasksAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetMasksResponse> GetMasksAsync(string Token, string ConfigurationToken) {
            GetMasksRequest inValue = new GetMasksRequest();
            inValue.Token = Token;
            inValue.ConfigurationToken = ConfigurationToken;
            return ((Media2)(this)).GetMasksAsync(inValue);
        }
        
        /// <remarks/>
        public MaskOptions GetMaskOptions(string ConfigurationToken) {
            return base.Channel.GetMaskOptions(ConfigurationToken);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<MaskOptions> GetMaskOptionsAsync(string ConfigurationToken) {
            return base.Channel.GetMaskOptionsAsync(ConfigurationToken);
        }
        
        /// <remarks/>
        public void SetMask(Mask Mask) {
            base.Channel.SetMask(Mask);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetMaskAsync(Mask Mask) {
            return base.Channel.SetMaskAsync(Mask);
        }
        
        /// <remarks/>
        public string CreateMask(Mask Mask) {
            return base.Channel.CreateMask(Mask);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<string> CreateMaskAsync(Mask Mask) {
            return base.Channel.CreateMaskAsync(Mask);
        }
        
        /// <remarks/>
        public void DeleteMask(string Token) {
            base.Channel.DeleteMask(Token);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task DeleteMaskAsync(string Token) {
            return base.Channel.DeleteMaskAsync(Token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetWebRTCConfigurationsResponse Media2.GetWebRTCConfigurations(GetWebRTCConfigurationsRequest request) {
            return base.Channel.GetWebRTCConfigurations(request);
        }
        
        /// <remarks/>
        public WebRTCConfiguration[] GetWebRTCConfigurations() {
            GetWebRTCConfigurationsRequest inValue = new GetWebRTCConfigurationsRequest();
            GetWebRTCConfigurationsResponse retVal = ((Media2)(this)).GetWebRTCConfigurations(inValue);
            return retVal.WebRTCConfiguration;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetWebRTCConfigurationsResponse> Media2.GetWebRTCConfigurationsAsync(GetWebRTCConfigurationsRequest request) {
            return base.Channel.GetWebRTCConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetWebRTCConfigurationsResponse> GetWebRTCConfigurationsAsync() {
            GetWebRTCConfigurationsRequest inValue = new GetWebRTCConfigurationsRequest();
            return ((Media2)(this)).GetWebRTCConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetWebRTCConfigurationsResponse Media2.SetWebRTCConfigurations(SetWebRTCConfigurationsRequest request) {
            return base.Channel.SetWebRTCConfigurations(request);
        }
        
        /// <remarks/>
        public void SetWebRTCConfigurations(WebRTCConfiguration[] WebRTCConfiguration) {
            SetWebRTCConfigurationsRequest inValue = new SetWebRTCConfigurationsRequest();
            inValue.WebRTCConfiguration = WebRTCConfiguration;
            SetWebRTCConfigurationsResponse retVal = ((Media2)(this)).SetWebRTCConfigurations(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetWebRTCConfigurationsResponse> Media2.SetWebRTCConfigurationsAsync(SetWebRTCConfigurationsRequest request) {
            return base.Channel.SetWebRTCConfigurationsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SetWebRTCConfigurationsResponse> SetWebRTCConfigurationsAsync(WebRTCConfiguration[] WebRTCConfiguration) {
            SetWebRTCConfigurationsRequest inValue = new SetWebRTCConfigurationsRequest();
            inValue.WebRTCConfiguration = WebRTCConfiguration;
            return ((Media2)(this)).SetWebRTCConfigurationsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioClipsResponse Media2.GetAudioClips(GetAudioClipsRequest request) {
            return base.Channel.GetAudioClips(request);
        }
        
        /// <remarks/>
        public GetAudioClipsResponseItem[] GetAudioClips(string Token) {
            GetAudioClipsRequest inValue = new GetAudioClipsRequest();
            inValue.Token = Token;
            GetAudioClipsResponse retVal = ((Media2)(this)).GetAudioClips(inValue);
            return retVal.AudioClipItem;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAudioClipsResponse> Media2.GetAudioClipsAsync(GetAudioClipsRequest request) {
            return base.Channel.GetAudioClipsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetAudioClipsResponse> GetAudioClipsAsync(string Token) {
            GetAudioClipsRequest inValue = new GetAudioClipsRequest();
            inValue.Token = Token;
            return ((Media2)(this)).GetAudioClipsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddAudioClipResponse Media2.AddAudioClip(AddAudioClipRequest request) {
            return base.Channel.AddAudioClip(request);
        }
        
        /// <remarks/>
        public string AddAudioClip(ref string Token, AudioClip Configuration, out System.DateTime ExpiryTime) {
            AddAudioClipRequest inValue = new AddAudioClipRequest();
            inValue.Token = Token;
            inValue.Configuration = Configuration;
            AddAudioClipResponse retVal = ((Media2)(this)).AddAudioClip(inValue);
            Token = retVal.Token;
            ExpiryTime = retVal.ExpiryTime;
            return retVal.UploadUri;
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<AddAudioClipResponse> AddAudioClipAsync(AddAudioClipRequest request) {
            return base.Channel.AddAudioClipAsync(request);
        }
        
        /// <remarks/>
        public void SetAudioClip(string Token, AudioClip Configuration) {
            base.Channel.SetAudioClip(Token, Configuration);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task SetAudioClipAsync(string Token, AudioClip Configuration) {
            return base.Channel.SetAudioClipAsync(Token, Configuration);
        }
        
        /// <remarks/>
        public void DeleteAudioClip(string Token) {
            base.Channel.DeleteAudioClip(Token);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task DeleteAudioClipAsync(string Token) {
            return base.Channel.DeleteAudioClipAsync(Token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PlayAudioClipResponse Media2.PlayAudioClip(PlayAudioClipRequest request) {
            return base.Channel.PlayAudioClip(request);
        }
        
        /// <remarks/>
        public void PlayAudioClip(string Token, string[] AudioOutputToken, bool Play, int RepeatCycles) {
            PlayAudioClipRequest inValue = new PlayAudioClipRequest();
            inValue.Token = Token;
            inValue.AudioOutputToken = AudioOutputToken;
            inValue.Play = Play;
            inValue.RepeatCycles = RepeatCycles;
            PlayAudioClipResponse retVal = ((Media2)(this)).PlayAudioClip(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PlayAudioClipResponse> Media2.PlayAudioClipAsync(PlayAudioClipRequest request) {
            return base.Channel.PlayAudioClipAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<PlayAudioClipResponse> PlayAudioClipAsync(string Token, string[] AudioOutputToken, bool Play, int RepeatCycles) {
            PlayAudioClipRequest inValue = new PlayAudioClipRequest();
            inValue.Token = Token;
            inValue.AudioOutputToken = AudioOutputToken;
            inValue.Play = Play;
            inValue.RepeatCycles = RepeatCycles;
            return ((Media2)(this)).PlayAudioClipAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPlayingAudioClipsResponse Media2.GetPlayingAudioClips(GetPlayingAudioClipsRequest request) {
            return base.Channel.GetPlayingAudioClips(request);
        }
        
        /// <remarks/>
        public PlayingAudioClips[] GetPlayingAudioClips() {
            GetPlayingAudioClipsRequest inValue = new GetPlayingAudioClipsRequest();
            GetPlayingAudioClipsResponse retVal = ((Media2)(this)).GetPlayingAudioClips(inValue);
            return retVal.PlayingAudioClips;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPlayingAudioClipsResponse> Media2.GetPlayingAudioClipsAsync(GetPlayingAudioClipsRequest request) {
            return base.Channel.GetPlayingAudioClipsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetPlayingAudioClipsResponse> GetPlayingAudioClipsAsync() {
            GetPlayingAudioClipsRequest inValue = new GetPlayingAudioClipsRequest();
            return ((Media2)(this)).GetPlayingAudioClipsAsync(inValue);
        }
    }
}
