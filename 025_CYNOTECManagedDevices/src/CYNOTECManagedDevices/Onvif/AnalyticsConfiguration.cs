/*
 * Models the video-analytics rules and event properties read through ONVIF message contracts, and
 * turns them into VaMessage entries and VcaRuleDef lists. AnalyticsConfiguration owns one
 * AnalyticsRuleConfiguration, which maps configuration tokens to VaConfig objects holding VaRule
 * entries by rule name, and one EventPropertiesConfiguration, which holds raw topic descriptions.
 * Callers fill those dictionaries first and then call Build, which regenerates every rule's
 * messages and rebuilds the event-property message list. The counting, lookup and GetRuleDefs
 * methods read what Build produced, so their results are stale until Build runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif
{
    internal class VaConfig
    {
        public VaConfig(VideoAnalyticsConfiguration configuration)
        {
            VideoAnalyticsConfiguration = configuration;
            // Rules is keyed by rule name, and FindRule and FindRules use that name to look rules
            // up directly.
            Rules = new Dictionary<string, VaRule>();
        }

        public CellLayout CellLayout { get; set; }

        public int Columns { get; set; }

        public int Rows { get; set; }

        public Dictionary<string, VaRule> Rules { get; }

        public VideoAnalyticsConfiguration VideoAnalyticsConfiguration { get; }
    }

    internal class VaRule
    {
        public VaRule(Config config, ConfigDescription configDescription)
        {
            Messages = new List<VaMessage>();
            Config = config;
            ConfigDescription = configDescription;
        }

        public Config Config { get; }

        public ConfigDescription ConfigDescription { get; }

        public IList<VaMessage> Messages { get; }

        /// <summary>
        /// Rebuilds Messages from scratch, so calling it again replaces earlier results instead of
        /// appending to them. A missing description or message list leaves Messages empty.
        /// </summary>
        public void CreateMessages()
        {
            Messages.Clear();
            if (ConfigDescription == null)
            {
                return;
            }

            if (ConfigDescription.Messages == null)
            {
                return;
            }

            foreach (var configDescriptionMessages in ConfigDescription.Messages)
            {
                // Only the first simple item of each message is used. Messages without one are
                // skipped, and so are messages whose item has no type name.
                var simpleItemDescription = configDescriptionMessages?.Data?.SimpleItemDescription
                    ?.FirstOrDefault();
                if (simpleItemDescription != null)
                {
                    // For a rule named Zone1 with a data item named State, the id becomes
                    // "R:Zone1\nD:State" and the title becomes "Zone1: State".
                    var id = GetRuleId(Config.Name, simpleItemDescription.Name);
                    var title = GetRuleTitle(Config.Name, simpleItemDescription.Name);
                    var type = simpleItemDescription.Type?.Name;
                    if (type != null)
                    {
                        // A type that the converter cannot map is still turned into a message, but
                        // it is flagged Unknown and marked unsupported. It is not dropped.
                        var flags = XmlDataTypeConverter.Default.GetXmlDataType(type) == XmlDataType.Unknown
                            ? VcaRuleDef.RuleFlags.Unknown
                            : VcaRuleDef.RuleFlags.None;
                        var vcaRuleDef = new VcaRuleDef
                        {
                            Id = id,
                            Title = title,
                            Flags = flags,
                        };
                        var message = new VaMessage
                        {
                            RuleType = VaMessageType.VcaRule,
                            Id = id,
                            Name = title,
                            IsSupported = !flags.HasFlag(VcaRuleDef.RuleFlags.Unknown),
                            ConfigDescriptionMessages = configDescriptionMessages,
                            CleanTopic = XmlUtils.RemoveNsPrefix(configDescriptionMessages.ParentTopic),
                            VcaRuleDef = vcaRuleDef,
                        };
                        Messages.Add(message);
                    }
                }
            }
        }

        /// <summary>
        /// The "R:" and "\nD:" markers keep the rule part and the data part apart in the combined
        /// id.
        /// </summary>
        public static string GetRuleId(string ruleName, string messageDataName)
        {
            return "R:" + ruleName + "\nD:" + messageDataName;
        }

        private static string GetRuleTitle(string ruleName, string messageDataName)
        {
            return ruleName + ": " + messageDataName;
        }
    }

    public class VaMessage
    {
        public ConfigDescriptionMessages ConfigDescriptionMessages { get; set; }

        public string Id { get; set; }

        public bool IsSupported { get; set; }

        public string Name { get; set; }

        public VaMessageType RuleType { get; set; }

        public string CleanTopic { get; set; }

        public VcaRuleDef VcaRuleDef { get; set; }
    }

    internal class EventPropertiesConfiguration
    {
        /// <summary>
        /// Raw event-property descriptions; Build reads only the values, so the keys matter only
        /// for keeping entries distinct.
        /// </summary>
        public Dictionary<string, ConfigDescriptionMessages> ConfigDescriptionMessages { get; } =
            new Dictionary<string, ConfigDescriptionMessages>();

        // Collects messages which can be used for Vca Events.
        public List<VaMessage> VaRules { get; } = new List<VaMessage>();

        /// <summary>
        /// Build adds only supported messages to VaRules, so right after Build this equals
        /// VaRules.Count.
        /// </summary>
        public int CountSupportedMessages()
        {
            var count = 0;
            foreach (var vaRule in VaRules)
            {
                if (vaRule.IsSupported)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// The comparison ignores case and returns the first match in list order. It returns null
        /// when no clean topic matches.
        /// </summary>
        public VaMessage FindMessageByCleanTopic(string cleanTopic)
        {
            foreach (var vaRule in VaRules)
            {
                if (string.Equals(vaRule.CleanTopic, cleanTopic, StringComparison.OrdinalIgnoreCase))
                {
                    return vaRule;
                }
            }

            return null;
        }
    }

    internal class AnalyticsRuleConfiguration
    {
        /// <summary>
        /// Keyed by video-analytics configuration token, which is the key FindRule and
        /// FindRulesByTopic use for their token lookups.
        /// </summary>
        public readonly Dictionary<string, VaConfig> VideoAnalyticsConfigs = new Dictionary<string, VaConfig>();

        /// <summary>
        /// Sums supported messages across every rule of every configuration, so unsupported
        /// messages created by CreateMessages are left out.
        /// </summary>
        public int CountSupportedMessages()
        {
            var count = 0;
            foreach (var videoAnalyticsConfig in VideoAnalyticsConfigs.Values)
            {
                foreach (var ruleItem in videoAnalyticsConfig.Rules)
                {
                    foreach (var vaRule in ruleItem.Value.Messages)
                    {
                        if (vaRule.IsSupported)
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Returns null for an empty or null token, an unknown token, or a rule name missing from
        /// that configuration.
        /// </summary>
        public VaRule FindRule(string videoAnalyticsConfigurationToken, string ruleName)
        {
            if (string.IsNullOrEmpty(videoAnalyticsConfigurationToken))
            {
                return null;
            }

            if (!VideoAnalyticsConfigs.TryGetValue(videoAnalyticsConfigurationToken,
                out var videoAnalyticsConfig))
            {
                return null;
            }

            if (videoAnalyticsConfig.Rules.TryGetValue(ruleName, out var vaRule))
            {
                return vaRule;
            }

            return null;
        }

        /// <summary>
        /// Succeeds only when exactly one configuration has a rule by this name. If two
        /// configurations both define it, the name is ambiguous and the result is null.
        /// </summary>
        public VaRule FindRule(string ruleName)
        {
            var rules = FindRules(ruleName).ToList();
            return rules.Count != 1 ? null : rules[0];
        }

        /// <summary>
        /// Searches all configurations and, like FindRule(ruleName), returns null unless exactly
        /// one rule matches.
        /// </summary>
        public VaRule FindRuleByTopic(string topic)
        {
            var rules = FindRulesByTopic(null, topic).ToList();
            return rules.Count != 1 ? null : rules[0];
        }

        public VaRule FindRuleByTopic(string videoAnalyticsConfigurationToken, string topic)
        {
            var rules = FindRulesByTopic(videoAnalyticsConfigurationToken, topic).ToList();
            return rules.Count != 1 ? null : rules[0];
        }

        /// <summary>
        /// Lazily yields at most one rule per configuration, in the dictionary's enumeration order.
        /// </summary>
        public IEnumerable<VaRule> FindRules(string ruleName)
        {
            foreach (var videoAnalyticsConfig in VideoAnalyticsConfigs.Values)
            {
                if (videoAnalyticsConfig.Rules.TryGetValue(ruleName, out var vaRule))
                {
                    yield return vaRule;
                }
            }
        }

        /// <summary>
        /// A null or empty token searches every configuration, while an unknown token yields
        /// nothing. ParentTopic is compared exactly against the given topic, not against the
        /// namespace-stripped CleanTopic.
        /// </summary>
        private IEnumerable<VaRule> FindRulesByTopic(string videoAnalyticsConfigurationToken, string topic)
        {
            if (!string.IsNullOrEmpty(videoAnalyticsConfigurationToken))
            {
                if (!VideoAnalyticsConfigs.TryGetValue(videoAnalyticsConfigurationToken,
                    out var videoAnalyticsConfig))
                {
                    yield break;
                }

                foreach (var ruleItem in videoAnalyticsConfig.Rules)
                {
                    if (ruleItem.Value.ConfigDescription != null)
                    {
                        // Any stops at the first matching message, so a rule is yielded once even
                        // when several of its messages share the topic.
                        if (ruleItem.Value.ConfigDescription.Messages.Any(
                            message => message.ParentTopic == topic))
                        {
                            yield return ruleItem.Value;
                        }
                    }
                }
            }
            else
            {
                foreach (var videoAnalyticsConfig in VideoAnalyticsConfigs.Values)
                {
                    foreach (var ruleItem in videoAnalyticsConfig.Rules)
                    {
                        if (ruleItem.Value.ConfigDescription != null)
                        {
                            if (ruleItem.Value.ConfigDescription.Messages.Any(
                                message => message.ParentTopic == topic))
                            {
                                yield return ruleItem.Value;
                            }
                        }
                    }
                }
            }
        }
    }

    internal class AnalyticsConfiguration
    {
        public readonly AnalyticsRuleConfiguration AnalyticsRuleConfiguration = new AnalyticsRuleConfiguration();

        public readonly EventPropertiesConfiguration EventPropertiesConfiguration = new EventPropertiesConfiguration();

        /// <summary>
        /// Must run after the dictionaries are filled and again after they change, because messages
        /// and VaRules are derived copies of them.
        /// </summary>
        public void Build()
        {
            foreach (var item in AnalyticsRuleConfiguration.VideoAnalyticsConfigs)
            {
                if (item.Value?.Rules != null)
                {
                    foreach (var ruleItem in item.Value.Rules)
                    {
                        ruleItem.Value.CreateMessages();
                    }
                }
            }

            // Cleared first so that repeated Build calls do not accumulate duplicate
            // event-property messages.
            EventPropertiesConfiguration.VaRules.Clear();
            foreach (var pair in EventPropertiesConfiguration.ConfigDescriptionMessages)
            {
                var configDescriptionMessages = pair.Value;
                var cleanTopic = XmlUtils.RemoveNsPrefix(configDescriptionMessages.ParentTopic);
                var vcaRuleDef = new VcaRuleDef
                {
                    Id = cleanTopic,
                    Title = cleanTopic,
                    Flags = cleanTopic.StartsWith("RuleEngine")
                        ? VcaRuleDef.RuleFlags.None
                        : VcaRuleDef.RuleFlags.Unknown,
                };
                var vaMessage = new VaMessage
                {
                    RuleType = VaMessageType.VcaRule,
                    Id = cleanTopic,
                    Name = cleanTopic,
                    IsSupported = !vcaRuleDef.Flags.HasFlag(VcaRuleDef.RuleFlags.Unknown),
                    ConfigDescriptionMessages = configDescriptionMessages,
                    CleanTopic = XmlUtils.RemoveNsPrefix(configDescriptionMessages.ParentTopic),
                    VcaRuleDef = vcaRuleDef,
                };
                // Unlike rule messages, unsupported event-property messages are never stored, so
                // VaRules holds supported entries only.
                if (vaMessage.IsSupported)
                {
                    EventPropertiesConfiguration.VaRules.Add(vaMessage);
                }
            }
        }

        /// <summary>
        /// Rule messages come before event-property messages in the concatenation. Grouping by Id
        /// keeps the first definition, so a rule definition wins over an event-property definition
        /// with the same Id. Unsupported rule definitions are included because no IsSupported
        /// filter is applied.
        /// </summary>
        public IList<VcaRuleDef> GetRuleDefs()
        {
            var allVaRules = AnalyticsRuleConfiguration.VideoAnalyticsConfigs
                .SelectMany(r => r.Value.Rules.Values.SelectMany(x => x.Messages));
            var eventPropertiesVaRules = EventPropertiesConfiguration.VaRules;
            return allVaRules.Concat(eventPropertiesVaRules)
                .Select(x => x.VcaRuleDef)
                .Where(x => x != null)
                .GroupBy(x => x.Id)
                .Select(g => g.First())
                .ToList();
        }

        /// <summary>
        /// Reports whether any input was registered. It looks only at the source dictionaries, so
        /// it can be true before Build has produced any messages.
        /// </summary>
        public bool HasConfiguration()
        {
            return EventPropertiesConfiguration.ConfigDescriptionMessages.Any() ||
                   AnalyticsRuleConfiguration.VideoAnalyticsConfigs.Any();
        }
    }

    public enum VaMessageType
    {
        VcaRule = 1,

        EventProperties = 2,
    }
}
