/*
 * Two message kinds, VcaRule (1) and EventProperties (2); no member is 0, so a default value
 * matches neither.
 */
namespace CYNOTECManagedDevices.Onvif.Events
{
    public enum MessageType
    {
        VcaRule = 1,
        EventProperties = 2
    }
}
