/*
 * A message asking to connect a stream, carrying server and stream Guids and a service type; its
 * Type is fixed to ConnectStream.
 */
using System;
namespace MediaSharingServiceShared.Messages
{
    public class ConnectStreamMessage : Message
    {
        public Guid ServerId { get; set; }

        public CynotecServiceType ServiceType { get; set; }

        public Guid StreamId { get; set; }

        public override MessageType Type { get; } = MessageType.ConnectStream;
    }
}
