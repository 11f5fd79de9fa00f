#pragma warning disable 1591

namespace Wcf.MessageContracts.Onvif {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AudioEncoding {
        
        /// <remarks/>
        G711,
        
        /// <remarks/>
        G726,
        
        /// <remarks/>
        AAC,
    }
}

#pragma warning restore 1591
