/*
 * Mutable record describing one event message: its id, its name, whether it is supported, its
 * MessageType, the CleanTopic string and the related ConfigDescriptionMessages and VcaRuleDef, all
 * set through public setters.
 */
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Events
{
    public class MessageDescription
    {
        public ConfigDescriptionMessages ConfigDescriptionMessages { get; set; }

        public string Id { get; set; }

        public bool IsSupported { get; set; }

        public string Name { get; set; }

        public MessageType MessageType { get; set; }

        public string CleanTopic { get; set; }

        public VcaRuleDef VcaRuleDef { get; set; }
    }
}
