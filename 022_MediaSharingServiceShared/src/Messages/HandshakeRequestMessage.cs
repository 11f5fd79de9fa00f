/*
 * A handshake request carrying the session id, connection id, timestamp and signature as strings;
 * its Type is fixed to HandshakeRequest.
 */
using System;
namespace MediaSharingServiceShared.Messages
{
    public class HandshakeRequestMessage : Message
    {
        public string SessionId { get; set; }

        public string ConnectionId { get; set; }

        public string TimeStamp { get; set; }

        public string Signature { get; set; }

        public override MessageType Type { get; } = MessageType.HandshakeRequest;
    }
}
