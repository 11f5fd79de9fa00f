/*
 * A handshake reply with a result value and a text message; its Type is fixed to
 * HandshakeResponse.
 */
namespace MediaSharingServiceShared.Messages
{
    public class HandshakeResponseMessage : Message
    {
        public HandshakeResultType Result { get; set; }

        public string ResultMessage { get; set; }

        public override MessageType Type { get; } = MessageType.HandshakeResponse;
    }
}
