/*
 * Builds framed messages in the layout that SocketMessageReceiver reads: a binary header with
 * format and body length, then the body. JSON text is sent alone as a JsonMessage frame, or nested
 * inside a MultiMessage or EncryptedMultiMessage container together with an optional DataMessage
 * frame. Container bodies are built lazily from their children's header and body bytes, and
 * encrypted ones are AES-encrypted as a whole. A lock keeps each header and body pair together on
 * the socket across threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using MediaSharingServiceShared.Messages;
using static MediaSharingServiceShared.Messages.SocketMessageHeaderSerialization;
namespace MediaSharingServiceShared
{
    public class SocketMessageSender
    {
        private readonly Socket _socket;

        private readonly MediaSharingServiceEncryptionType _encryptionType;

        private readonly byte[] _encodingKey;

        private readonly Helpers.CommunicationStatistic _comStat;

        public SocketMessageSender(Socket socket, MediaSharingServiceEncryptionType encryptionType, byte[] encodingKey, Helpers.CommunicationStatistic comStat)
        {
            _socket = socket;
            _encryptionType = encryptionType;
            _encodingKey = encodingKey;
            _comStat = comStat;
        }

        /// <summary>
        /// Requests encryption. Data, if given, travels as a DataMessage frame after the JSON
        /// frame.
        /// </summary>
        public void SendEncryptedJsonMessage(Guid streamGuid, string json, byte[] data = null)
        {
            // Encoding.ASCII replaces characters outside ASCII with '?', so such text does not
            // arrive unchanged.
            byte[] messageData = Encoding.ASCII.GetBytes(json);
            SendJsonMessage(Guid.Empty, true, messageData, data);
        }

        /// <summary>
        /// Sends one plain JsonMessage frame with no container and no encryption.
        /// </summary>
        public void SendJsonMessage(string json)
        {
            byte[] messageData = Encoding.ASCII.GetBytes(json);
            SendJsonMessage(Guid.Empty, false, messageData);
        }
        private void SendJsonMessage(Guid streamGuid, bool encryptRequired, byte[] json, byte[] jsonData = null)
        {
            PreparedMessage messageJson = null;
            PreparedMessage messageData = null;
            if (jsonData == null)
            {
                messageJson = new PreparedMessage(SocketMessageFormatType.JsonMessage, json);
            }
            else
            {
                messageJson = new PreparedMessage(SocketMessageFormatType.JsonMessageWithData, json);
                messageData = new PreparedMessage(SocketMessageFormatType.DataMessage, jsonData);
            }
            
            // Attached data always forces a container. Without encryption and data the result is a
            // bare JsonMessage; data alone gives MultiMessage[JsonWithData, Data]; encryption
            // alone gives EncryptedMultiMessage[Json]; both give
            // EncryptedMultiMessage[JsonWithData, Data].
            bool encryptionRequired = encryptRequired || messageData != null;
            PreparedMessage message = null;
            if (!encryptionRequired)
            {
                message = messageJson;
            }
            else
            {
                message = new PreparedMessage(encryptRequired ? SocketMessageFormatType.EncryptedMultiMessage : SocketMessageFormatType.MultiMessage);
                message.Attach(messageJson);
                if (messageData != null)
                {
                    message.Attach(messageData);
                }
            }
            // Only an EncryptedMultiMessage container sets the encrypt flag. Encryption replaces
            // its body before GetHeaderData reads the length, so the header carries the ciphertext
            // length, a multiple of 16.
            if (message.IsEncryptionRequred())
            {
                message.EncyptData(_encodingKey);
            }
            // The header is built first, which fixes the container body; GetData then returns the
            // same bytes because PrepareData runs only while the body is null.
            SendData(streamGuid, message.GetHeaderData(), message.GetData());
        }

        private void SendData(Guid streamGuid, byte[] data, byte[] data2 = null, byte[] data3 = null)
        {
            // The lock keeps one caller's header and body writes together, so frames from
            // different threads do not interleave.
            lock(this)
            {
                _socket.Send(data, 0, data.Length, SocketFlags.None);
                ulong size = (ulong)data.Length;
                if (data2 != null)
                {
                    _socket.Send(data2, 0, data2.Length, SocketFlags.None);
                    size += (ulong)data2.Length;
                }
                if (data3 != null)
                {
                    _socket.Send(data3, 0, data3.Length, SocketFlags.None);
                    size += (ulong)data3.Length;
                }
                // Statistics are updated only after every buffer has been handed to Send.
                _comStat.AddSentDataAmount(size);
            }
        }

        /// <summary>
        /// Either a leaf that holds its own bytes or a container that holds child frames. A
        /// container's body is the concatenation of each child's header and body, built on first
        /// use.
        /// </summary>
        private class PreparedMessage
        {
            public PreparedMessage(SocketMessageFormatType formatType, byte[] data = null)
            {
                // _header starts as a default struct; only the format is set here, and the length
                // is filled in when the header bytes are requested.
                _header.MessageFormat = formatType;
                _data = data;
                _encrypt = formatType == SocketMessageFormatType.EncryptedMultiMessage;
            }

            public byte[] GetHeaderData()
            {
                PrepareData();
                // The length is taken from the body as it is at call time, so after encryption it
                // is the ciphertext length.
                _header.MessageLength = (uint)_data.Length;
                return GetBytes(_header);
            }

            public byte[] GetData()
            {
                PrepareData();
                return _data;
            }

            public void Attach(PreparedMessage message)
            {
                _attachedMessages.Add(message);
            }

            public bool IsEncryptionRequred()
            {
                return _encrypt;
            }

            private SocketMessageHeader _header;
            private byte[] _data;
            private List<PreparedMessage> _attachedMessages = new List<PreparedMessage>();
            private  bool _encrypt;

            public void EncyptData(byte[] encodingKey)
            {
                PrepareData();
                _data = AESEncoding.Encrypt(_data, encodingKey);
            }

            /// <summary>
            /// The body is built only once: children attached after the first call are ignored, and
            /// a container with no children gets an empty body.
            /// </summary>
            private void PrepareData()
            {
                if (_data == null)
                {
                    using (var stream = new MemoryStream())
                    {
                        foreach (var p in _attachedMessages)
                        {
                            var header = p.GetHeaderData();
                            stream.Write(header, 0, header.Length);
                            var data = p.GetData();
                            stream.Write(data, 0, data.Length);
                        }
                        _data = stream.ToArray();
                    }
                }
            }
        }
    }
}
