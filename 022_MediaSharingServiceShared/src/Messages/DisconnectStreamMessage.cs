/*
 * A message naming, by Guid, the stream to disconnect; its Type is fixed to DisconnectStream.
 */
using System;
namespace MediaSharingServiceShared.Messages
{
    public class DisconnectStreamMessage : Message
    {
        public Guid StreamId { get; set; }

        public override MessageType Type { get; } = MessageType.DisconnectStream;
    }
}
