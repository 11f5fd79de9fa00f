/*
 * Exposes the ONVIF analytics engine operations as typed SOAP 1.2 calls. Each public method hands
 * its request and cancellation token to the inherited Execute, together with a fixed action URI
 * and the request and response types. The class keeps no state of its own; only the message
 * version chosen in the constructor distinguishes it from the other service clients. Every action
 * URI here sits under the ver20 analytics namespace, the same set used by
 * AnalyticsEngineServiceClient20.
 */
using System.ServiceModel.Channels;
using System.Threading;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver20.Analytics;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class AnalyticsEngineServiceClient10 : ServiceClient
    {
        #region Constructors and Destructors

        /// <summary>
        /// Plain SOAP 1.2 without WS-Addressing, unlike the event and pull-point clients, which
        /// pass Soap12WSAddressing10.
        /// </summary>
        public AnalyticsEngineServiceClient10() : base(MessageVersion.Soap12)
        {
        }

        #endregion // Constructors and Destructors

        #region Public Methods and Operators

        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            // The action URI names the operation for the device, and the two type arguments fix
            // how the request is written and the reply read back.
            return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>(
                "http://www.onvif.org/ver20/analytics/wsdl/GetServiceCapabilities",
                request,
                cancellationToken);
        }
        
        /// <summary>
        /// Lists the analytics module types the device supports, through the same Execute path with
        /// its own action URI.
        /// </summary>
        public GetSupportedAnalyticsModulesResponse GetSupportedAnalyticsModules(GetSupportedAnalyticsModulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetSupportedAnalyticsModulesRequest, GetSupportedAnalyticsModulesResponse>(
                "http://www.onvif.org/ver20/analytics/wsdl/GetSupportedAnalyticsModules",
                request,
                cancellationToken);
        }

        /// <summary>
        /// Asks for the options of analytics modules; the request contents are passed through
        /// unchanged.
        /// </summary>
        public GetAnalyticsModuleOptionsResponse GetAnalyticsModuleOptions(GetAnalyticsModuleOptionsRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAnalyticsModuleOptionsRequest, GetAnalyticsModuleOptionsResponse>(
                "http://www.onvif.org/ver20/analytics/wsdl/GetAnalyticsModuleOptions",
                request,
                cancellationToken);
        }

        /// <summary>
        /// Adds analytics modules on the device; the call carries the caller's token, so cancelling
        /// it stops the Execute call.
        /// </summary>
        public CreateAnalyticsModulesResponse CreateAnalyticsModules(CreateAnalyticsModulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreateAnalyticsModulesRequest, CreateAnalyticsModulesResponse>(
                "http://www.onvif.org/ver20/analytics/wsdl/CreateAnalyticsModules",
                request,
                cancellationToken);
        }
        
        /// <summary>
        /// Removes analytics modules described in the request.
        /// </summary>
        public DeleteAnalyticsModulesResponse DeleteAnalyticsModules(DeleteAnalyticsModulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<DeleteAnalyticsModulesRequest, DeleteAnalyticsModulesResponse>(
                "http://www.onvif.org/ver20/analytics/wsdl/DeleteAnalyticsModules",
                request,
                cancellationToken);
        }

        /// <summary>
        /// Reads the analytics modules currently configured.
        /// </summary>
        public GetAnalyticsModulesResponse GetAnalyticsModules(GetAnalyticsModulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetAnalyticsModulesRequest, GetAnalyticsModulesResponse>(
                "http://www.onvif.org/ver20/analytics/wsdl/GetAnalyticsModules",
                request,
                cancellationToken);
        }

        /// <summary>
        /// Changes existing analytics modules with the settings carried in the request.
        /// </summary>
        public ModifyAnalyticsModulesResponse ModifyAnalyticsModules(ModifyAnalyticsModulesRequest request, CancellationToken cancellationToken)
        {
            return Execute<ModifyAnalyticsModulesRequest, ModifyAnalyticsModulesResponse>(
                "http://www.onvif.org/ver20/analytics/wsdl/ModifyAnalyticsModules",
                request,
                cancellationToken);
        }
        
        /// <summary>
        /// Reads which metadata the analytics engine can produce; like every method here it returns
        /// whatever typed response Execute yields.
        /// </summary>
        public GetSupportedMetadataResponse GetSupportedMetadata(GetSupportedMetadataRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetSupportedMetadataRequest, GetSupportedMetadataResponse>(
                "http://www.onvif.org/ver20/analytics/wsdl/GetSupportedMetadata",
                request,
                cancellationToken);
        }
        #endregion // Public Methods and Operators
    }
}
