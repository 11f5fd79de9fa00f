namespace OnvifServer.DeviceIo {


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendReceiveSerialCommand", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SendReceiveSerialCommandRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public OnvifServer.DeviceIo.SerialData SerialData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string TimeOut;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string DataLength;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=4)]
        public string Delimiter;
        
        public SendReceiveSerialCommandRequest() {
        }
        
        public SendReceiveSerialCommandRequest(string Token, OnvifServer.DeviceIo.SerialData SerialData, string TimeOut, string DataLength, string Delimiter) {
            this.Token = Token;
            this.SerialData = SerialData;
            this.TimeOut = TimeOut;
            this.DataLength = DataLength;
            this.Delimiter = Delimiter;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendReceiveSerialCommandResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SendReceiveSerialCommandResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public OnvifServer.DeviceIo.SerialData SerialData;

        public SendReceiveSerialCommandResponse()
        {
        }

        public SendReceiveSerialCommandResponse(OnvifServer.DeviceIo.SerialData SerialData)
        {
            this.SerialData = SerialData;
        }
    }

#if DEVICEIO_CLIENT // generated WCF client that nothing calls; left out of the build (see README)
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DeviceIOPortClient : System.ServiceModel.ClientBase<DeviceIOPort>, DeviceIOPort {
        
        public DeviceIOPortClient() {
        }
        
        public DeviceIOPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DeviceIOPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DeviceIOPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DeviceIOPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public OnvifServer.DeviceIo.Capabilities GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.Capabilities> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetRelayOutputOptionsResponse OnvifServer.DeviceIo.DeviceIOPort.GetRelayOutputOptions(OnvifServer.DeviceIo.GetRelayOutputOptionsRequest request) {
            return base.Channel.GetRelayOutputOptions(request);
        }
        
        public OnvifServer.DeviceIo.RelayOutputOptions[] GetRelayOutputOptions(string RelayOutputToken) {
            OnvifServer.DeviceIo.GetRelayOutputOptionsRequest inValue = new OnvifServer.DeviceIo.GetRelayOutputOptionsRequest();
            inValue.RelayOutputToken = RelayOutputToken;
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetRelayOutputOptions(inValue).RelayOutputOptions;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetRelayOutputOptionsResponse> OnvifServer.DeviceIo.DeviceIOPort.GetRelayOutputOptionsAsync(OnvifServer.DeviceIo.GetRelayOutputOptionsRequest request) {
            return base.Channel.GetRelayOutputOptionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetRelayOutputOptionsResponse> GetRelayOutputOptionsAsync(string RelayOutputToken) {
            OnvifServer.DeviceIo.GetRelayOutputOptionsRequest inValue = new OnvifServer.DeviceIo.GetRelayOutputOptionsRequest();
            inValue.RelayOutputToken = RelayOutputToken;
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetRelayOutputOptionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetAudioSourcesResponse OnvifServer.DeviceIo.DeviceIOPort.GetAudioSources(OnvifServer.DeviceIo.GetAudioSourcesRequest request) {
            return base.Channel.GetAudioSources(request);
        }
        
        public string[] GetAudioSources() {
            OnvifServer.DeviceIo.GetAudioSourcesRequest inValue = new OnvifServer.DeviceIo.GetAudioSourcesRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetAudioSources(inValue).Token;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetAudioSourcesResponse> OnvifServer.DeviceIo.DeviceIOPort.GetAudioSourcesAsync(OnvifServer.DeviceIo.GetAudioSourcesRequest request) {
            return base.Channel.GetAudioSourcesAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetAudioSourcesResponse> GetAudioSourcesAsync() {
            OnvifServer.DeviceIo.GetAudioSourcesRequest inValue = new OnvifServer.DeviceIo.GetAudioSourcesRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetAudioSourcesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetAudioOutputsResponse OnvifServer.DeviceIo.DeviceIOPort.GetAudioOutputs(OnvifServer.DeviceIo.GetAudioOutputsRequest request) {
            return base.Channel.GetAudioOutputs(request);
        }
        
        public string[] GetAudioOutputs() {
            OnvifServer.DeviceIo.GetAudioOutputsRequest inValue = new OnvifServer.DeviceIo.GetAudioOutputsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetAudioOutputs(inValue).Token;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetAudioOutputsResponse> OnvifServer.DeviceIo.DeviceIOPort.GetAudioOutputsAsync(OnvifServer.DeviceIo.GetAudioOutputsRequest request) {
            return base.Channel.GetAudioOutputsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetAudioOutputsResponse> GetAudioOutputsAsync() {
            OnvifServer.DeviceIo.GetAudioOutputsRequest inValue = new OnvifServer.DeviceIo.GetAudioOutputsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetAudioOutputsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetVideoSourcesResponse OnvifServer.DeviceIo.DeviceIOPort.GetVideoSources(OnvifServer.DeviceIo.GetVideoSourcesRequest request) {
            return base.Channel.GetVideoSources(request);
        }
        
        public string[] GetVideoSources() {
            OnvifServer.DeviceIo.GetVideoSourcesRequest inValue = new OnvifServer.DeviceIo.GetVideoSourcesRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetVideoSources(inValue).Token;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetVideoSourcesResponse> OnvifServer.DeviceIo.DeviceIOPort.GetVideoSourcesAsync(OnvifServer.DeviceIo.GetVideoSourcesRequest request) {
            return base.Channel.GetVideoSourcesAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetVideoSourcesResponse> GetVideoSourcesAsync() {
            OnvifServer.DeviceIo.GetVideoSourcesRequest inValue = new OnvifServer.DeviceIo.GetVideoSourcesRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetVideoSourcesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetVideoOutputsResponse OnvifServer.DeviceIo.DeviceIOPort.GetVideoOutputs(OnvifServer.DeviceIo.GetVideoOutputsRequest request) {
            return base.Channel.GetVideoOutputs(request);
        }
        
        public OnvifServer.DeviceIo.VideoOutput[] GetVideoOutputs() {
            OnvifServer.DeviceIo.GetVideoOutputsRequest inValue = new OnvifServer.DeviceIo.GetVideoOutputsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetVideoOutputs(inValue).VideoOutputs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetVideoOutputsResponse> OnvifServer.DeviceIo.DeviceIOPort.GetVideoOutputsAsync(OnvifServer.DeviceIo.GetVideoOutputsRequest request) {
            return base.Channel.GetVideoOutputsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetVideoOutputsResponse> GetVideoOutputsAsync() {
            OnvifServer.DeviceIo.GetVideoOutputsRequest inValue = new OnvifServer.DeviceIo.GetVideoOutputsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetVideoOutputsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetVideoSourceConfigurationResponse OnvifServer.DeviceIo.DeviceIOPort.GetVideoSourceConfiguration(OnvifServer.DeviceIo.GetVideoSourceConfigurationRequest request) {
            return base.Channel.GetVideoSourceConfiguration(request);
        }
        
        public OnvifServer.DeviceIo.VideoSourceConfiguration GetVideoSourceConfiguration(string VideoSourceToken, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.GetVideoSourceConfigurationRequest inValue = new OnvifServer.DeviceIo.GetVideoSourceConfigurationRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            inValue.Any = Any;
            OnvifServer.DeviceIo.GetVideoSourceConfigurationResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetVideoSourceConfiguration(inValue);
            Any = retVal.Any;
            return retVal.VideoSourceConfiguration;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetVideoSourceConfigurationResponse> GetVideoSourceConfigurationAsync(OnvifServer.DeviceIo.GetVideoSourceConfigurationRequest request) {
            return base.Channel.GetVideoSourceConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetVideoOutputConfigurationResponse OnvifServer.DeviceIo.DeviceIOPort.GetVideoOutputConfiguration(OnvifServer.DeviceIo.GetVideoOutputConfigurationRequest request) {
            return base.Channel.GetVideoOutputConfiguration(request);
        }
        
        public OnvifServer.DeviceIo.VideoOutputConfiguration GetVideoOutputConfiguration(string VideoOutputToken, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.GetVideoOutputConfigurationRequest inValue = new OnvifServer.DeviceIo.GetVideoOutputConfigurationRequest();
            inValue.VideoOutputToken = VideoOutputToken;
            inValue.Any = Any;
            OnvifServer.DeviceIo.GetVideoOutputConfigurationResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetVideoOutputConfiguration(inValue);
            Any = retVal.Any;
            return retVal.VideoOutputConfiguration;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetVideoOutputConfigurationResponse> GetVideoOutputConfigurationAsync(OnvifServer.DeviceIo.GetVideoOutputConfigurationRequest request) {
            return base.Channel.GetVideoOutputConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetAudioSourceConfigurationResponse OnvifServer.DeviceIo.DeviceIOPort.GetAudioSourceConfiguration(OnvifServer.DeviceIo.GetAudioSourceConfigurationRequest request) {
            return base.Channel.GetAudioSourceConfiguration(request);
        }
        
        public OnvifServer.DeviceIo.AudioSourceConfiguration GetAudioSourceConfiguration(string AudioSourceToken, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.GetAudioSourceConfigurationRequest inValue = new OnvifServer.DeviceIo.GetAudioSourceConfigurationRequest();
            inValue.AudioSourceToken = AudioSourceToken;
            inValue.Any = Any;
            OnvifServer.DeviceIo.GetAudioSourceConfigurationResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetAudioSourceConfiguration(inValue);
            Any = retVal.Any;
            return retVal.AudioSourceConfiguration;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetAudioSourceConfigurationResponse> GetAudioSourceConfigurationAsync(OnvifServer.DeviceIo.GetAudioSourceConfigurationRequest request) {
            return base.Channel.GetAudioSourceConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetAudioOutputConfigurationResponse OnvifServer.DeviceIo.DeviceIOPort.GetAudioOutputConfiguration(OnvifServer.DeviceIo.GetAudioOutputConfigurationRequest request) {
            return base.Channel.GetAudioOutputConfiguration(request);
        }
        
        public OnvifServer.DeviceIo.AudioOutputConfiguration GetAudioOutputConfiguration(string AudioOutputToken, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.GetAudioOutputConfigurationRequest inValue = new OnvifServer.DeviceIo.GetAudioOutputConfigurationRequest();
            inValue.AudioOutputToken = AudioOutputToken;
            inValue.Any = Any;
            OnvifServer.DeviceIo.GetAudioOutputConfigurationResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetAudioOutputConfiguration(inValue);
            Any = retVal.Any;
            return retVal.AudioOutputConfiguration;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetAudioOutputConfigurationResponse> GetAudioOutputConfigurationAsync(OnvifServer.DeviceIo.GetAudioOutputConfigurationRequest request) {
            return base.Channel.GetAudioOutputConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.SetVideoSourceConfigurationResponse OnvifServer.DeviceIo.DeviceIOPort.SetVideoSourceConfiguration(OnvifServer.DeviceIo.SetVideoSourceConfigurationRequest request) {
            return base.Channel.SetVideoSourceConfiguration(request);
        }
        
        public void SetVideoSourceConfiguration(OnvifServer.DeviceIo.VideoSourceConfiguration Configuration, bool ForcePersistence, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.SetVideoSourceConfigurationRequest inValue = new OnvifServer.DeviceIo.SetVideoSourceConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            OnvifServer.DeviceIo.SetVideoSourceConfigurationResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SetVideoSourceConfiguration(inValue);
            Any = retVal.Any;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SetVideoSourceConfigurationResponse> SetVideoSourceConfigurationAsync(OnvifServer.DeviceIo.SetVideoSourceConfigurationRequest request) {
            return base.Channel.SetVideoSourceConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.SetVideoOutputConfigurationResponse OnvifServer.DeviceIo.DeviceIOPort.SetVideoOutputConfiguration(OnvifServer.DeviceIo.SetVideoOutputConfigurationRequest request) {
            return base.Channel.SetVideoOutputConfiguration(request);
        }
        
        public void SetVideoOutputConfiguration(OnvifServer.DeviceIo.VideoOutputConfiguration Configuration, bool ForcePersistence, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.SetVideoOutputConfigurationRequest inValue = new OnvifServer.DeviceIo.SetVideoOutputConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            OnvifServer.DeviceIo.SetVideoOutputConfigurationResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SetVideoOutputConfiguration(inValue);
            Any = retVal.Any;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SetVideoOutputConfigurationResponse> SetVideoOutputConfigurationAsync(OnvifServer.DeviceIo.SetVideoOutputConfigurationRequest request) {
            return base.Channel.SetVideoOutputConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.SetAudioSourceConfigurationResponse OnvifServer.DeviceIo.DeviceIOPort.SetAudioSourceConfiguration(OnvifServer.DeviceIo.SetAudioSourceConfigurationRequest request) {
            return base.Channel.SetAudioSourceConfiguration(request);
        }
        
        public void SetAudioSourceConfiguration(OnvifServer.DeviceIo.AudioSourceConfiguration Configuration, bool ForcePersistence, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.SetAudioSourceConfigurationRequest inValue = new OnvifServer.DeviceIo.SetAudioSourceConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            OnvifServer.DeviceIo.SetAudioSourceConfigurationResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SetAudioSourceConfiguration(inValue);
            Any = retVal.Any;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SetAudioSourceConfigurationResponse> SetAudioSourceConfigurationAsync(OnvifServer.DeviceIo.SetAudioSourceConfigurationRequest request) {
            return base.Channel.SetAudioSourceConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.SetAudioOutputConfigurationResponse OnvifServer.DeviceIo.DeviceIOPort.SetAudioOutputConfiguration(OnvifServer.DeviceIo.SetAudioOutputConfigurationRequest request) {
            return base.Channel.SetAudioOutputConfiguration(request);
        }
        
        public void SetAudioOutputConfiguration(OnvifServer.DeviceIo.AudioOutputConfiguration Configuration, bool ForcePersistence, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.SetAudioOutputConfigurationRequest inValue = new OnvifServer.DeviceIo.SetAudioOutputConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            OnvifServer.DeviceIo.SetAudioOutputConfigurationResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SetAudioOutputConfiguration(inValue);
            Any = retVal.Any;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SetAudioOutputConfigurationResponse> SetAudioOutputConfigurationAsync(OnvifServer.DeviceIo.SetAudioOutputConfigurationRequest request) {
            return base.Channel.SetAudioOutputConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetVideoSourceConfigurationOptionsResponse OnvifServer.DeviceIo.DeviceIOPort.GetVideoSourceConfigurationOptions(OnvifServer.DeviceIo.GetVideoSourceConfigurationOptionsRequest request) {
            return base.Channel.GetVideoSourceConfigurationOptions(request);
        }
        
        public OnvifServer.DeviceIo.VideoSourceConfigurationOptions GetVideoSourceConfigurationOptions(string VideoSourceToken, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.GetVideoSourceConfigurationOptionsRequest inValue = new OnvifServer.DeviceIo.GetVideoSourceConfigurationOptionsRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            inValue.Any = Any;
            OnvifServer.DeviceIo.GetVideoSourceConfigurationOptionsResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetVideoSourceConfigurationOptions(inValue);
            Any = retVal.Any;
            return retVal.VideoSourceConfigurationOptions;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetVideoSourceConfigurationOptionsResponse> GetVideoSourceConfigurationOptionsAsync(OnvifServer.DeviceIo.GetVideoSourceConfigurationOptionsRequest request) {
            return base.Channel.GetVideoSourceConfigurationOptionsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetVideoOutputConfigurationOptionsResponse OnvifServer.DeviceIo.DeviceIOPort.GetVideoOutputConfigurationOptions(OnvifServer.DeviceIo.GetVideoOutputConfigurationOptionsRequest request) {
            return base.Channel.GetVideoOutputConfigurationOptions(request);
        }
        
        public OnvifServer.DeviceIo.VideoOutputConfigurationOptions GetVideoOutputConfigurationOptions(string VideoOutputToken, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.GetVideoOutputConfigurationOptionsRequest inValue = new OnvifServer.DeviceIo.GetVideoOutputConfigurationOptionsRequest();
            inValue.VideoOutputToken = VideoOutputToken;
            inValue.Any = Any;
            OnvifServer.DeviceIo.GetVideoOutputConfigurationOptionsResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetVideoOutputConfigurationOptions(inValue);
            Any = retVal.Any;
            return retVal.VideoOutputConfigurationOptions;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetVideoOutputConfigurationOptionsResponse> GetVideoOutputConfigurationOptionsAsync(OnvifServer.DeviceIo.GetVideoOutputConfigurationOptionsRequest request) {
            return base.Channel.GetVideoOutputConfigurationOptionsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetAudioSourceConfigurationOptionsResponse OnvifServer.DeviceIo.DeviceIOPort.GetAudioSourceConfigurationOptions(OnvifServer.DeviceIo.GetAudioSourceConfigurationOptionsRequest request) {
            return base.Channel.GetAudioSourceConfigurationOptions(request);
        }
        
        public OnvifServer.DeviceIo.AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions(string AudioSourceToken, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.GetAudioSourceConfigurationOptionsRequest inValue = new OnvifServer.DeviceIo.GetAudioSourceConfigurationOptionsRequest();
            inValue.AudioSourceToken = AudioSourceToken;
            inValue.Any = Any;
            OnvifServer.DeviceIo.GetAudioSourceConfigurationOptionsResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetAudioSourceConfigurationOptions(inValue);
            Any = retVal.Any;
            return retVal.AudioSourceOptions;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetAudioSourceConfigurationOptionsResponse> GetAudioSourceConfigurationOptionsAsync(OnvifServer.DeviceIo.GetAudioSourceConfigurationOptionsRequest request) {
            return base.Channel.GetAudioSourceConfigurationOptionsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetAudioOutputConfigurationOptionsResponse OnvifServer.DeviceIo.DeviceIOPort.GetAudioOutputConfigurationOptions(OnvifServer.DeviceIo.GetAudioOutputConfigurationOptionsRequest request) {
            return base.Channel.GetAudioOutputConfigurationOptions(request);
        }
        
        public OnvifServer.DeviceIo.AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(string AudioOutputToken, ref System.Xml.XmlElement[] Any) {
            OnvifServer.DeviceIo.GetAudioOutputConfigurationOptionsRequest inValue = new OnvifServer.DeviceIo.GetAudioOutputConfigurationOptionsRequest();
            inValue.AudioOutputToken = AudioOutputToken;
            inValue.Any = Any;
            OnvifServer.DeviceIo.GetAudioOutputConfigurationOptionsResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetAudioOutputConfigurationOptions(inValue);
            Any = retVal.Any;
            return retVal.AudioOutputOptions;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetAudioOutputConfigurationOptionsResponse> GetAudioOutputConfigurationOptionsAsync(OnvifServer.DeviceIo.GetAudioOutputConfigurationOptionsRequest request) {
            return base.Channel.GetAudioOutputConfigurationOptionsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetRelayOutputsResponse OnvifServer.DeviceIo.DeviceIOPort.GetRelayOutputs(OnvifServer.DeviceIo.GetRelayOutputsRequest request) {
            return base.Channel.GetRelayOutputs(request);
        }
        
        public OnvifServer.DeviceIo.RelayOutput[] GetRelayOutputs() {
            OnvifServer.DeviceIo.GetRelayOutputsRequest inValue = new OnvifServer.DeviceIo.GetRelayOutputsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetRelayOutputs(inValue).RelayOutputs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetRelayOutputsResponse> OnvifServer.DeviceIo.DeviceIOPort.GetRelayOutputsAsync(OnvifServer.DeviceIo.GetRelayOutputsRequest request) {
            return base.Channel.GetRelayOutputsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetRelayOutputsResponse> GetRelayOutputsAsync() {
            OnvifServer.DeviceIo.GetRelayOutputsRequest inValue = new OnvifServer.DeviceIo.GetRelayOutputsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetRelayOutputsAsync(inValue);
        }
        
        public void SetRelayOutputSettings(OnvifServer.DeviceIo.RelayOutput RelayOutput) {
            base.Channel.SetRelayOutputSettings(RelayOutput);
        }
        
        public System.Threading.Tasks.Task SetRelayOutputSettingsAsync(OnvifServer.DeviceIo.RelayOutput RelayOutput) {
            return base.Channel.SetRelayOutputSettingsAsync(RelayOutput);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.SetRelayOutputStateResponse OnvifServer.DeviceIo.DeviceIOPort.SetRelayOutputState(OnvifServer.DeviceIo.SetRelayOutputStateRequest request) {
            return base.Channel.SetRelayOutputState(request);
        }
        
        public void SetRelayOutputState(string RelayOutputToken, OnvifServer.DeviceIo.RelayLogicalState LogicalState) {
            OnvifServer.DeviceIo.SetRelayOutputStateRequest inValue = new OnvifServer.DeviceIo.SetRelayOutputStateRequest();
            inValue.RelayOutputToken = RelayOutputToken;
            inValue.LogicalState = LogicalState;
            ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SetRelayOutputState(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.SetRelayOutputStateResponse> OnvifServer.DeviceIo.DeviceIOPort.SetRelayOutputStateAsync(OnvifServer.DeviceIo.SetRelayOutputStateRequest request) {
            return base.Channel.SetRelayOutputStateAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SetRelayOutputStateResponse> SetRelayOutputStateAsync(string RelayOutputToken, OnvifServer.DeviceIo.RelayLogicalState LogicalState) {
            OnvifServer.DeviceIo.SetRelayOutputStateRequest inValue = new OnvifServer.DeviceIo.SetRelayOutputStateRequest();
            inValue.RelayOutputToken = RelayOutputToken;
            inValue.LogicalState = LogicalState;
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SetRelayOutputStateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetDigitalInputsResponse OnvifServer.DeviceIo.DeviceIOPort.GetDigitalInputs(OnvifServer.DeviceIo.GetDigitalInputsRequest request) {
            return base.Channel.GetDigitalInputs(request);
        }
        
        public OnvifServer.DeviceIo.DigitalInput[] GetDigitalInputs() {
            OnvifServer.DeviceIo.GetDigitalInputsRequest inValue = new OnvifServer.DeviceIo.GetDigitalInputsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetDigitalInputs(inValue).DigitalInputs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetDigitalInputsResponse> OnvifServer.DeviceIo.DeviceIOPort.GetDigitalInputsAsync(OnvifServer.DeviceIo.GetDigitalInputsRequest request) {
            return base.Channel.GetDigitalInputsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetDigitalInputsResponse> GetDigitalInputsAsync() {
            OnvifServer.DeviceIo.GetDigitalInputsRequest inValue = new OnvifServer.DeviceIo.GetDigitalInputsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetDigitalInputsAsync(inValue);
        }
        
        public OnvifServer.DeviceIo.DigitalInputConfigurationOptions GetDigitalInputConfigurationOptions(string Token) {
            return base.Channel.GetDigitalInputConfigurationOptions(Token);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.DigitalInputConfigurationOptions> GetDigitalInputConfigurationOptionsAsync(string Token) {
            return base.Channel.GetDigitalInputConfigurationOptionsAsync(Token);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.SetDigitalInputConfigurationsResponse OnvifServer.DeviceIo.DeviceIOPort.SetDigitalInputConfigurations(OnvifServer.DeviceIo.SetDigitalInputConfigurationsRequest request) {
            return base.Channel.SetDigitalInputConfigurations(request);
        }
        
        public void SetDigitalInputConfigurations(OnvifServer.DeviceIo.DigitalInput[] DigitalInputs) {
            OnvifServer.DeviceIo.SetDigitalInputConfigurationsRequest inValue = new OnvifServer.DeviceIo.SetDigitalInputConfigurationsRequest();
            inValue.DigitalInputs = DigitalInputs;
            ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SetDigitalInputConfigurations(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.SetDigitalInputConfigurationsResponse> OnvifServer.DeviceIo.DeviceIOPort.SetDigitalInputConfigurationsAsync(OnvifServer.DeviceIo.SetDigitalInputConfigurationsRequest request) {
            return base.Channel.SetDigitalInputConfigurationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SetDigitalInputConfigurationsResponse> SetDigitalInputConfigurationsAsync(OnvifServer.DeviceIo.DigitalInput[] DigitalInputs) {
            OnvifServer.DeviceIo.SetDigitalInputConfigurationsRequest inValue = new OnvifServer.DeviceIo.SetDigitalInputConfigurationsRequest();
            inValue.DigitalInputs = DigitalInputs;
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SetDigitalInputConfigurationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.GetSerialPortsResponse OnvifServer.DeviceIo.DeviceIOPort.GetSerialPorts(OnvifServer.DeviceIo.GetSerialPortsRequest request) {
            return base.Channel.GetSerialPorts(request);
        }
        
        public OnvifServer.DeviceIo.SerialPort[] GetSerialPorts() {
            OnvifServer.DeviceIo.GetSerialPortsRequest inValue = new OnvifServer.DeviceIo.GetSerialPortsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetSerialPorts(inValue).SerialPort;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetSerialPortsResponse> OnvifServer.DeviceIo.DeviceIOPort.GetSerialPortsAsync(OnvifServer.DeviceIo.GetSerialPortsRequest request) {
            return base.Channel.GetSerialPortsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.GetSerialPortsResponse> GetSerialPortsAsync() {
            OnvifServer.DeviceIo.GetSerialPortsRequest inValue = new OnvifServer.DeviceIo.GetSerialPortsRequest();
            return ((OnvifServer.DeviceIo.DeviceIOPort)(this)).GetSerialPortsAsync(inValue);
        }
        
        public OnvifServer.DeviceIo.SerialPortConfiguration GetSerialPortConfiguration(string SerialPortToken) {
            return base.Channel.GetSerialPortConfiguration(SerialPortToken);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SerialPortConfiguration> GetSerialPortConfigurationAsync(string SerialPortToken) {
            return base.Channel.GetSerialPortConfigurationAsync(SerialPortToken);
        }
        
        public void SetSerialPortConfiguration(OnvifServer.DeviceIo.SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance) {
            base.Channel.SetSerialPortConfiguration(SerialPortConfiguration, ForcePersistance);
        }
        
        public System.Threading.Tasks.Task SetSerialPortConfigurationAsync(OnvifServer.DeviceIo.SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance) {
            return base.Channel.SetSerialPortConfigurationAsync(SerialPortConfiguration, ForcePersistance);
        }
        
        public OnvifServer.DeviceIo.SerialPortConfigurationOptions GetSerialPortConfigurationOptions(string SerialPortToken) {
            return base.Channel.GetSerialPortConfigurationOptions(SerialPortToken);
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SerialPortConfigurationOptions> GetSerialPortConfigurationOptionsAsync(string SerialPortToken) {
            return base.Channel.GetSerialPortConfigurationOptionsAsync(SerialPortToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OnvifServer.DeviceIo.SendReceiveSerialCommandResponse OnvifServer.DeviceIo.DeviceIOPort.SendReceiveSerialCommand(OnvifServer.DeviceIo.SendReceiveSerialCommandRequest request) {
            return base.Channel.SendReceiveSerialCommand(request);
        }
        
        public void SendReceiveSerialCommand(string Token, ref OnvifServer.DeviceIo.SerialData SerialData, string TimeOut, string DataLength, string Delimiter) {
            OnvifServer.DeviceIo.SendReceiveSerialCommandRequest inValue = new OnvifServer.DeviceIo.SendReceiveSerialCommandRequest();
            inValue.Token = Token;
            inValue.SerialData = SerialData;
            inValue.TimeOut = TimeOut;
            inValue.DataLength = DataLength;
            inValue.Delimiter = Delimiter;
            OnvifServer.DeviceIo.SendReceiveSerialCommandResponse retVal = ((OnvifServer.DeviceIo.DeviceIOPort)(this)).SendReceiveSerialCommand(inValue);
            SerialData = retVal.SerialData;
        }
        
        public System.Threading.Tasks.Task<OnvifServer.DeviceIo.SendReceiveSerialCommandResponse> SendReceiveSerialCommandAsync(OnvifServer.DeviceIo.SendReceiveSerialCommandRequest request) {
            return base.Channel.SendReceiveSerialCommandAsync(request);
        }
    }
#endif
}
