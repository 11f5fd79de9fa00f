namespace Wcf.MessageContracts.Onvif {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum VideoEncoding {
        
        JPEG,
        
        MPEG4,
        
        H264,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum TransportProtocol {
        
        UDP,
        
        TCP,
        
        RTSP,
        
        HTTP,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum UserLevel {
        
        Administrator,
        
        Operator,
        
        User,
        
        Anonymous,
        
        Extended,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public enum UsingMobile {
        
        ByLeftHand,
        
        ByRightHand,
        
        Other,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum TrackType {
        
        Video,
        
        Audio,
        
        Metadata,
        
        Extended,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum WhiteBalanceMode {
        
        AUTO,
        
        MANUAL,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum WideDynamicMode {
        
        OFF,
        
        ON,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum SystemLogType {
        
        System,
        
        Access,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://docs.oasis-open.org/wsn/bw-2", ConfigurationName="Wcf.MessageContracts.Onvif.SubscriptionManager")]
    public interface SubscriptionManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Wcf.MessageContracts.Onvif.ResourceUnknownFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(Wcf.MessageContracts.Onvif.UnacceptableTerminationTimeFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest", Name="UnacceptableTerminationTimeFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.StorageReferencePath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ArrayOfFileProgress))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.OSDConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ProfileStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AudioClassDescriptor))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ActionEngineEventPayload))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AnalyticsStateInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ReplayConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.GetRecordingJobsResponseItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.RecordingJobStateInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.GetRecordingsResponseItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MediaAttributes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.FindMetadataResultList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.FindPTZPositionResultList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.FindEventResultList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.FindRecordingResultList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MetadataFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PTZPositionFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SearchScope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.RecordingSummary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ReceiverStateInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Receiver))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.LayoutOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.CodingCapabilities))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PaneConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.CellLayout))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MotionExpressionConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PolylineArrayConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PolygonConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SupportedAnalyticsModules))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SupportedRules))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Message))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MoveOptions20))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ImagingOptions20))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ImagingStatus20))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PTZPresetTourOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PresetTour))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.GenericEapPwdConfigurationExtension))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.CertificateGenerationParameters))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MediaUri))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MetadataConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AudioEncoder2ConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.VideoEncoder2ConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.VideoEncoderConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AnyHolder))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SubscriptionPolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.QueryExpressionType1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ExtensibleDocumented))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.BaseFaultType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ProblemActionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MetadataStream))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities8))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MaskOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Mask))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.VideoSourceMode1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.StartStopMulticastStreaming))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.EncoderInstanceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SetConfigurationResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.GetConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MediaProfile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ConfigurationRef))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities21))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ImagingPreset))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities7))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MetadataInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ConfigOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities6))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities5))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities4))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.RecordingOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities3))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.VideoSourceMode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities2))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Get))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.DeviceEntity))]
        Wcf.MessageContracts.Onvif.RenewResponse1 Renew(Wcf.MessageContracts.Onvif.RenewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest", ReplyAction="*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.RenewResponse1> RenewAsync(Wcf.MessageContracts.Onvif.RenewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Wcf.MessageContracts.Onvif.ResourceUnknownFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest", Name="ResourceUnknownFault", Namespace="http://docs.oasis-open.org/wsrf/r-2")]
        [System.ServiceModel.FaultContractAttribute(typeof(Wcf.MessageContracts.Onvif.UnableToDestroySubscriptionFaultType), Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest", Name="UnableToDestroySubscriptionFault", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.NotUnderstoodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.StorageReferencePath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ArrayOfFileProgress))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.OSDConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ProfileStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AudioClassDescriptor))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ActionEngineEventPayload))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AnalyticsStateInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ReplayConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.GetRecordingJobsResponseItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.RecordingJobStateInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.GetRecordingsResponseItem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MediaAttributes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.FindMetadataResultList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.FindPTZPositionResultList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.FindEventResultList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.FindRecordingResultList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MetadataFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PTZPositionFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SearchScope))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.RecordingSummary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ReceiverStateInformation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Receiver))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.LayoutOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.CodingCapabilities))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PaneConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.CellLayout))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MotionExpressionConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PolylineArrayConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PolygonConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SupportedAnalyticsModules))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SupportedRules))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MessageDescription))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Message))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MoveOptions20))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ImagingOptions20))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ImagingStatus20))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PTZPresetTourOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.PresetTour))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.GenericEapPwdConfigurationExtension))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.CertificateGenerationParameters))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MediaUri))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MetadataConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AudioEncoder2ConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.VideoEncoder2ConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.VideoEncoderConfigurationOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AnyHolder))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SubscriptionPolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.QueryExpressionType1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ExtensibleDocumented))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.BaseFaultType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ProblemActionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.AttributedAnyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MetadataStream))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities8))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MaskOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Mask))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.VideoSourceMode1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.StartStopMulticastStreaming))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.EncoderInstanceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.SetConfigurationResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.GetConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MediaProfile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ConfigurationRef))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities21))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ImagingPreset))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities7))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.MetadataInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ConfigOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities6))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities5))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities4))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.RecordingOptions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities3))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.VideoSourceMode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities2))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Capabilities1))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.Get))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.ConfigurationEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Wcf.MessageContracts.Onvif.DeviceEntity))]
        Wcf.MessageContracts.Onvif.UnsubscribeResponse1 Unsubscribe(Wcf.MessageContracts.Onvif.UnsubscribeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest", ReplyAction="*")]
        System.Threading.Tasks.Task<Wcf.MessageContracts.Onvif.UnsubscribeResponse1> UnsubscribeAsync(Wcf.MessageContracts.Onvif.UnsubscribeRequest request);
    }
}
