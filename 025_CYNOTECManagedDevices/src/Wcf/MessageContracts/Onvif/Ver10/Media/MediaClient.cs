#pragma warning disable 1591

namespace Wcf.MessageContracts.Onvif.Ver10.Media {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MediaClient : System.ServiceModel.ClientBase<Wcf.MessageContracts.Onvif.Ver10.Media.Media>, Wcf.MessageContracts.Onvif.Ver10.Media.Media {
        public MediaClient() {
        }
        
        public MediaClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MediaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MediaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MediaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetServiceCapabilitiesResponse GetServiceCapabilities(Wcf.MessageContracts.Onvif.Ver10.Media.GetServiceCapabilitiesRequest request) {
            return base.Channel.GetServiceCapabilities(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetServiceCapabilitiesResponse> GetServiceCapabilitiesAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetServiceCapabilitiesRequest request) {
            return base.Channel.GetServiceCapabilitiesAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourcesResponse GetVideoSources(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourcesRequest request) {
            return base.Channel.GetVideoSources(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourcesResponse> GetVideoSourcesAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourcesRequest request) {
            return base.Channel.GetVideoSourcesAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourcesResponse GetAudioSources(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourcesRequest request) {
            return base.Channel.GetAudioSources(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourcesResponse> GetAudioSourcesAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourcesRequest request) {
            return base.Channel.GetAudioSourcesAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputsResponse GetAudioOutputs(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputsRequest request) {
            return base.Channel.GetAudioOutputs(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputsResponse> GetAudioOutputsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputsRequest request) {
            return base.Channel.GetAudioOutputsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.CreateProfileResponse CreateProfile(Wcf.MessageContracts.Onvif.Ver10.Media.CreateProfileRequest request) {
            return base.Channel.CreateProfile(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.CreateProfileResponse> CreateProfileAsync(Wcf.MessageContracts.Onvif.Ver10.Media.CreateProfileRequest request) {
            return base.Channel.CreateProfileAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetProfileResponse GetProfile(Wcf.MessageContracts.Onvif.Ver10.Media.GetProfileRequest request) {
            return base.Channel.GetProfile(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetProfileResponse> GetProfileAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetProfileRequest request) {
            return base.Channel.GetProfileAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetProfilesResponse GetProfiles(Wcf.MessageContracts.Onvif.Ver10.Media.GetProfilesRequest request) {
            return base.Channel.GetProfiles(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetProfilesResponse> GetProfilesAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetProfilesRequest request) {
            return base.Channel.GetProfilesAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoEncoderConfigurationResponse AddVideoEncoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoEncoderConfigurationRequest request) {
            return base.Channel.AddVideoEncoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoEncoderConfigurationResponse> AddVideoEncoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoEncoderConfigurationRequest request) {
            return base.Channel.AddVideoEncoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoEncoderConfigurationResponse RemoveVideoEncoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoEncoderConfigurationRequest request) {
            return base.Channel.RemoveVideoEncoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoEncoderConfigurationResponse> RemoveVideoEncoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoEncoderConfigurationRequest request) {
            return base.Channel.RemoveVideoEncoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoSourceConfigurationResponse AddVideoSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoSourceConfigurationRequest request) {
            return base.Channel.AddVideoSourceConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoSourceConfigurationResponse> AddVideoSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoSourceConfigurationRequest request) {
            return base.Channel.AddVideoSourceConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoSourceConfigurationResponse RemoveVideoSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoSourceConfigurationRequest request) {
            return base.Channel.RemoveVideoSourceConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoSourceConfigurationResponse> RemoveVideoSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoSourceConfigurationRequest request) {
            return base.Channel.RemoveVideoSourceConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioEncoderConfigurationResponse AddAudioEncoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioEncoderConfigurationRequest request) {
            return base.Channel.AddAudioEncoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioEncoderConfigurationResponse> AddAudioEncoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioEncoderConfigurationRequest request) {
            return base.Channel.AddAudioEncoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioEncoderConfigurationResponse RemoveAudioEncoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioEncoderConfigurationRequest request) {
            return base.Channel.RemoveAudioEncoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioEncoderConfigurationResponse> RemoveAudioEncoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioEncoderConfigurationRequest request) {
            return base.Channel.RemoveAudioEncoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioSourceConfigurationResponse AddAudioSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioSourceConfigurationRequest request) {
            return base.Channel.AddAudioSourceConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioSourceConfigurationResponse> AddAudioSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioSourceConfigurationRequest request) {
            return base.Channel.AddAudioSourceConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioSourceConfigurationResponse RemoveAudioSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioSourceConfigurationRequest request) {
            return base.Channel.RemoveAudioSourceConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioSourceConfigurationResponse> RemoveAudioSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioSourceConfigurationRequest request) {
            return base.Channel.RemoveAudioSourceConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddPTZConfigurationResponse AddPTZConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddPTZConfigurationRequest request) {
            return base.Channel.AddPTZConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddPTZConfigurationResponse> AddPTZConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddPTZConfigurationRequest request) {
            return base.Channel.AddPTZConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemovePTZConfigurationResponse RemovePTZConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemovePTZConfigurationRequest request) {
            return base.Channel.RemovePTZConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemovePTZConfigurationResponse> RemovePTZConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemovePTZConfigurationRequest request) {
            return base.Channel.RemovePTZConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoAnalyticsConfigurationResponse AddVideoAnalyticsConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoAnalyticsConfigurationRequest request) {
            return base.Channel.AddVideoAnalyticsConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoAnalyticsConfigurationResponse> AddVideoAnalyticsConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddVideoAnalyticsConfigurationRequest request) {
            return base.Channel.AddVideoAnalyticsConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoAnalyticsConfigurationResponse RemoveVideoAnalyticsConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoAnalyticsConfigurationRequest request) {
            return base.Channel.RemoveVideoAnalyticsConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoAnalyticsConfigurationResponse> RemoveVideoAnalyticsConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveVideoAnalyticsConfigurationRequest request) {
            return base.Channel.RemoveVideoAnalyticsConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddMetadataConfigurationResponse AddMetadataConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddMetadataConfigurationRequest request) {
            return base.Channel.AddMetadataConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddMetadataConfigurationResponse> AddMetadataConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddMetadataConfigurationRequest request) {
            return base.Channel.AddMetadataConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemoveMetadataConfigurationResponse RemoveMetadataConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveMetadataConfigurationRequest request) {
            return base.Channel.RemoveMetadataConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemoveMetadataConfigurationResponse> RemoveMetadataConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveMetadataConfigurationRequest request) {
            return base.Channel.RemoveMetadataConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioOutputConfigurationResponse AddAudioOutputConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioOutputConfigurationRequest request) {
            return base.Channel.AddAudioOutputConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioOutputConfigurationResponse> AddAudioOutputConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioOutputConfigurationRequest request) {
            return base.Channel.AddAudioOutputConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioOutputConfigurationResponse RemoveAudioOutputConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioOutputConfigurationRequest request) {
            return base.Channel.RemoveAudioOutputConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioOutputConfigurationResponse> RemoveAudioOutputConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioOutputConfigurationRequest request) {
            return base.Channel.RemoveAudioOutputConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioDecoderConfigurationResponse AddAudioDecoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioDecoderConfigurationRequest request) {
            return base.Channel.AddAudioDecoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioDecoderConfigurationResponse> AddAudioDecoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioDecoderConfigurationRequest request) {
            return base.Channel.AddAudioDecoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioDecoderConfigurationResponse RemoveAudioDecoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioDecoderConfigurationRequest request) {
            return base.Channel.RemoveAudioDecoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioDecoderConfigurationResponse> RemoveAudioDecoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioDecoderConfigurationRequest request) {
            return base.Channel.RemoveAudioDecoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.DeleteProfileResponse DeleteProfile(Wcf.MessageContracts.Onvif.Ver10.Media.DeleteProfileRequest request) {
            return base.Channel.DeleteProfile(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.DeleteProfileResponse> DeleteProfileAsync(Wcf.MessageContracts.Onvif.Ver10.Media.DeleteProfileRequest request) {
            return base.Channel.DeleteProfileAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationsRequest request) {
            return base.Channel.GetVideoSourceConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationsResponse> GetVideoSourceConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationsRequest request) {
            return base.Channel.GetVideoSourceConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationsResponse GetVideoEncoderConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetVideoEncoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationsResponse> GetVideoEncoderConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetVideoEncoderConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationsResponse GetAudioSourceConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationsRequest request) {
            return base.Channel.GetAudioSourceConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationsResponse> GetAudioSourceConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationsRequest request) {
            return base.Channel.GetAudioSourceConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationsResponse GetAudioEncoderConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetAudioEncoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationsResponse> GetAudioEncoderConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetAudioEncoderConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationsResponse GetVideoAnalyticsConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetVideoAnalyticsConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationsResponse> GetVideoAnalyticsConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetVideoAnalyticsConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationsResponse GetMetadataConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationsRequest request) {
            return base.Channel.GetMetadataConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationsResponse> GetMetadataConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationsRequest request) {
            return base.Channel.GetMetadataConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationsResponse GetAudioOutputConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationsRequest request) {
            return base.Channel.GetAudioOutputConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationsResponse> GetAudioOutputConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationsRequest request) {
            return base.Channel.GetAudioOutputConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationsResponse GetAudioDecoderConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetAudioDecoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationsResponse> GetAudioDecoderConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetAudioDecoderConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationRequest request) {
            return base.Channel.GetVideoSourceConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationResponse> GetVideoSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationRequest request) {
            return base.Channel.GetVideoSourceConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationResponse GetVideoEncoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationRequest request) {
            return base.Channel.GetVideoEncoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationResponse> GetVideoEncoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationRequest request) {
            return base.Channel.GetVideoEncoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationResponse GetAudioSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationRequest request) {
            return base.Channel.GetAudioSourceConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationResponse> GetAudioSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationRequest request) {
            return base.Channel.GetAudioSourceConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationResponse GetAudioEncoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationRequest request) {
            return base.Channel.GetAudioEncoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationResponse> GetAudioEncoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationRequest request) {
            return base.Channel.GetAudioEncoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationResponse GetVideoAnalyticsConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationRequest request) {
            return base.Channel.GetVideoAnalyticsConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationResponse> GetVideoAnalyticsConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationRequest request) {
            return base.Channel.GetVideoAnalyticsConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationResponse GetMetadataConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationRequest request) {
            return base.Channel.GetMetadataConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationResponse> GetMetadataConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationRequest request) {
            return base.Channel.GetMetadataConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationResponse GetAudioOutputConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationRequest request) {
            return base.Channel.GetAudioOutputConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationResponse> GetAudioOutputConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationRequest request) {
            return base.Channel.GetAudioOutputConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationResponse GetAudioDecoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationRequest request) {
            return base.Channel.GetAudioDecoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationResponse> GetAudioDecoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationRequest request) {
            return base.Channel.GetAudioDecoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoEncoderConfigurationsResponse GetCompatibleVideoEncoderConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoEncoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoEncoderConfigurationsResponse> GetCompatibleVideoEncoderConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoEncoderConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoSourceConfigurationsResponse GetCompatibleVideoSourceConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoSourceConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoSourceConfigurationsResponse> GetCompatibleVideoSourceConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoSourceConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioEncoderConfigurationsResponse GetCompatibleAudioEncoderConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioEncoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioEncoderConfigurationsResponse> GetCompatibleAudioEncoderConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioEncoderConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioSourceConfigurationsResponse GetCompatibleAudioSourceConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioSourceConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioSourceConfigurationsResponse> GetCompatibleAudioSourceConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioSourceConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoAnalyticsConfigurationsResponse GetCompatibleVideoAnalyticsConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoAnalyticsConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoAnalyticsConfigurationsResponse> GetCompatibleVideoAnalyticsConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoAnalyticsConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleMetadataConfigurationsResponse GetCompatibleMetadataConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleMetadataConfigurationsRequest request) {
            return base.Channel.GetCompatibleMetadataConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleMetadataConfigurationsResponse> GetCompatibleMetadataConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleMetadataConfigurationsRequest request) {
            return base.Channel.GetCompatibleMetadataConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioOutputConfigurationsResponse GetCompatibleAudioOutputConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioOutputConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioOutputConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioOutputConfigurationsResponse> GetCompatibleAudioOutputConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioOutputConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioOutputConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioDecoderConfigurationsResponse GetCompatibleAudioDecoderConfigurations(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioDecoderConfigurations(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioDecoderConfigurationsResponse> GetCompatibleAudioDecoderConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioDecoderConfigurationsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoSourceConfigurationResponse SetVideoSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoSourceConfigurationRequest request) {
            return base.Channel.SetVideoSourceConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoSourceConfigurationResponse> SetVideoSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoSourceConfigurationRequest request) {
            return base.Channel.SetVideoSourceConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoEncoderConfigurationResponse SetVideoEncoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoEncoderConfigurationRequest request) {
            return base.Channel.SetVideoEncoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoEncoderConfigurationResponse> SetVideoEncoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoEncoderConfigurationRequest request) {
            return base.Channel.SetVideoEncoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioSourceConfigurationResponse SetAudioSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioSourceConfigurationRequest request) {
            return base.Channel.SetAudioSourceConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioSourceConfigurationResponse> SetAudioSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioSourceConfigurationRequest request) {
            return base.Channel.SetAudioSourceConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioEncoderConfigurationResponse SetAudioEncoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioEncoderConfigurationRequest request) {
            return base.Channel.SetAudioEncoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioEncoderConfigurationResponse> SetAudioEncoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioEncoderConfigurationRequest request) {
            return base.Channel.SetAudioEncoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoAnalyticsConfigurationResponse SetVideoAnalyticsConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoAnalyticsConfigurationRequest request) {
            return base.Channel.SetVideoAnalyticsConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoAnalyticsConfigurationResponse> SetVideoAnalyticsConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoAnalyticsConfigurationRequest request) {
            return base.Channel.SetVideoAnalyticsConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetMetadataConfigurationResponse SetMetadataConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.SetMetadataConfigurationRequest request) {
            return base.Channel.SetMetadataConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetMetadataConfigurationResponse> SetMetadataConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetMetadataConfigurationRequest request) {
            return base.Channel.SetMetadataConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioOutputConfigurationResponse SetAudioOutputConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioOutputConfigurationRequest request) {
            return base.Channel.SetAudioOutputConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioOutputConfigurationResponse> SetAudioOutputConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioOutputConfigurationRequest request) {
            return base.Channel.SetAudioOutputConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioDecoderConfigurationResponse SetAudioDecoderConfiguration(Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioDecoderConfigurationRequest request) {
            return base.Channel.SetAudioDecoderConfiguration(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioDecoderConfigurationResponse> SetAudioDecoderConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioDecoderConfigurationRequest request) {
            return base.Channel.SetAudioDecoderConfigurationAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationOptionsResponse GetVideoSourceConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationOptionsRequest request) {
            return base.Channel.GetVideoSourceConfigurationOptions(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationOptionsResponse> GetVideoSourceConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationOptionsRequest request) {
            return base.Channel.GetVideoSourceConfigurationOptionsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetVideoEncoderConfigurationOptions(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationOptionsResponse> GetVideoEncoderConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetVideoEncoderConfigurationOptionsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationOptionsResponse GetAudioSourceConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationOptionsRequest request) {
            return base.Channel.GetAudioSourceConfigurationOptions(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationOptionsResponse> GetAudioSourceConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourceConfigurationOptionsRequest request) {
            return base.Channel.GetAudioSourceConfigurationOptionsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationOptionsResponse GetAudioEncoderConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioEncoderConfigurationOptions(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationOptionsResponse> GetAudioEncoderConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioEncoderConfigurationOptionsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationOptionsResponse GetMetadataConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationOptionsRequest request) {
            return base.Channel.GetMetadataConfigurationOptions(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationOptionsResponse> GetMetadataConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationOptionsRequest request) {
            return base.Channel.GetMetadataConfigurationOptionsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationOptionsResponse GetAudioOutputConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationOptionsRequest request) {
            return base.Channel.GetAudioOutputConfigurationOptions(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationOptionsResponse> GetAudioOutputConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationOptionsRequest request) {
            return base.Channel.GetAudioOutputConfigurationOptionsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationOptionsResponse GetAudioDecoderConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioDecoderConfigurationOptions(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationOptionsResponse> GetAudioDecoderConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioDecoderConfigurationOptionsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse GetGuaranteedNumberOfVideoEncoderInstances(Wcf.MessageContracts.Onvif.Ver10.Media.GetGuaranteedNumberOfVideoEncoderInstancesRequest request) {
            return base.Channel.GetGuaranteedNumberOfVideoEncoderInstances(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse> GetGuaranteedNumberOfVideoEncoderInstancesAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetGuaranteedNumberOfVideoEncoderInstancesRequest request) {
            return base.Channel.GetGuaranteedNumberOfVideoEncoderInstancesAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetStreamUriResponse GetStreamUri(Wcf.MessageContracts.Onvif.Ver10.Media.GetStreamUriRequest request) {
            return base.Channel.GetStreamUri(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetStreamUriResponse> GetStreamUriAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetStreamUriRequest request) {
            return base.Channel.GetStreamUriAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.StartMulticastStreamingResponse StartMulticastStreaming(Wcf.MessageContracts.Onvif.Ver10.Media.StartMulticastStreamingRequest request) {
            return base.Channel.StartMulticastStreaming(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.StartMulticastStreamingResponse> StartMulticastStreamingAsync(Wcf.MessageContracts.Onvif.Ver10.Media.StartMulticastStreamingRequest request) {
            return base.Channel.StartMulticastStreamingAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.StopMulticastStreamingResponse StopMulticastStreaming(Wcf.MessageContracts.Onvif.Ver10.Media.StopMulticastStreamingRequest request) {
            return base.Channel.StopMulticastStreaming(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.StopMulticastStreamingResponse> StopMulticastStreamingAsync(Wcf.MessageContracts.Onvif.Ver10.Media.StopMulticastStreamingRequest request) {
            return base.Channel.StopMulticastStreamingAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetSynchronizationPointResponse SetSynchronizationPoint(Wcf.MessageContracts.Onvif.Ver10.Media.SetSynchronizationPointRequest request) {
            return base.Channel.SetSynchronizationPoint(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetSynchronizationPointResponse> SetSynchronizationPointAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetSynchronizationPointRequest request) {
            return base.Channel.SetSynchronizationPointAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetSnapshotUriResponse GetSnapshotUri(Wcf.MessageContracts.Onvif.Ver10.Media.GetSnapshotUriRequest request) {
            return base.Channel.GetSnapshotUri(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetSnapshotUriResponse> GetSnapshotUriAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetSnapshotUriRequest request) {
            return base.Channel.GetSnapshotUriAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceModesResponse GetVideoSourceModes(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceModesRequest request) {
            return base.Channel.GetVideoSourceModes(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceModesResponse> GetVideoSourceModesAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceModesRequest request) {
            return base.Channel.GetVideoSourceModesAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoSourceModeResponse SetVideoSourceMode(Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoSourceModeRequest request) {
            return base.Channel.SetVideoSourceMode(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoSourceModeResponse> SetVideoSourceModeAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoSourceModeRequest request) {
            return base.Channel.SetVideoSourceModeAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDsResponse GetOSDs(Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDsRequest request) {
            return base.Channel.GetOSDs(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDsResponse> GetOSDsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDsRequest request) {
            return base.Channel.GetOSDsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDResponse GetOSD(Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDRequest request) {
            return base.Channel.GetOSD(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDResponse> GetOSDAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDRequest request) {
            return base.Channel.GetOSDAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDOptionsResponse GetOSDOptions(Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDOptionsRequest request) {
            return base.Channel.GetOSDOptions(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDOptionsResponse> GetOSDOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.Media.GetOSDOptionsRequest request) {
            return base.Channel.GetOSDOptionsAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.SetOSDResponse SetOSD(Wcf.MessageContracts.Onvif.Ver10.Media.SetOSDRequest request) {
            return base.Channel.SetOSD(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.SetOSDResponse> SetOSDAsync(Wcf.MessageContracts.Onvif.Ver10.Media.SetOSDRequest request) {
            return base.Channel.SetOSDAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.CreateOSDResponse CreateOSD(Wcf.MessageContracts.Onvif.Ver10.Media.CreateOSDRequest request) {
            return base.Channel.CreateOSD(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.CreateOSDResponse> CreateOSDAsync(Wcf.MessageContracts.Onvif.Ver10.Media.CreateOSDRequest request) {
            return base.Channel.CreateOSDAsync(request);
        }
        
        public Wcf.MessageContracts.Onvif.Ver10.Media.DeleteOSDResponse DeleteOSD(Wcf.MessageContracts.Onvif.Ver10.Media.DeleteOSDRequest request) {
            return base.Channel.DeleteOSD(request);
        }
        
        public System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.Media.DeleteOSDResponse> DeleteOSDAsync(Wcf.MessageContracts.Onvif.Ver10.Media.DeleteOSDRequest request) {
            return base.Channel.DeleteOSDAsync(request);
        }
    }
}
#pragma warning restore 1591
