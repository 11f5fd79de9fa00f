namespace Wcf.MessageContracts.Onvif {
    using System;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum PropertyOperation : int {
        
        Initialized = 0,
        
        Deleted = 1,
        
        Changed = 2,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ReceiverMode : int {
        
        AutoConnect = 0,
        
        AlwaysConnect = 1,
        
        NeverConnect = 2,
        
        Unknown = 3,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ReceiverState : int {
        
        NotConnected = 0,
        
        Connecting = 1,
        
        Connected = 2,
        
        Unknown = 3,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum RecordingStatus : int {
        
        Initiated = 0,
        
        Recording = 1,
        
        Stopped = 2,
        
        Removing = 3,
        
        Removed = 4,
        
        Unknown = 5,
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        Initialized = 0,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum RelayIdleState : int {
        
        closed = 0,
        
        open = 1,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum RelayLogicalState : int {
        
        active = 0,
        
        inactive = 1,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum RelayMode : int {
        
        Monostable = 0,
        
        Bistable = 1,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ReverseMode : int {
        
        OFF = 0,
        
        ON = 1,
        
        AUTO = 2,
        
        Extended = 3,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum RotateMode : int {
        
        OFF = 0,
        
        ON = 1,
        
        AUTO = 2,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum SceneOrientationMode : int {
        
        MANUAL = 0,
        
        AUTO = 1,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ScopeDefinition : int {
        
        Fixed = 0,
        
        Configurable = 1,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum SearchState : int {
        
        Queued = 0,
        
        Searching = 1,
        
        Completed = 2,
        
        Unknown = 3,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
    public enum SerialPortType : int {
        
        RS232 = 0,
        
        RS422HalfDuplex = 1,
        
        RS422FullDuplex = 2,
        
        RS485HalfDuplex = 3,
        
        RS485FullDuplex = 4,
        
        Generic = 5,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum SetDateTimeType : int {
        
        Manual = 0,
        
        NTP = 1,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public enum Smoking : int {
        
        NoSmoking = 0,
        
        Cigar = 1,
        
        ElectronicCigarettes = 2,
        
        Other = 3,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum StreamType : int {
        
        [System.Xml.Serialization.XmlEnumAttribute("RTP-Unicast")]
        RTPUnicast = 0,
        
        [System.Xml.Serialization.XmlEnumAttribute("RTP-Multicast")]
        RTPMulticast = 1,
    }
}
