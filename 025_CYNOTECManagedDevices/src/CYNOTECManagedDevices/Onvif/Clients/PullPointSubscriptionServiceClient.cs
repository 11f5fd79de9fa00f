/*
 * Sends the operations of one pull-point subscription as SOAP 1.2 with WS-Addressing 1.0. Each
 * method forwards its request and cancellation token to the inherited Execute with a fixed action
 * URI and returns the typed reply. The ONVIF PullPointSubscription actions cover pulling, seeking
 * and synchronization, while Unsubscribe uses the OASIS WS-BaseNotification SubscriptionManager
 * action instead. PullMessages has two overloads, one of which also passes an OperationContext so
 * the caller can read the raw reply.
 */
using System.ServiceModel.Channels;
using System.Threading;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.Events;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class PullPointSubscriptionServiceClient : ServiceClient
    {
        #region Constructors and Destructors

        /// <summary>
        /// WS-Addressing matches the event port client that creates these subscriptions.
        /// </summary>
        public PullPointSubscriptionServiceClient() : base(MessageVersion.Soap12WSAddressing10)
        {
        }

        #endregion // Constructors and Destructors

        #region Public Methods and Operators

        /// <summary>
        /// With the context the caller can read the raw reply XML from its Response property.
        /// </summary>
        public PullMessagesResponse PullMessages(PullMessagesRequest request, OperationContext operationContext, CancellationToken cancellationToken)
        {
            return
                Execute<PullMessagesRequest, PullMessagesResponse>(
                    "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesRequest",
                    request,
                    operationContext,
                    cancellationToken);
        }

        /// <summary>
        /// Typed reply only; no raw reply is kept.
        /// </summary>
        public PullMessagesResponse PullMessages(PullMessagesRequest request, CancellationToken cancellationToken)
        {
            return
                Execute<PullMessagesRequest, PullMessagesResponse>(
                    "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesRequest",
                    request,
                    cancellationToken);
        }

        /// <summary>
        /// Moves the subscription's read position as given in the request.
        /// </summary>
        public SeekResponse Seek(SeekRequest request, CancellationToken cancellationToken)
        {
            return
                  Execute<SeekRequest, SeekResponse>(
                      "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/SeekRequest",
                      request,
                      cancellationToken);
        }

        /// <summary>
        /// Asks the device to resend current property states.
        /// </summary>
        public SetSynchronizationPointResponse SetSynchronizationPoint(SetSynchronizationPointRequest request, CancellationToken cancellationToken)
        {
            return
                Execute<SetSynchronizationPointRequest, SetSynchronizationPointResponse>(
                      "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/SetSynchronizationPointRequest",
                      request,
                      cancellationToken);
        }

        /// <summary>
        /// This action comes from the WS-BaseNotification namespace rather than ONVIF's, and the
        /// reply type is UnsubscribeResponse1.
        /// </summary>
        public UnsubscribeResponse1 Unsubscribe(UnsubscribeRequest request, CancellationToken cancellationToken)
        {
            return Execute<UnsubscribeRequest, UnsubscribeResponse1>(
                "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest",
                request,
                cancellationToken);
        }

        #endregion // Public Methods and Operators
    }
}
