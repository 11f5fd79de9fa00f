/*
 * Turns two sets of ONVIF analytics input into message descriptions, and into the rule definitions
 * built from them. One set is the rules held under each video analytics configuration, and the
 * other is the event-property config description messages. Build regenerates both outputs from
 * their inputs, so the input dictionaries must be filled before Build is called, and GetRuleDefs
 * only sees what the last Build produced. HasConfiguration looks only at the inputs, so it does
 * not depend on Build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Events
{
    internal class AnalyticsConfiguration
    {
        /// <summary>
        /// The reference never changes, but its contents do: callers fill VideoAnalyticsConfigs,
        /// and Build writes each rule's MessageDescriptions.
        /// </summary>
        public readonly AnalyticsRuleConfiguration AnalyticsRuleConfiguration = new AnalyticsRuleConfiguration();
        public readonly EventPropertiesConfiguration EventPropertiesConfiguration = new EventPropertiesConfiguration();

        public Dictionary<string, int> Channels { get; set; }

        /// <summary>
        /// Rule messages are built first, then event-property messages. Each rule's list and the
        /// event-property list are cleared before refilling, so calling Build again replaces the
        /// earlier results instead of appending to them.
        /// </summary>
        public void Build()
        {
            CreateAnalyticsRuleConfigurationMessages(AnalyticsRuleConfiguration);
            CreateEventPropertiesConfigurationMessages(EventPropertiesConfiguration);
        }

        /// <summary>
        /// Rule descriptions come before event-property descriptions in the concatenation, and
        /// GroupBy keeps groups in first-seen order. So when both sources produce Id "X", the
        /// rule's definition is the one returned. Null definitions are dropped before grouping.
        /// </summary>
        public List<VcaRuleDef> GetRuleDefs()
        {
            var ruleDefs = AnalyticsRuleConfiguration
                .VideoAnalyticsConfigs
                .SelectMany(r => r.Value.Rules.Values.SelectMany(x => x.MessageDescriptions));
            var eventPropertiesDefs = EventPropertiesConfiguration.Messages;
            var combines = ruleDefs.Concat(eventPropertiesDefs);

            return combines
                .Select(x => x.VcaRuleDef)
                .Where(x => x != null)
                .GroupBy(x => x.Id)
                .Select(g => g.First())
                .ToList();
        }

        /// <summary>
        /// Returns true if either input holds anything, even when Build has not run or no resulting
        /// message is supported.
        /// </summary>
        public bool HasConfiguration()
        {
            return EventPropertiesConfiguration.ConfigDescriptionMessages.Any() ||
                   AnalyticsRuleConfiguration.VideoAnalyticsConfigs.Any();
        }

        /// <summary>
        /// Only topics that start with "RuleEngine" once the namespace prefix is removed produce a
        /// message; all others are ignored. No name is passed, so the Id and the title both equal
        /// the cleaned topic. Every message made here is flagged VcaRule and marked supported.
        /// </summary>
        private void CreateEventPropertiesConfigurationMessages(EventPropertiesConfiguration configuration)
        {
            configuration.Messages.Clear();

            foreach (var pair in configuration.ConfigDescriptionMessages)
            {
                var configDescriptionMessages = pair.Value;
                var topic = configDescriptionMessages.ParentTopic.RemoveNsPrefix();
                if (topic.StartsWith("RuleEngine"))
                {
                    var id = GetEventPropertiesId(topic);
                    var title = GetEventPropertiesTitle(topic);

                    var vcaRuleDef = new VcaRuleDef
                    {
                        Id = id,
                        Title = title,
                        Flags = VcaRuleDef.RuleFlags.VcaRule
                    };

                    var messageDescription = new MessageDescription
                    {
                        MessageType = MessageType.EventProperties,
                        Id = id,
                        Name = title,
                        IsSupported = true,
                        ConfigDescriptionMessages = configDescriptionMessages,
                        CleanTopic = configDescriptionMessages.ParentTopic.RemoveNsPrefix(),
                        VcaRuleDef = vcaRuleDef
                    };

                    configuration.Messages.Add(messageDescription);
                }
            }
        }

        /// <summary>
        /// With topic "RuleEngine/A" and name "State" this gives "RuleEngine/A:State"; with a null
        /// name it gives the topic unchanged.
        /// </summary>
        public static string GetEventPropertiesId(string topic, string name = null)
        {
            return name != null ? $"{topic}:{name}" : topic;
        }

        /// <summary>
        /// Same as the Id, but with a space as separator: "RuleEngine/A State".
        /// </summary>
        public static string GetEventPropertiesTitle(string topic, string name = null)
        {
            return name != null ? $"{topic} {name}" : topic;
        }

        /// <summary>
        /// Configurations whose value or Rules dictionary is null are skipped. Every rule under the
        /// others has its messages rebuilt.
        /// </summary>
        private void CreateAnalyticsRuleConfigurationMessages(AnalyticsRuleConfiguration configuration)
        {
            foreach (var configurationPair in configuration.VideoAnalyticsConfigs)
            {
                var rules = configurationPair.Value;
                if (rules?.Rules != null)
                {
                    foreach (var pair in rules.Rules)
                    {
                        var rule = pair.Value;
                        CreateRuleMessages(rule);
                    }
                }
            }
        }

        /// <summary>
        /// The list is cleared before the null check, so a rule without config description messages
        /// ends up with an empty list rather than stale entries. Each non-null message yields
        /// exactly one description.
        /// </summary>
        private void CreateRuleMessages(Rule rule)
        {
            rule.MessageDescriptions.Clear();

            if (rule.ConfigDescription?.Messages == null)
                return;
            foreach (var configDescriptionMessages in rule.ConfigDescription.Messages)
            {
                if (configDescriptionMessages != null)
                {
                    // Only the first simple item is used. It is null when the message has no data
                    // or no simple items, and then only the rule name feeds the Id and the title.
                    var simpleItemDescription = configDescriptionMessages.Data?.SimpleItemDescription
                        ?.FirstOrDefault();
                    var id = Rule.GetRuleId(rule.Config.Name, simpleItemDescription?.Name);
                    var title = Rule.GetRuleTitle(rule.Config.Name, simpleItemDescription?.Name);

                    var itemTypeName = simpleItemDescription?.Type?.Name;
                    // An item type the converter classifies as complexType makes the rule
                    // NotSupport, which in turn sets IsSupported to false. Any other
                    // classification gives VcaRule.
                    var flags = XmlDataTypeConverter.Default.GetXmlDataType(itemTypeName) ==
                                XmlDataTypeConverter.XmlDataType.complexType
                        ? VcaRuleDef.RuleFlags.NotSupport
                        : VcaRuleDef.RuleFlags.VcaRule;

                    var vcaRuleDef = new VcaRuleDef
                    {
                        Id = id,
                        Title = title,
                        Flags = flags
                    };

                    var messageDescription = new MessageDescription
                    {
                        MessageType = MessageType.VcaRule,
                        Id = id,
                        Name = title,
                        IsSupported = !flags.HasFlag(VcaRuleDef.RuleFlags.NotSupport),
                        ConfigDescriptionMessages = configDescriptionMessages,
                        CleanTopic = configDescriptionMessages.ParentTopic.RemoveNsPrefix(),
                        VcaRuleDef = vcaRuleDef
                    };

                    rule.MessageDescriptions.Add(messageDescription);
                }
            }
        }
    }
}
