/*
 * Contract for reading the rules, and the supported rule kinds, of the configuration named by a
 * token.
 */
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal interface IRuleEngineClient
    {
        Config[] GetRules(string configurationToken, Context context);

        SupportedRules GetSupportedRules(string configurationToken, Context context);
    }
}
