namespace Wcf.MessageContracts.Onvif {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum Ear {
        
        Round,
        
        Pointed,
        
        Narrow,
        
        BroadLobe,
        
        Other,
    }
}
