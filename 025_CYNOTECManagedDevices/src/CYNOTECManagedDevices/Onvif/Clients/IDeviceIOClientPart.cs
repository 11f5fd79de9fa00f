/*
 * Contract for relay outputs: listing them, changing one output's settings, and setting the
 * logical state of the output named by a token. Every call takes a Context.
 */
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal interface IDeviceIOClientPart
    {
        RelayOutput[] GetRelayOutputs(Context context);

        void SetRelayOutputSettings(RelayOutput relayOutput, Context context);

        void SetRelayOutputState(string relayOutputToken, RelayLogicalState relayLogicalState, Context context);
    }
}
