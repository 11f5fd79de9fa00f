/*
 * Sends the same two analytics queries as the version 10 rule engine client, supported rule types
 * and current rules for one configuration token, but through RuleEngineServiceClient20. Each call
 * validates its arguments and then obtains the value through the caller's Context under a
 * token-specific key. The device call to Execute is wrapped in a factory lambda, and the context's
 * cancellation token is passed along.
 */
using System;
using Drarono.CacheManager;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver20.Analytics;


namespace CYNOTECManagedDevices.Onvif.Clients {
        internal class RuleEngineClient20 : Client<RuleEngineServiceClient20>, IRuleEngineClient {
                /// <summary>
                /// A null token or context throws before any lookup. The token both selects the
                /// configuration on the device and forms part of the cache key.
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
                /// Returns the Rule array of the response, cached apart from GetSupportedRules
                /// because its key uses a different method name.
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
                /// Keys carry the prefix RuleEngineClient20, so for token cfg1 GetSupportedRules
                /// uses RuleEngineClient20.GetSupportedRules(cfg1) and never collides with the
                /// version 10 client's entries.
                /// </summary>
                public static class CacheId {
                        public static readonly Func<string, string> GetSupportedRules = (configurationToken) => string.Format("{0}.GetSupportedRules({1})", "RuleEngineClient20", configurationToken);

                        public static readonly Func<string, string> GetRules = (configurationToken) => string.Format("{0}.GetRules({1})", "RuleEngineClient20", configurationToken);
                }
        }
}
