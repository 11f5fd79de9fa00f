using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Wcf.MessageContracts.Onvif
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    public class VideoSourceModeExtension
    {
        /// <summary>
        ///     Gets or sets any.
        /// </summary>
        /// <value>Any.</value>
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any { get; set; }
    }
}
