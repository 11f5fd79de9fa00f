/*
 * Sends the ONVIF event service operations as SOAP 1.2 messages with WS-Addressing 1.0, one fixed
 * action URI under EventPortType per method. GetEventProperties has two overloads: one also passes
 * an OperationContext, which the caller can read afterwards for the raw reply, and one does not.
 */
using System.ServiceModel.Channels;
using System.Threading;
using Wcf.MessageContracts.Onvif.Ver10.Events;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class EventPortServiceClient : ServiceClient
    {
        #region Constructors and Destructors

        /// <summary>
        /// WS-Addressing is needed here, unlike the analytics clients, which use plain Soap12.
        /// </summary>
        public EventPortServiceClient() : base(MessageVersion.Soap12WSAddressing10)
        {
        }

        #endregion // Constructors and Destructors

        #region Public Methods and Operators

        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>(
                "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetServiceCapabilitiesRequest",
                request,
                cancellationToken);
        }

        /// <summary>
        /// Creates a pull-point subscription; follow-up pulls go through
        /// PullPointSubscriptionServiceClient.
        /// </summary>
        public CreatePullPointSubscriptionResponse CreatePullPointSubscription(CreatePullPointSubscriptionRequest request, CancellationToken cancellationToken)
        {
            return Execute<CreatePullPointSubscriptionRequest, CreatePullPointSubscriptionResponse>(
                "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest",
                request,
                cancellationToken);
        }

        /// <summary>
        /// The OperationContext lets the caller read the raw reply XML through its Response
        /// property, as EventPortServiceClient10 does to find topic paths.
        /// </summary>
        public GetEventPropertiesResponse GetEventProperties(GetEventPropertiesRequest request, OperationContext operationContext, CancellationToken cancellationToken)
        {
            return
                Execute<GetEventPropertiesRequest, GetEventPropertiesResponse>(
                    "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesRequest",
                    request,
                    operationContext,
                    cancellationToken);
        }

        /// <summary>
        /// Same action without a context, for callers who need only the typed response.
        /// </summary>
        public GetEventPropertiesResponse GetEventProperties(GetEventPropertiesRequest request, CancellationToken cancellationToken)
        {
            return
                Execute<GetEventPropertiesRequest, GetEventPropertiesResponse>(
                    "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesRequest",
                    request,
                    cancellationToken);
        }

        #endregion // Public Methods and Operators
    }
}
