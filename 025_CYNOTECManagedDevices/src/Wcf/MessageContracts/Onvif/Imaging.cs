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
    [XmlType(Namespace = "http://www.onvif.org/ver20/imaging/wsdl")]
    public class ImagingPreset
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlElement(Order = 0)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>The token.</value>
        [XmlAttribute]
        public string token { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlAttribute]
        public string type { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver20/imaging/wsdl")]
    public class Capabilities7
    {
        /// <summary>
        /// Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 0)]
        public System.Xml.XmlElement[] Any { get; set; }

        /// <summary>
        /// Gets or sets the image stabilization.
        /// </summary>
        /// <value>The image stabilization.</value>
        [XmlAttribute]
        public bool ImageStabilization { get; set; }

        /// <summary>
        /// Gets or sets the image stabilization specified.
        /// </summary>
        /// <value>The image stabilization specified.</value>
        [XmlIgnore]
        public bool ImageStabilizationSpecified { get; set; }

        /// <summary>
        /// Gets or sets the presets.
        /// </summary>
        /// <value>The presets.</value>
        [XmlAttribute]
        public bool Presets { get; set; }

        /// <summary>
        /// Gets or sets the presets specified.
        /// </summary>
        /// <value>The presets specified.</value>
        [XmlIgnore]
        public bool PresetsSpecified { get; set; }

        /// <summary>
        /// Gets or sets the adaptable preset.
        /// </summary>
        /// <value>The adaptable preset.</value>
        [XmlAttribute]
        public bool AdaptablePreset { get; set; }

        /// <summary>
        /// Gets or sets the adaptable preset specified.
        /// </summary>
        /// <value>The adaptable preset specified.</value>
        [XmlIgnore]
        public bool AdaptablePresetSpecified { get; set; }

        /// <summary>
        /// Gets or sets any attribute.
        /// </summary>
        /// <value>Any attribute.</value>
        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }
}
