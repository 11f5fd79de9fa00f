/*
 * Queries one analytics configuration on the device for the rule types it supports and for the
 * rules it currently holds. Each query first checks its arguments and then goes through the
 * caller's Context with a key that embeds the configuration token, so answers for different
 * configurations are kept apart. The device call is wrapped in a factory lambda that runs it
 * through Execute with the context's cancellation token, and the device cache id is passed along
 * with each key.
 */
using System;
using Drarono.CacheManager;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver20.Analytics;


namespace CYNOTECManagedDevices.Onvif.Clients {
        
        internal class RuleEngineClient10 : Client<RuleEngineServiceClient10>, IRuleEngineClient {

                /// <summary>
                /// Throws ArgumentNullException for a null token or context before the context is
                /// consulted.
                /// </summary>
                public SupportedRules GetSupportedRules(string configurationToken, Context context) {

                        if (configurationToken == null)
                                throw new ArgumentNullException("configurationToken");

                        if (context == null)
                                throw new ArgumentNullException("context");

                        return context
                                .GetOrCreate(
                                        CacheId.GetSupportedRules(configurationToken),
                                        () => Execute(
                                                channel => channel.GetSupportedRules(
                                                        new GetSupportedRulesRequest(configurationToken),
                                                        context.CancellationToken
                                                ).SupportedRules,
                                        false)
                                        ,
                                        DeviceOnvif.CacheId.Device()
                                );
                }

                /// <summary>
                /// Returns the Rule array from the response. Like GetSupportedRules it is keyed per
                /// configuration token, but under its own method name, so the two results never
                /// share an entry.
                /// </summary>
                public Config[] GetRules(string configurationToken, Context context) {

                        if (configurationToken == null)
                                throw new ArgumentNullException("configurationToken");

                        if (context == null)
                                throw new ArgumentNullException("context");

                        return context
                                .GetOrCreate(
                                        CacheId.GetRules(configurationToken),
                                        () => Execute(
                                                channel => channel.GetRules(
                                                        new GetRulesRequest(configurationToken),
                                                        context.CancellationToken
                                                ).Rule,
                                                false)
                                        ,
                                        DeviceOnvif.CacheId.Device()
                                );
                }

                /// <summary>
                /// Key builders: a token of cfg1 yields RuleEngineClient10.GetRules(cfg1). The
                /// class-name prefix keeps these entries distinct from the keys of
                /// RuleEngineClient20.
                /// </summary>
                public static class CacheId {
                        public static readonly Func<string, string> GetSupportedRules = (configurationToken) => string.Format("{0}.GetSupportedRules({1})", "RuleEngineClient10", configurationToken);

                        public static readonly Func<string, string> GetRules = (configurationToken) => string.Format("{0}.GetRules({1})", "RuleEngineClient10", configurationToken);
                }
        }
}
