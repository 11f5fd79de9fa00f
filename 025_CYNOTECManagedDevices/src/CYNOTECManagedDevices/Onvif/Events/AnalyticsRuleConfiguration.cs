/*
 * Stores analytics rules by video analytics configuration token and rule name, and looks them up
 * by token, rule name or parent topic. The lookups that return a single Rule return null both when
 * nothing matches and when more than one rule matches. So a rule name that appears under two
 * tokens can only be found with its token. CountSupportedMessages reads the MessageDescriptions
 * that AnalyticsConfiguration.Build creates.
 */
using System.Collections.Generic;
using System.Linq;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Events
{
    internal class AnalyticsRuleConfiguration
    {
        /// <summary>
        /// Counts the supported descriptions over every rule of every configuration.
        /// </summary>
        public int CountSupportedMessages()
        {
            return VideoAnalyticsConfigs.Values.Sum(rules =>
                rules.Rules.Sum(rule => rule.Value.MessageDescriptions.Count(valueMessage => valueMessage.IsSupported)));
        }

        /// <summary>
        /// search rule with the name, pursue VideoAnalyticsConfigs
        /// </summary>
        public Rule FindRule(string videoAnalyticsConfigurationToken, string ruleName)
        {
            // A null or empty token gives null instead of searching all configurations;
            // FindRule(ruleName) does that search.
            if (string.IsNullOrEmpty(videoAnalyticsConfigurationToken))
                return null;
            if (!VideoAnalyticsConfigs.TryGetValue(videoAnalyticsConfigurationToken, out var rules))
                return null;
            if (rules.Rules.TryGetValue(ruleName, out var rule))
                return rule;
            return null;
        }

        /// <summary>
        /// search rule with the name, pursue VideoAnalyticsConfigs
        /// </summary>
        public Rule FindRule(string ruleName)
        {
            // If "Line1" exists under two tokens, the list has two entries and the result is null.
            var rules = FindRules(ruleName).ToList();
            return rules.Count == 1 ? rules[0] : null;
        }

        public Rule FindRuleByTopic(string topic)
        {
            // A null token makes FindRulesByTopic search every configuration.
            var rules = FindRulesByTopic(null, topic).ToList();
            return rules.Count == 1 ? rules[0] : null;
        }

        public Rule FindRuleByTopic(string videoAnalyticsConfigurationToken, string topic)
        {
            var rules = FindRulesByTopic(videoAnalyticsConfigurationToken, topic).ToList();
            return rules.Count == 1 ? rules[0] : null;
        }

        /// <summary>
        /// search rule with the name, pursue VideoAnalyticsConfigs
        /// </summary>
        public IEnumerable<Rule> FindRules(string ruleName)
        {
            // Lazy: yields at most one rule per configuration, in the dictionary's enumeration
            // order.
            foreach (var videoAnalyticsConfig in VideoAnalyticsConfigs.Values)
            {
                if (videoAnalyticsConfig.Rules.TryGetValue(ruleName, out var rule))
                {
                    yield return rule;
                }
            }
        }

        /// <summary>
        /// The topic is compared with case-sensitive ordinal equality against each raw ParentTopic,
        /// namespace prefix included. Rules without a ConfigDescription are skipped, an unknown
        /// token yields nothing, and a rule is yielded once however many of its messages match.
        /// </summary>
        private IEnumerable<Rule> FindRulesByTopic(string videoAnalyticsConfigurationToken, string topic)
        {
            if (!string.IsNullOrEmpty(videoAnalyticsConfigurationToken))
            {
                if (!VideoAnalyticsConfigs.TryGetValue(videoAnalyticsConfigurationToken, out var rules))
                    yield break;
                foreach (var pair in rules.Rules)
                {
                    if (pair.Value.ConfigDescription != null)
                    {
                        if (pair.Value.ConfigDescription.Messages.Any(message => message.ParentTopic == topic))
                        {
                            yield return pair.Value;
                        }
                    }
                }
            }
            else
            {
                foreach (var videoAnalyticsConfig in VideoAnalyticsConfigs.Values)
                {
                    foreach (var pair in videoAnalyticsConfig.Rules)
                    {
                        if (pair.Value.ConfigDescription != null)
                        {
                            if (pair.Value.ConfigDescription.Messages.Any(message => message.ParentTopic == topic))
                            {
                                yield return pair.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each configuration token to its rules, which are keyed by rule name.
        /// </summary>
        public readonly Dictionary<string, VaConfig> VideoAnalyticsConfigs = new Dictionary<string, VaConfig>();
    }
}
