/*
 * Flags for authentication schemes; Digest (1) and Wss (2) combine bitwise to 3, and None is 0.
 */
using System;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    [Flags]
    public enum AuthentificationOptions
    {
        None = 0,
        Digest = 0x1,
        Wss = 0x2,
    }
}
