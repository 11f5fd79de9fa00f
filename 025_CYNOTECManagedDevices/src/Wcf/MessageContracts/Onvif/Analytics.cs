using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Wcf.MessageContracts.Onvif
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    public class MetadataInfo
    {
        /// <summary>
        /// Gets or sets the sample frame.
        /// </summary>
        /// <value>The sample frame.</value>
        [XmlElement(Order = 0)]
        public Frame SampleFrame { get; set; }

        /// <summary>
        /// Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 1)]
        public System.Xml.XmlElement[] Any { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlAttribute()]
        public System.Xml.XmlQualifiedName Type { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    public class ConfigOptions
    {
        /// <summary>
        /// Gets or sets the any.
        /// </summary>
        /// <value>The any.</value>
        [XmlAnyElement(Order = 0)]
        public XmlElement Any { get; set; }

        /// <summary>
        /// Gets or sets the type of the rule.
        /// </summary>
        /// <value>The type of the rule.</value>
        [XmlAttribute()]
        public XmlQualifiedName RuleType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute()]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlAttribute()]
        public XmlQualifiedName Type { get; set; }

        /// <summary>
        /// Gets or sets the analytics module.
        /// </summary>
        /// <value>The analytics module.</value>
        [XmlAttribute()]
        public XmlQualifiedName AnalyticsModule { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver20/analytics/wsdl")]
    public class Capabilities6
    {
        /// <summary>
        /// Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Gets or sets the rule support.
        /// </summary>
        /// <value>The rule support.</value>
        [XmlAttribute()]
        public bool RuleSupport { get; set; }

        /// <summary>
        /// Gets or sets the rule support specified.
        /// </summary>
        /// <value>The rule support specified.</value>
        [XmlIgnore()]
        public bool RuleSupportSpecified { get; set; }

        /// <summary>
        /// Gets or sets the analytics module support.
        /// </summary>
        /// <value>The analytics module support.</value>
        [XmlAttribute()]
        public bool AnalyticsModuleSupport { get; set; }

        /// <summary>
        /// Gets or sets the analytics module support specified.
        /// </summary>
        /// <value>The analytics module support specified.</value>
        [XmlIgnore()]
        public bool AnalyticsModuleSupportSpecified { get; set; }

        /// <summary>
        /// Gets or sets the cell based scene description supported.
        /// </summary>
        /// <value>The cell based scene description supported.</value>
        [XmlAttribute()]
        public bool CellBasedSceneDescriptionSupported { get; set; }

        /// <summary>
        /// Gets or sets the cell based scene description supported specified.
        /// </summary>
        /// <value>The cell based scene description supported specified.</value>
        [XmlIgnore()]
        public bool CellBasedSceneDescriptionSupportedSpecified { get; set; }

        /// <summary>
        /// Gets or sets the rule options supported.
        /// </summary>
        /// <value>The rule options supported.</value>
        [XmlAttribute()]
        public bool RuleOptionsSupported { get; set; }

        /// <summary>
        /// Gets or sets the rule options supported specified.
        /// </summary>
        /// <value>The rule options supported specified.</value>
        [XmlIgnore()]
        public bool RuleOptionsSupportedSpecified { get; set; }

        /// <summary>
        /// Gets or sets the analytics module options supported.
        /// </summary>
        /// <value>The analytics module options supported.</value>
        [XmlAttribute()]
        public bool AnalyticsModuleOptionsSupported { get; set; }

        /// <summary>
        /// Gets or sets the analytics module options supported specified.
        /// </summary>
        /// <value>The analytics module options supported specified.</value>
        [XmlIgnore()]
        public bool AnalyticsModuleOptionsSupportedSpecified { get; set; }

        /// <summary>
        /// Gets or sets the supported metadata.
        /// </summary>
        /// <value>The supported metadata.</value>
        [XmlAttribute()]
        public bool SupportedMetadata { get; set; }

        /// <summary>
        /// Gets or sets the supported metadata specified.
        /// </summary>
        /// <value>The supported metadata specified.</value>
        [XmlIgnore()]
        public bool SupportedMetadataSpecified { get; set; }

        /// <summary>
        /// Gets or sets the image sending type.
        /// </summary>
        /// <value>The image sending type.</value>
        [XmlAttribute()]
        public string ImageSendingType { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/search/wsdl")]
    public class Capabilities5
    {
        /// <summary>
        /// Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Gets or sets the metadata search.
        /// </summary>
        /// <value>The metadata search.</value>
        [XmlAttribute()]
        public bool MetadataSearch { get; set; }

        /// <summary>
        /// Gets or sets the metadata search specified.
        /// </summary>
        /// <value>The metadata search specified.</value>
        [XmlIgnore()]
        public bool MetadataSearchSpecified { get; set; }

        /// <summary>
        /// Gets or sets the general start events.
        /// </summary>
        /// <value>The general start events.</value>
        [XmlAttribute()]
        public bool GeneralStartEvents { get; set; }

        /// <summary>
        /// Gets or sets the general start events specified.
        /// </summary>
        /// <value>The general start events specified.</value>
        [XmlIgnore()]
        public bool GeneralStartEventsSpecified { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/replay/wsdl")]
    public class Capabilities4
    {
        /// <summary>
        /// Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Gets or sets the reverse playback.
        /// </summary>
        /// <value>The reverse playback.</value>
        [XmlAttribute()]
        public bool ReversePlayback { get; set; }

        /// <summary>
        /// Gets or sets the reverse playback specified.
        /// </summary>
        /// <value>The reverse playback specified.</value>
        [XmlIgnore()]
        public bool ReversePlaybackSpecified { get; set; }

        /// <summary>
        /// Gets or sets the session timeout range.
        /// </summary>
        /// <value>The session timeout range.</value>
        [XmlAttribute()]
        public float[] SessionTimeoutRange { get; set; }

        /// <summary>
        /// Gets or sets  r t p_ r t s p_ t c p.
        /// </summary>
        /// <value>The r t p_ r t s p_ t c p.</value>
        [XmlAttribute()]
        public bool RTP_RTSP_TCP { get; set; }

        /// <summary>
        /// Gets or sets  r t p_ r t s p_ t c p specified.
        /// </summary>
        /// <value>The r t p_ r t s p_ t c p specified.</value>
        [XmlIgnore()]
        public bool RTP_RTSP_TCPSpecified { get; set; }

        /// <summary>
        /// Gets or sets the RTSP web socket URI.
        /// </summary>
        /// <value>The RTSP web socket URI.</value>
        [XmlAttribute(DataType = "anyURI")]
        public string RTSPWebSocketUri { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
