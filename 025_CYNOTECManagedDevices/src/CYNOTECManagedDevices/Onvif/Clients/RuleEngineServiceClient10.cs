/*
 * Exposes the analytics rule operations by handing each request, with its action string and
 * cancellation token, to the inherited Execute. These operations list supported rule types,
 * create, read, modify and delete rules, and read rule options. Both the action strings and the
 * message types belong to the ver20 analytics namespace.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Wcf.MessageContracts.Onvif.Ver20.Analytics;
using System.Threading;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    class RuleEngineServiceClient10 : ServiceClient
    {

        /// <summary>
        /// Uses SOAP 1.2 without WS-Addressing, the same setup as the recording, replay and search
        /// clients.
        /// </summary>
        public RuleEngineServiceClient10() : base(MessageVersion.Soap12) { }

        public GetSupportedRulesResponse GetSupportedRules(GetSupportedRulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetSupportedRulesRequest, GetSupportedRulesResponse>("http://www.onvif.org/ver20/analytics/wsdl/GetSupportedRules", request, cancellationToken);
        }

        /// <summary>
        /// Each rule change is its own Execute call, so creating and then modifying rules is two
        /// separate exchanges, with nothing here to roll back the first if the second fails.
        /// </summary>
        public CreateRulesResponse CreateRules(CreateRulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateRulesRequest, CreateRulesResponse>("http://www.onvif.org/ver20/analytics/wsdl/CreateRules", request, cancellationToken);
        }

        public DeleteRulesResponse DeleteRules(DeleteRulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteRulesRequest, DeleteRulesResponse>("http://www.onvif.org/ver20/analytics/wsdl/DeleteRules", request, cancellationToken);
        }

        public GetRulesResponse GetRules(GetRulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRulesRequest, GetRulesResponse>("http://www.onvif.org/ver20/analytics/wsdl/GetRules", request, cancellationToken);
        }

        public GetRuleOptionsResponse GetRuleOptions(GetRuleOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetRuleOptionsRequest, GetRuleOptionsResponse>("http://www.onvif.org/ver20/analytics/wsdl/GetRuleOptions", request, cancellationToken);
        }

        public ModifyRulesResponse ModifyRules(ModifyRulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<ModifyRulesRequest, ModifyRulesResponse>("http://www.onvif.org/ver20/analytics/wsdl/ModifyRules", request, cancellationToken);
        }      
    }
}
