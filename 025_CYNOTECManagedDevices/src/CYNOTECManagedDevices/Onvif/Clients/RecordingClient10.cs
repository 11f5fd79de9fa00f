/*
 * Client for the version 1.0 Recording service.
 */
namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class RecordingClient10 : Client<RecordingServiceClient10>
    {

    }
}
