/*
 * Picks the main stream or the sub stream; MainStream is 0, the default.
 */
namespace CYNOTECManagedDevices.Onvif
{
    internal enum StreamKind
    {
		MainStream,
		SubStream
    }
}
