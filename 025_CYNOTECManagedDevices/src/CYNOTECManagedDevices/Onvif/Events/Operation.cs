/*
 * Event operation kinds numbered from 0: None, PropertyInitialized, PropertyChanged and Repeated;
 * None is the default value.
 */
namespace CYNOTECManagedDevices.Onvif.Events
{
    public enum Operation
    {
        None,
        PropertyInitialized,
        PropertyChanged,
        Repeated
    }
}
