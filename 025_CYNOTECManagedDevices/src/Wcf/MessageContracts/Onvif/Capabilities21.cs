using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Wcf.MessageContracts.Onvif
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(TypeName = "Capabilities2", Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class Capabilities21
    {
        /// <summary>
        /// Gets or sets the profile capabilities.
        /// </summary>
        /// <value>The profile capabilities.</value>
        [XmlElement(Order = 0)]
        public ProfileCapabilities1 ProfileCapabilities { get; set; }

        /// <summary>
        /// Gets or sets the streaming capabilities.
        /// </summary>
        /// <value>The streaming capabilities.</value>
        [XmlElement(Order = 1)]
        public StreamingCapabilities1 StreamingCapabilities { get; set; }

        /// <summary>
        /// Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 2)]
        public System.Xml.XmlElement[] Any { get; set; }

        /// <summary>
        /// Gets or sets the snapshot URI.
        /// </summary>
        /// <value>The snapshot URI.</value>
        [XmlAttribute]
        public bool SnapshotUri { get; set; }

        /// <summary>
        /// Gets or sets the snapshot URI specified.
        /// </summary>
        /// <value>The snapshot URI specified.</value>
        [XmlIgnore]
        public bool SnapshotUriSpecified { get; set; }

        /// <summary>
        /// Gets or sets the rotation.
        /// </summary>
        /// <value>The rotation.</value>
        [XmlAttribute]
        public bool Rotation { get; set; }

        /// <summary>
        /// Gets or sets the rotation specified.
        /// </summary>
        /// <value>The rotation specified.</value>
        [XmlIgnore]
        public bool RotationSpecified { get; set; }

        /// <summary>
        /// Gets or sets the video source mode.
        /// </summary>
        /// <value>The video source mode.</value>
        [XmlAttribute]
        public bool VideoSourceMode { get; set; }

        /// <summary>
        /// Gets or sets the video source mode specified.
        /// </summary>
        /// <value>The video source mode specified.</value>
        [XmlIgnore]
        public bool VideoSourceModeSpecified { get; set; }

        /// <summary>
        /// Gets or sets the osd.
        /// </summary>
        /// <value>The osd.</value>
        [XmlAttribute]
        public bool OSD { get; set; }

        /// <summary>
        /// Gets or sets the osd specified.
        /// </summary>
        /// <value>The osd specified.</value>
        [XmlIgnore]
        public bool OSDSpecified { get; set; }

        /// <summary>
        /// Gets or sets the temporary osd text.
        /// </summary>
        /// <value>The temporary osd text.</value>
        [XmlAttribute]
        public bool TemporaryOSDText { get; set; }

        /// <summary>
        /// Gets or sets the temporary osd text specified.
        /// </summary>
        /// <value>The temporary osd text specified.</value>
        [XmlIgnore]
        public bool TemporaryOSDTextSpecified { get; set; }

        /// <summary>
        /// Gets or sets the mask.
        /// </summary>
        /// <value>The mask.</value>
        [XmlAttribute]
        public bool Mask { get; set; }

        /// <summary>
        /// Gets or sets the mask specified.
        /// </summary>
        /// <value>The mask specified.</value>
        [XmlIgnore]
        public bool MaskSpecified { get; set; }

        /// <summary>
        /// Gets or sets the source mask.
        /// </summary>
        /// <value>The source mask.</value>
        [XmlAttribute]
        public bool SourceMask { get; set; }

        /// <summary>
        /// Gets or sets the source mask specified.
        /// </summary>
        /// <value>The source mask specified.</value>
        [XmlIgnore]
        public bool SourceMaskSpecified { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }
}
