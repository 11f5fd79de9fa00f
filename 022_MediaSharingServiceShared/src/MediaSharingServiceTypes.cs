using System;

namespace MediaSharingServiceShared
{
    /// <summary>How the tunnel messages are encrypted; sent as a number in the session request.</summary>
    public enum MediaSharingServiceEncryptionType
    {
        SHA256_128 = 1,
    }

    /// <summary>The local CYNOTEC service a relay stream is connected to; travels as a number.</summary>
    public enum CynotecServiceType
    {
        Server = 0,
        Media = 1,
        Web = 2,
    }

    [Flags]
    public enum CynotecServerFlagsType
    {
        None = 0,
    }

    public enum HandshakeResultType
    {
        Success = 0,
        InvalidSession = 1,
        InvalidSignature = 2,
    }

    /// <summary>Kind of a framed socket message: one header, then MessageLength bytes.</summary>
    public enum SocketMessageFormatType
    {
        JsonMessage = 1,
        JsonMessageWithData = 2,
        DataMessage = 3,
        MultiMessage = 4,
        EncryptedMultiMessage = 5,
    }

    /// <summary>The header in front of every framed socket message (8 bytes, little-endian).</summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct SocketMessageHeader
    {
        public SocketMessageFormatType MessageFormat;
        public uint MessageLength;
    }
}
