#pragma warning disable 1591

namespace Wcf.MessageContracts.Onvif {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum OSDType {
        
        /// <remarks/>
        Text,
        
        /// <remarks/>
        Image,
        
        /// <remarks/>
        Extended,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum PTZPresetTourDirection {
        
        /// <remarks/>
        Forward,
        
        /// <remarks/>
        Backward,
        
        /// <remarks/>
        Extended,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum PTZPresetTourOperation {
        
        /// <remarks/>
        Start,
        
        /// <remarks/>
        Stop,
        
        /// <remarks/>
        Pause,
        
        /// <remarks/>
        Extended,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum PTZPresetTourState {
        
        /// <remarks/>
        Idle,
        
        /// <remarks/>
        Touring,
        
        /// <remarks/>
        Paused,
        
        /// <remarks/>
        Extended,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
    public enum ParityBit {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Even,
        
        /// <remarks/>
        Odd,
        
        /// <remarks/>
        Mark,
        
        /// <remarks/>
        Space,
        
        /// <remarks/>
        Extended,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="Wcf.MessageContracts.Onvif.NotificationProducer")]
    public interface NotificationProducer
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(ResourceUnknownFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="InvalidFilterFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(TopicExpressionDialectUnknownFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="TopicExpressionDialectUnknownFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidTopicExpressionFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="InvalidTopicExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(TopicNotSupportedFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="TopicNotSupportedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidProducerPropertiesExpressionFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="InvalidProducerPropertiesExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidMessageContentExpressionFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="InvalidMessageContentExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(UnacceptableInitialTerminationTimeFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="UnacceptableInitialTerminationTimeFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(UnrecognizedPolicyRequestFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="UnrecognizedPolicyRequestFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(UnsupportedPolicyRequestFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="UnsupportedPolicyRequestFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(NotifyMessageNotSupportedFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="NotifyMessageNotSupportedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(SubscribeCreationFailedFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", Name="SubscribeCreationFailedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownType(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownType(typeof(StorageReferencePath))]
        [System.ServiceModel.ServiceKnownType(typeof(ArrayOfFileProgress))]
        [System.ServiceModel.ServiceKnownType(typeof(OSDConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(ProfileStatus))]
        [System.ServiceModel.ServiceKnownType(typeof(AudioClassDescriptor))]
        [System.ServiceModel.ServiceKnownType(typeof(ActionEngineEventPayload))]
        [System.ServiceModel.ServiceKnownType(typeof(AnalyticsStateInformation))]
        [System.ServiceModel.ServiceKnownType(typeof(ReplayConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(GetRecordingJobsResponseItem))]
        [System.ServiceModel.ServiceKnownType(typeof(RecordingJobStateInformation))]
        [System.ServiceModel.ServiceKnownType(typeof(GetRecordingsResponseItem))]
        [System.ServiceModel.ServiceKnownType(typeof(MediaAttributes))]
        [System.ServiceModel.ServiceKnownType(typeof(FindMetadataResultList))]
        [System.ServiceModel.ServiceKnownType(typeof(FindPTZPositionResultList))]
        [System.ServiceModel.ServiceKnownType(typeof(FindEventResultList))]
        [System.ServiceModel.ServiceKnownType(typeof(FindRecordingResultList))]
        [System.ServiceModel.ServiceKnownType(typeof(MetadataFilter))]
        [System.ServiceModel.ServiceKnownType(typeof(PTZPositionFilter))]
        [System.ServiceModel.ServiceKnownType(typeof(SearchScope))]
        [System.ServiceModel.ServiceKnownType(typeof(RecordingSummary))]
        [System.ServiceModel.ServiceKnownType(typeof(ReceiverStateInformation))]
        [System.ServiceModel.ServiceKnownType(typeof(Receiver))]
        [System.ServiceModel.ServiceKnownType(typeof(LayoutOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(CodingCapabilities))]
        [System.ServiceModel.ServiceKnownType(typeof(PaneConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(CellLayout))]
        [System.ServiceModel.ServiceKnownType(typeof(MotionExpressionConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(PolylineArrayConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(PolygonConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(SupportedAnalyticsModules))]
        [System.ServiceModel.ServiceKnownType(typeof(SupportedRules))]
        [System.ServiceModel.ServiceKnownType(typeof(MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Message))]
        [System.ServiceModel.ServiceKnownType(typeof(MoveOptions20))]
        [System.ServiceModel.ServiceKnownType(typeof(ImagingOptions20))]
        [System.ServiceModel.ServiceKnownType(typeof(ImagingStatus20))]
        [System.ServiceModel.ServiceKnownType(typeof(PTZPresetTourOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(PresetTour))]
        [System.ServiceModel.ServiceKnownType(typeof(GenericEapPwdConfigurationExtension))]
        [System.ServiceModel.ServiceKnownType(typeof(CertificateGenerationParameters))]
        [System.ServiceModel.ServiceKnownType(typeof(MediaUri))]
        [System.ServiceModel.ServiceKnownType(typeof(MetadataConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(AudioEncoder2ConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(VideoEncoder2ConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(VideoEncoderConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(Profile))]
        [System.ServiceModel.ServiceKnownType(typeof(AnyHolder))]
        [System.ServiceModel.ServiceKnownType(typeof(SubscriptionPolicyType))]
        [System.ServiceModel.ServiceKnownType(typeof(QueryExpressionType1))]
        [System.ServiceModel.ServiceKnownType(typeof(ExtensibleDocumented))]
        [System.ServiceModel.ServiceKnownType(typeof(BaseFaultType))]
        [System.ServiceModel.ServiceKnownType(typeof(ProblemActionType))]
        [System.ServiceModel.ServiceKnownType(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownType(typeof(MetadataStream))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities8))]
        [System.ServiceModel.ServiceKnownType(typeof(MaskOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(Mask))]
        [System.ServiceModel.ServiceKnownType(typeof(VideoSourceMode1))]
        [System.ServiceModel.ServiceKnownType(typeof(StartStopMulticastStreaming))]
        [System.ServiceModel.ServiceKnownType(typeof(EncoderInstanceInfo))]
        [System.ServiceModel.ServiceKnownType(typeof(SetConfigurationResponse))]
        [System.ServiceModel.ServiceKnownType(typeof(GetConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(MediaProfile))]
        [System.ServiceModel.ServiceKnownType(typeof(ConfigurationRef))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities21))]
        [System.ServiceModel.ServiceKnownType(typeof(ImagingPreset))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities7))]
        [System.ServiceModel.ServiceKnownType(typeof(MetadataInfo))]
        [System.ServiceModel.ServiceKnownType(typeof(ConfigOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities6))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities5))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities4))]
        [System.ServiceModel.ServiceKnownType(typeof(RecordingOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities3))]
        [System.ServiceModel.ServiceKnownType(typeof(VideoSourceMode))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities2))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities1))]
        [System.ServiceModel.ServiceKnownType(typeof(Get))]
        [System.ServiceModel.ServiceKnownType(typeof(ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(DeviceEntity))]
        SubscribeResponse1 Subscribe(SubscribeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/SubscribeRequest", ReplyAction="*")]
        System.Threading.Tasks.Task<SubscribeResponse1> SubscribeAsync(SubscribeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(ResourceUnknownFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(TopicExpressionDialectUnknownFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", Name="TopicExpressionDialectUnknownFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidTopicExpressionFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", Name="InvalidTopicExpressionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(TopicNotSupportedFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", Name="TopicNotSupportedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(NoCurrentMessageOnTopicFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", Name="NoCurrentMessageOnTopicFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(MultipleTopicsSpecifiedFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", Name="MultipleTopicsSpecifiedFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownType(typeof(NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownType(typeof(StorageReferencePath))]
        [System.ServiceModel.ServiceKnownType(typeof(ArrayOfFileProgress))]
        [System.ServiceModel.ServiceKnownType(typeof(OSDConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(ProfileStatus))]
        [System.ServiceModel.ServiceKnownType(typeof(AudioClassDescriptor))]
        [System.ServiceModel.ServiceKnownType(typeof(ActionEngineEventPayload))]
        [System.ServiceModel.ServiceKnownType(typeof(AnalyticsStateInformation))]
        [System.ServiceModel.ServiceKnownType(typeof(ReplayConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(GetRecordingJobsResponseItem))]
        [System.ServiceModel.ServiceKnownType(typeof(RecordingJobStateInformation))]
        [System.ServiceModel.ServiceKnownType(typeof(GetRecordingsResponseItem))]
        [System.ServiceModel.ServiceKnownType(typeof(MediaAttributes))]
        [System.ServiceModel.ServiceKnownType(typeof(FindMetadataResultList))]
        [System.ServiceModel.ServiceKnownType(typeof(FindPTZPositionResultList))]
        [System.ServiceModel.ServiceKnownType(typeof(FindEventResultList))]
        [System.ServiceModel.ServiceKnownType(typeof(FindRecordingResultList))]
        [System.ServiceModel.ServiceKnownType(typeof(MetadataFilter))]
        [System.ServiceModel.ServiceKnownType(typeof(PTZPositionFilter))]
        [System.ServiceModel.ServiceKnownType(typeof(SearchScope))]
        [System.ServiceModel.ServiceKnownType(typeof(RecordingSummary))]
        [System.ServiceModel.ServiceKnownType(typeof(ReceiverStateInformation))]
        [System.ServiceModel.ServiceKnownType(typeof(Receiver))]
        [System.ServiceModel.ServiceKnownType(typeof(LayoutOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(CodingCapabilities))]
        [System.ServiceModel.ServiceKnownType(typeof(PaneConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(CellLayout))]
        [System.ServiceModel.ServiceKnownType(typeof(MotionExpressionConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(PolylineArrayConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(PolygonConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(SupportedAnalyticsModules))]
        [System.ServiceModel.ServiceKnownType(typeof(SupportedRules))]
        [System.ServiceModel.ServiceKnownType(typeof(MessageDescription))]
        [System.ServiceModel.ServiceKnownType(typeof(Message))]
        [System.ServiceModel.ServiceKnownType(typeof(MoveOptions20))]
        [System.ServiceModel.ServiceKnownType(typeof(ImagingOptions20))]
        [System.ServiceModel.ServiceKnownType(typeof(ImagingStatus20))]
        [System.ServiceModel.ServiceKnownType(typeof(PTZPresetTourOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(PresetTour))]
        [System.ServiceModel.ServiceKnownType(typeof(GenericEapPwdConfigurationExtension))]
        [System.ServiceModel.ServiceKnownType(typeof(CertificateGenerationParameters))]
        [System.ServiceModel.ServiceKnownType(typeof(MediaUri))]
        [System.ServiceModel.ServiceKnownType(typeof(MetadataConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(AudioEncoder2ConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(VideoEncoder2ConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(VideoEncoderConfigurationOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(Profile))]
        [System.ServiceModel.ServiceKnownType(typeof(AnyHolder))]
        [System.ServiceModel.ServiceKnownType(typeof(SubscriptionPolicyType))]
        [System.ServiceModel.ServiceKnownType(typeof(QueryExpressionType1))]
        [System.ServiceModel.ServiceKnownType(typeof(ExtensibleDocumented))]
        [System.ServiceModel.ServiceKnownType(typeof(BaseFaultType))]
        [System.ServiceModel.ServiceKnownType(typeof(ProblemActionType))]
        [System.ServiceModel.ServiceKnownType(typeof(AttributedAnyType))]
        [System.ServiceModel.ServiceKnownType(typeof(MetadataStream))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities8))]
        [System.ServiceModel.ServiceKnownType(typeof(MaskOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(Mask))]
        [System.ServiceModel.ServiceKnownType(typeof(VideoSourceMode1))]
        [System.ServiceModel.ServiceKnownType(typeof(StartStopMulticastStreaming))]
        [System.ServiceModel.ServiceKnownType(typeof(EncoderInstanceInfo))]
        [System.ServiceModel.ServiceKnownType(typeof(SetConfigurationResponse))]
        [System.ServiceModel.ServiceKnownType(typeof(GetConfiguration))]
        [System.ServiceModel.ServiceKnownType(typeof(MediaProfile))]
        [System.ServiceModel.ServiceKnownType(typeof(ConfigurationRef))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities21))]
        [System.ServiceModel.ServiceKnownType(typeof(ImagingPreset))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities7))]
        [System.ServiceModel.ServiceKnownType(typeof(MetadataInfo))]
        [System.ServiceModel.ServiceKnownType(typeof(ConfigOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities6))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities5))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities4))]
        [System.ServiceModel.ServiceKnownType(typeof(RecordingOptions))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities3))]
        [System.ServiceModel.ServiceKnownType(typeof(VideoSourceMode))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities2))]
        [System.ServiceModel.ServiceKnownType(typeof(Capabilities1))]
        [System.ServiceModel.ServiceKnownType(typeof(Get))]
        [System.ServiceModel.ServiceKnownType(typeof(ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownType(typeof(DeviceEntity))]
        GetCurrentMessageResponse1 GetCurrentMessage(GetCurrentMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/NotificationProducer/GetCurrentMessageRequest", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCurrentMessageResponse1> GetCurrentMessageAsync(GetCurrentMessageRequest request);
    }
}

#pragma warning restore 1591
