using System.Xml;
using System.Xml.Serialization;

namespace Wcf.MessageContracts.Onvif
{
    public partial class NotificationMessageHolderType
    {
        /// <summary>The payload of wsnt:Message, a tt:Message element for ONVIF events.</summary>
        [XmlIgnore]
        public XmlElement Message
        {
            get { return MessageElement?.Any; }
            set { MessageElement = value == null ? null : new NotificationMessage { Any = value }; }
        }
    }
}
