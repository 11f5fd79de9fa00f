/*
 * Holds one rule's Config and ConfigDescription together with a list of message descriptions that
 * callers fill in. It also builds a rule id and a display title from a rule name and a message
 * data name.
 */
using System.Collections.Generic;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Events
{
    internal class Rule
    {
        public Rule(Config config, ConfigDescription configDescription)
        {
            MessageDescriptions = new List<MessageDescription>();
            Config = config;
            ConfigDescription = configDescription;
        }

        public Config Config { get; }

        public ConfigDescription ConfigDescription { get; }

        public List<MessageDescription> MessageDescriptions { get; }

        public static string GetRuleId(string ruleName, string messageDataName)
        {
            // Both prefixes are always written, even for null or empty parts: ("Zone", "Count")
            // gives "R:Zone\nD:Count", and ("Zone", null) gives "R:Zone\nD:".
            return "R:" + ruleName + "\nD:" + messageDataName;
        }

        public static string GetRuleTitle(string ruleName, string messageDataName)
        {
            // With a data name the title is "Zone: Count"; without one it is the bare rule name,
            // or "" when the rule name is null.
            if (!string.IsNullOrEmpty(messageDataName))
            {
                return ruleName + ": " + messageDataName;
            }
            if (ruleName != null)
            {
                return ruleName;
            }
            return "";
        }
    }
}
