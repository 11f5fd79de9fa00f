/*
 * JSON message classes for the server-socket and stream exchanges and for Ping and Pong. Messages
 * about a server name it by ServerId, and messages about a stream name it by StreamId. Each
 * disconnect message adds an Error text. Each class fixes its own Type, which Message.Deserialize
 * reads back to choose the class.
 */
using System;

namespace MediaSharingServiceShared.Messages
{
    public class ServerSocketConnectMessage : Message
    {
        public Guid ServerId { get; set; }

        public CynotecServerInfo[] ServersInfo { get; set; }

        /// <summary>
        /// CynotecServerFlagsType defines only None, so Flags is 0 unless bits outside the enum are
        /// sent.
        /// </summary>
        public CynotecServerFlagsType Flags { get; set; }

        public string LocalServerAddress { get; set; }

        /// <summary>
        /// This getter-only property has an initializer, so Json.NET writes it out but cannot set
        /// it when reading. A deserialized object therefore keeps this class's value.
        /// </summary>
        public override MessageType Type { get; } = MessageType.ServerSocketConnect;
    }

    public class ServerSocketConnectedMessage : Message
    {
        public Guid ServerId { get; set; }

        public override MessageType Type { get; } = MessageType.ServerSocketConnected;
    }

    public class ServerSocketDisconnectedMessage : Message
    {
        public Guid ServerId { get; set; }

        public string Error { get; set; }

        public override MessageType Type { get; } = MessageType.ServerSocketDisconnected;
    }

    public class StreamConnectedMessage : Message
    {
        public Guid StreamId { get; set; }

        public override MessageType Type { get; } = MessageType.StreamConnected;
    }

    public class StreamDisconnectedMessage : Message
    {
        public Guid StreamId { get; set; }

        public string Error { get; set; }

        public override MessageType Type { get; } = MessageType.StreamDisconnected;
    }

    /// <summary>Announces DataSize bytes of stream data, which follow it in the same socket message.</summary>
    public class StreamDataMessage : Message
    {
        public Guid StreamId { get; set; }

        public int DataSize { get; set; }

        public override MessageType Type { get; } = MessageType.StreamData;
    }

    public class PingSocketMessage : Message
    {
        public override MessageType Type { get; } = MessageType.Ping;
    }

    public class PongSocketMessage : Message
    {
        public override MessageType Type { get; } = MessageType.Pong;
    }
}
