/*
 * Holds the event-property description input, keyed by a string, and the Messages list that
 * AnalyticsConfiguration.Build generates from it; counting and lookup read only that generated
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Events
{
    internal class EventPropertiesConfiguration
    {
        public int CountSupportedMessages()
        {
            return Messages.Count(valueMessage => valueMessage.IsSupported);
        }

        public MessageDescription FindMessageByCleanTopic(string cleanTopic)
        {
            // Compares clean topics ignoring case and returns the first match, or null if none
            // matches.
            return Messages.FirstOrDefault(m =>
                string.Equals(m.CleanTopic, cleanTopic, System.StringComparison.OrdinalIgnoreCase));
        }

        public Dictionary<string, ConfigDescriptionMessages> ConfigDescriptionMessages { get; } =
            new Dictionary<string, ConfigDescriptionMessages>();

        public List<MessageDescription> Messages { get; } = new List<MessageDescription>();
    }
}
