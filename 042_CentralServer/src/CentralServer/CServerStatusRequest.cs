/*
 * Declares a fixed 40-byte, sequentially laid out struct for unmanaged marshaling.
 */
using System.Runtime.InteropServices;

namespace CentralServer
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 40)]
    struct CServerStatusRequest
    {
        /// <summary>
        /// This is the only field, at offset 0; Size pads the remaining 32 bytes.
        /// </summary>
        long hwd;

    }

}
