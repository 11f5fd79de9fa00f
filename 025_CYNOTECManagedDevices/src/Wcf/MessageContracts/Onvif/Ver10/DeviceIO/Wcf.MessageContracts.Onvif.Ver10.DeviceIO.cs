namespace Wcf.MessageContracts.Onvif.Ver10.DeviceIO {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using Wcf.MessageContracts.Onvif.Ver20.Imaging;
    using Wcf.MessageContracts.Onvif.Ver20.Media;
    using Wcf.MessageContracts.Onvif.Ver20.PTZ;
    using Wcf.MessageContracts.Onvif.Ver20.Analytics;
    using Wcf.MessageContracts.Onvif.Ver20.Security;
    using Wcf.MessageContracts.Onvif.Ver20.TT;
    using Wcf.MessageContracts.Onvif.Ver10.Events.Wsdl;
    using Wcf.MessageContracts.Onvif.Services;
    using Wcf.MessageContracts.Onvif.Ver10.Schema;
    using Wcf.MessageContracts.Onvif.Ver10.DeviceIOService;
    using Wcf.MessageContracts.Onvif.Ver10.ExtensionService;
    using Wcf.MessageContracts.Onvif.Ver20.Imaging.Events;
    using Wcf.MessageContracts.Onvif.Ver20.PTZ.Events;
    using Wcf.MessageContracts.Onvif.Ver20.TT.Events;
    using Wcf.MessageContracts.Onvif.Ver20.Device;
    using Wcf.MessageContracts.Onvif.Ver20.Media.Events;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeviceEntity))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConfigurationEntity))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Get))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities1))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities2))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VideoSourceMode))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities3))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecordingOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities4))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities5))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities6))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConfigOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MetadataInfo))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities7))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ImagingPreset))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities21))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ConfigurationRef))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaProfile))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GetConfiguration))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SetConfigurationResponse))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EncoderInstanceInfo))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StartStopMulticastStreaming))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VideoSourceMode1))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Mask))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MaskOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities8))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MetadataStream))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributedAnyType))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProblemActionType))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseFaultType))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExtensibleDocumented))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QueryExpressionType1))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SubscriptionPolicyType))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AnyHolder))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Profile))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VideoEncoderConfigurationOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VideoEncoder2ConfigurationOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AudioEncoder2ConfigurationOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MetadataConfigurationOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaUri))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CertificateGenerationParameters))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericEapPwdConfigurationExtension))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PresetTour))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PTZPresetTourOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ImagingStatus20))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ImagingOptions20))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MoveOptions20))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Message))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MessageDescription))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SupportedRules))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SupportedAnalyticsModules))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PolygonConfiguration))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PolylineArrayConfiguration))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MotionExpressionConfiguration))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CellLayout))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PaneConfiguration))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CodingCapabilities))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LayoutOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Receiver))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReceiverStateInformation))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecordingSummary))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SearchScope))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PTZPositionFilter))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MetadataFilter))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FindRecordingResultList))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FindEventResultList))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FindPTZPositionResultList))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FindMetadataResultList))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MediaAttributes))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GetRecordingsResponseItem))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RecordingJobStateInformation))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GetRecordingJobsResponseItem))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReplayConfiguration))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AnalyticsStateInformation))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActionEngineEventPayload))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AudioClassDescriptor))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ProfileStatus))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OSDConfigurationOptions))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ArrayOfFileProgress))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StorageReferencePath))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NotUnderstoodType))]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", ConfigurationName = "Wcf.MessageContracts.Onvif.Ver10.DeviceIO.DeviceIOPort")]
    public interface DeviceIOPort {
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetServiceCapabilities", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetServiceCapabilitiesResponse GetServiceCapabilities(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetServiceCapabilitiesRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetServiceCapabilities", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetServiceCapabilitiesResponse> GetServiceCapabilitiesAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetServiceCapabilitiesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetRelayOutputOptionsRequest) of message GetRelayOutputOptionsRequest does not match the default value (GetRelayOutputOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputOptions", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputOptionsResponse GetRelayOutputOptions(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetRelayOutputOptionsRequest) of message GetRelayOutputOptionsRequest does not match the default value (GetRelayOutputOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputOptions", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputOptionsResponse> GetRelayOutputOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioSourcesRequest) of message GetAudioSourcesRequest does not match the default value (GetAudioSources)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSources", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourcesResponse GetAudioSources(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourcesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioSourcesRequest) of message GetAudioSourcesRequest does not match the default value (GetAudioSources)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSources", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourcesResponse> GetAudioSourcesAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourcesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioOutputsRequest) of message GetAudioOutputsRequest does not match the default value (GetAudioOutputs)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputs", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputsResponse GetAudioOutputs(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioOutputsRequest) of message GetAudioOutputsRequest does not match the default value (GetAudioOutputs)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputs", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputsResponse> GetAudioOutputsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoSourcesRequest) of message GetVideoSourcesRequest does not match the default value (GetVideoSources)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSources", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourcesResponse GetVideoSources(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourcesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoSourcesRequest) of message GetVideoSourcesRequest does not match the default value (GetVideoSources)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSources", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourcesResponse> GetVideoSourcesAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourcesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoOutputsRequest) of message GetVideoOutputsRequest does not match the default value (GetVideoOutputs)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputs", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputsResponse GetVideoOutputs(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoOutputsRequest) of message GetVideoOutputsRequest does not match the default value (GetVideoOutputs)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputs", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputsResponse> GetVideoOutputsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoSourceConfigurationRequest) of message GetVideoSourceConfigurationRequest does not match the default value (GetVideoSourceConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSourceConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourceConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoSourceConfigurationRequest) of message GetVideoSourceConfigurationRequest does not match the default value (GetVideoSourceConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSourceConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourceConfigurationResponse> GetVideoSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourceConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoOutputConfigurationRequest) of message GetVideoOutputConfigurationRequest does not match the default value (GetVideoOutputConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputConfigurationResponse GetVideoOutputConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoOutputConfigurationRequest) of message GetVideoOutputConfigurationRequest does not match the default value (GetVideoOutputConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputConfigurationResponse> GetVideoOutputConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioSourceConfigurationRequest) of message GetAudioSourceConfigurationRequest does not match the default value (GetAudioSourceConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSourceConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourceConfigurationResponse GetAudioSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourceConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioSourceConfigurationRequest) of message GetAudioSourceConfigurationRequest does not match the default value (GetAudioSourceConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSourceConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourceConfigurationResponse> GetAudioSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourceConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioOutputConfigurationRequest) of message GetAudioOutputConfigurationRequest does not match the default value (GetAudioOutputConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputConfigurationResponse GetAudioOutputConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioOutputConfigurationRequest) of message GetAudioOutputConfigurationRequest does not match the default value (GetAudioOutputConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputConfigurationResponse> GetAudioOutputConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetVideoSourceConfigurationRequest) of message SetVideoSourceConfigurationRequest does not match the default value (SetVideoSourceConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetVideoSourceConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetVideoSourceConfigurationResponse SetVideoSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetVideoSourceConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetVideoSourceConfigurationRequest) of message SetVideoSourceConfigurationRequest does not match the default value (SetVideoSourceConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetVideoSourceConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetVideoSourceConfigurationResponse> SetVideoSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetVideoSourceConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetVideoOutputConfigurationRequest) of message SetVideoOutputConfigurationRequest does not match the default value (SetVideoOutputConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetVideoOutputConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetVideoOutputConfigurationResponse SetVideoOutputConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetVideoOutputConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetVideoOutputConfigurationRequest) of message SetVideoOutputConfigurationRequest does not match the default value (SetVideoOutputConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetVideoOutputConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetVideoOutputConfigurationResponse> SetVideoOutputConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetVideoOutputConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetAudioSourceConfigurationRequest) of message SetAudioSourceConfigurationRequest does not match the default value (SetAudioSourceConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetAudioSourceConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetAudioSourceConfigurationResponse SetAudioSourceConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetAudioSourceConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetAudioSourceConfigurationRequest) of message SetAudioSourceConfigurationRequest does not match the default value (SetAudioSourceConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetAudioSourceConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetAudioSourceConfigurationResponse> SetAudioSourceConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetAudioSourceConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetAudioOutputConfigurationRequest) of message SetAudioOutputConfigurationRequest does not match the default value (SetAudioOutputConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetAudioOutputConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetAudioOutputConfigurationResponse SetAudioOutputConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetAudioOutputConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetAudioOutputConfigurationRequest) of message SetAudioOutputConfigurationRequest does not match the default value (SetAudioOutputConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetAudioOutputConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetAudioOutputConfigurationResponse> SetAudioOutputConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetAudioOutputConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoSourceConfigurationOptionsRequest) of message GetVideoSourceConfigurationOptionsRequest does not match the default value (GetVideoSourceConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSourceConfigurationOptions", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourceConfigurationOptionsResponse GetVideoSourceConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourceConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoSourceConfigurationOptionsRequest) of message GetVideoSourceConfigurationOptionsRequest does not match the default value (GetVideoSourceConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSourceConfigurationOptions", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourceConfigurationOptionsResponse> GetVideoSourceConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoSourceConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoOutputConfigurationOptionsRequest) of message GetVideoOutputConfigurationOptionsRequest does not match the default value (GetVideoOutputConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputConfigurationOptions", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputConfigurationOptionsResponse GetVideoOutputConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetVideoOutputConfigurationOptionsRequest) of message GetVideoOutputConfigurationOptionsRequest does not match the default value (GetVideoOutputConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetVideoOutputConfigurationOptions", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputConfigurationOptionsResponse> GetVideoOutputConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetVideoOutputConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioSourceConfigurationOptionsRequest) of message GetAudioSourceConfigurationOptionsRequest does not match the default value (GetAudioSourceConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSourceConfigurationOptions", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourceConfigurationOptionsResponse GetAudioSourceConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourceConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioSourceConfigurationOptionsRequest) of message GetAudioSourceConfigurationOptionsRequest does not match the default value (GetAudioSourceConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSourceConfigurationOptions", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourceConfigurationOptionsResponse> GetAudioSourceConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioSourceConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioOutputConfigurationOptionsRequest) of message GetAudioOutputConfigurationOptionsRequest does not match the default value (GetAudioOutputConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputConfigurationOptions", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputConfigurationOptionsResponse GetAudioOutputConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetAudioOutputConfigurationOptionsRequest) of message GetAudioOutputConfigurationOptionsRequest does not match the default value (GetAudioOutputConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputConfigurationOptions", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputConfigurationOptionsResponse> GetAudioOutputConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetAudioOutputConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetRelayOutputsRequest) of message GetRelayOutputsRequest does not match the default value (GetRelayOutputs)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputs", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputsResponse GetRelayOutputs(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetRelayOutputsRequest) of message GetRelayOutputsRequest does not match the default value (GetRelayOutputs)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputs", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputsResponse> GetRelayOutputsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetRelayOutputsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetRelayOutputSettingsRequest) of message SetRelayOutputSettingsRequest does not match the default value (SetRelayOutputSettings)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetRelayOutputSettings", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputSettingsResponse SetRelayOutputSettings(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputSettingsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetRelayOutputSettingsRequest) of message SetRelayOutputSettingsRequest does not match the default value (SetRelayOutputSettings)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetRelayOutputSettings", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputSettingsResponse> SetRelayOutputSettingsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputSettingsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetRelayOutputStateRequest) of message SetRelayOutputStateRequest does not match the default value (SetRelayOutputState)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetRelayOutputState", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputStateResponse SetRelayOutputState(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputStateRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetRelayOutputStateRequest) of message SetRelayOutputStateRequest does not match the default value (SetRelayOutputState)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetRelayOutputState", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputStateResponse> SetRelayOutputStateAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetRelayOutputStateRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetDigitalInputsRequest) of message GetDigitalInputsRequest does not match the default value (GetDigitalInputs)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputs", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputsResponse GetDigitalInputs(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetDigitalInputsRequest) of message GetDigitalInputsRequest does not match the default value (GetDigitalInputs)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputs", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputsResponse> GetDigitalInputsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetDigitalInputConfigurationOptionsRequest) of message GetDigitalInputConfigurationOptionsRequest does not match the default value (GetDigitalInputConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputConfigurationOptions", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputConfigurationOptionsResponse GetDigitalInputConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetDigitalInputConfigurationOptionsRequest) of message GetDigitalInputConfigurationOptionsRequest does not match the default value (GetDigitalInputConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputConfigurationOptions", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputConfigurationOptionsResponse> GetDigitalInputConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetDigitalInputConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetDigitalInputConfigurationsRequest) of message SetDigitalInputConfigurationsRequest does not match the default value (SetDigitalInputConfigurations)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetDigitalInputConfigurations", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetDigitalInputConfigurationsResponse SetDigitalInputConfigurations(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetDigitalInputConfigurationsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetDigitalInputConfigurationsRequest) of message SetDigitalInputConfigurationsRequest does not match the default value (SetDigitalInputConfigurations)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetDigitalInputConfigurations", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetDigitalInputConfigurationsResponse> SetDigitalInputConfigurationsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetDigitalInputConfigurationsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetSerialPortsRequest) of message GetSerialPortsRequest does not match the default value (GetSerialPorts)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPorts", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortsResponse GetSerialPorts(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetSerialPortsRequest) of message GetSerialPortsRequest does not match the default value (GetSerialPorts)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPorts", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortsResponse> GetSerialPortsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetSerialPortConfigurationsRequest) of message GetSerialPortConfigurationRequest does not match the default value (GetSerialPortConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPortConfigurations", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortConfigurationResponse GetSerialPortConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetSerialPortConfigurationsRequest) of message GetSerialPortConfigurationRequest does not match the default value (GetSerialPortConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPortConfigurations", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortConfigurationResponse> GetSerialPortConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetSerialPortConfigurationRequest) of message SetSerialPortConfigurationRequest does not match the default value (SetSerialPortConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetSerialPortConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetSerialPortConfigurationResponse SetSerialPortConfiguration(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetSerialPortConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SetSerialPortConfigurationRequest) of message SetSerialPortConfigurationRequest does not match the default value (SetSerialPortConfiguration)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SetSerialPortConfiguration", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetSerialPortConfigurationResponse> SetSerialPortConfigurationAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SetSerialPortConfigurationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetSerialPortConfigurationOptionsRequest) of message GetSerialPortConfigurationOptionsRequest does not match the default value (GetSerialPortConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPortConfigurationOptions", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortConfigurationOptionsResponse GetSerialPortConfigurationOptions(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetSerialPortConfigurationOptionsRequest) of message GetSerialPortConfigurationOptionsRequest does not match the default value (GetSerialPortConfigurationOptions)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/GetSerialPortConfigurationOptions", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortConfigurationOptionsResponse> GetSerialPortConfigurationOptionsAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.GetSerialPortConfigurationOptionsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SendReceiveSerialCommandRequest) of message SendReceiveSerialCommandRequest does not match the default value (SendReceiveSerialCommand)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SendReceiveSerialCommand", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SendReceiveSerialCommandResponse SendReceiveSerialCommand(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SendReceiveSerialCommandRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SendReceiveSerialCommandRequest) of message SendReceiveSerialCommandRequest does not match the default value (SendReceiveSerialCommand)
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.onvif.org/ver10/deviceio/wsdl/SendReceiveSerialCommand", ReplyAction = "*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SendReceiveSerialCommandResponse> SendReceiveSerialCommandAsync(Wcf.MessageContracts.Onvif.Ver10.DeviceIO.SendReceiveSerialCommandRequest request);
    }
}
