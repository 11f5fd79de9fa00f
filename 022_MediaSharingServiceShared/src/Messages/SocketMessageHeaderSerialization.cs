/*
 * Writes and reads the 8-byte frame header in little-endian order on any machine: bytes 0-3 hold
 * the format and bytes 4-7 the length, so 02 00 00 00 10 00 00 00 reads as JsonMessageWithData
 * with 16 bytes.
 */
using System;
using System.Buffers.Binary;

namespace MediaSharingServiceShared.Messages
{
    public static class SocketMessageHeaderSerialization
    {
        /// <summary>
        /// Needs at least 8 bytes, or AsSpan throws; a format number outside the enum is passed
        /// through unchecked.
        /// </summary>
        public static SocketMessageHeader FromBytes(byte[] data)
        {
            return new SocketMessageHeader
            {
                MessageFormat = (SocketMessageFormatType)BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(0, 4)),
                MessageLength = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(4, 4)),
            };
        }

        public static byte[] GetBytes(SocketMessageHeader header)
        {
            var data = new byte[8];
            BinaryPrimitives.WriteInt32LittleEndian(data.AsSpan(0, 4), (int)header.MessageFormat);
            BinaryPrimitives.WriteUInt32LittleEndian(data.AsSpan(4, 4), header.MessageLength);
            return data;
        }
    }
}
