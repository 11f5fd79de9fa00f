namespace Wcf.MessageContracts.Onvif {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum ExposureMode {
        
        AUTO,
        
        MANUAL,
    }
}
