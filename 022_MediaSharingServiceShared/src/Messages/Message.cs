/*
 * Turns JSON text into the matching message object: Deserialize reads the Type property, looks up
 * the class registered for that value and lets Json.NET fill that class from the same JSON. The
 * concrete messages fix their own Type, so the JSON they serialize to carries the value this
 * lookup needs.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace MediaSharingServiceShared.Messages
{
    /// <summary>
    /// A JSON socket message. Its Type names the concrete class, which Deserialize creates.
    /// </summary>
    public abstract class Message
    {
        /// <summary>
        /// Members are numbered 0 to 11 in this order (Ping is 10), and Json.NET writes these
        /// numbers by default; inserting a member changes the number of every member after it.
        /// </summary>
        public enum MessageType
        {
            HandshakeRequest,
            HandshakeResponse,
            ServerSocketConnect,
            ServerSocketConnected,
            ServerSocketDisconnected,
            ConnectStream,
            DisconnectStream,
            StreamConnected,
            StreamDisconnected,
            StreamData,
            Ping,
            Pong,
        }

        public abstract MessageType Type { get; }

        /// <summary>
        /// A MessageType needs an entry here, or Deserialize rejects every message of that type
        /// with FormatException.
        /// </summary>
        private static readonly Dictionary<MessageType, Type> Types = new Dictionary<MessageType, Type>
        {
            { MessageType.HandshakeRequest, typeof(HandshakeRequestMessage) },
            { MessageType.HandshakeResponse, typeof(HandshakeResponseMessage) },
            { MessageType.ServerSocketConnect, typeof(ServerSocketConnectMessage) },
            { MessageType.ServerSocketConnected, typeof(ServerSocketConnectedMessage) },
            { MessageType.ServerSocketDisconnected, typeof(ServerSocketDisconnectedMessage) },
            { MessageType.ConnectStream, typeof(ConnectStreamMessage) },
            { MessageType.DisconnectStream, typeof(DisconnectStreamMessage) },
            { MessageType.StreamConnected, typeof(StreamConnectedMessage) },
            { MessageType.StreamDisconnected, typeof(StreamDisconnectedMessage) },
            { MessageType.StreamData, typeof(StreamDataMessage) },
            { MessageType.Ping, typeof(PingSocketMessage) },
            { MessageType.Pong, typeof(PongSocketMessage) },
        };

        public static T Deserialize<T>(string json) where T : Message
        {
            var jObject = JObject.Parse(json);
            // nameof(Type) is the text "Type"; when the JSON has no such property the null falls
            // through to the FormatException.
            var type = jObject.GetValue(nameof(Type))?.ToObject<MessageType>()
                ?? throw new FormatException("The message has no Type.");
            if (!Types.TryGetValue(type, out Type messageClass))
                throw new FormatException($"Unknown message type {type}.");
            // The cast throws InvalidCastException when the class found is not a T, for example
            // when a StreamDataMessage is requested but the JSON says Ping.
            return (T)jObject.ToObject(messageClass);
        }
    }
}
