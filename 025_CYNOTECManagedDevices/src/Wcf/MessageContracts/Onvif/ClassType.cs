#pragma warning disable 1591

namespace Wcf.MessageContracts.Onvif {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ClassType {
        
        /// <remarks/>
        Animal,
        
        /// <remarks/>
        Face,
        
        /// <remarks/>
        Human,
        
        /// <remarks/>
        Vehical,
        
        /// <remarks/>
        Other,
    }
}

#pragma warning restore 1591
