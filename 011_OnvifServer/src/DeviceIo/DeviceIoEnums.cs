using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace OnvifServer.DeviceIo {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum CapabilityCategory {

        /// <remarks/>
        All,

        /// <remarks/>
        Analytics,

        /// <remarks/>
        Device,

        /// <remarks/>
        Events,

        /// <remarks/>
        Imaging,

        /// <remarks/>
        Media,

        /// <remarks/>
        PTZ,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum BacklightCompensationMode {

        /// <remarks/>
        OFF,

        /// <remarks/>
        ON,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AutoFocusMode {

        /// <remarks/>
        AUTO,

        /// <remarks/>
        MANUAL,
    }
}
