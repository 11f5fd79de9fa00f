/*
 * Immutable event data for EventMonitor.MessageReceived: the notification messages of one pull
 * together with the pull's Response string.
 */
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    public class NotificationMessageEventArgs
    {
        public NotificationMessageEventArgs(NotificationMessageHolderType[] notificationMessages, string response)
        {
            NotificationMessages = notificationMessages;
            Response = response;
        }

        public NotificationMessageHolderType[] NotificationMessages { get; }

        public string Response { get; }
    }
}
