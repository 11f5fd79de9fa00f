/*
 * Bit flags for the video encoder (1), audio encoder (2) and audio output (4) configurations; they
 * combine, so VideoEncoder | AudioOutput is 5.
 */
using System;

namespace CYNOTECManagedDevices.Onvif
{
    [Flags]
    internal enum ConfigurationFlags
    {
        None = 0,
        VideoEncoder = 0x01,
        AudioEncoder = 0x02,
        AudioOutput = 0x04,
    }
}
