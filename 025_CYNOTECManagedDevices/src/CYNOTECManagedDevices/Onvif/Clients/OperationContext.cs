/*
 * Holds a response string for an operation; nothing else.
 */
namespace CYNOTECManagedDevices.Onvif.Clients
{
    public class OperationContext
    {
        public string Response { get; set; }
    }
}
