/*
 * Reads one framed message from a socket: a fixed-size binary header, then a body of the length
 * the header gives. A JsonMessage body is decoded directly. A MultiMessage or
 * EncryptedMultiMessage body, decrypted with AES first if encrypted, holds nested header-plus-body
 * frames: a JSON frame, then a DataMessage frame when the JSON frame says data follows. Framing
 * that breaks the rules is logged and thrown with a ban flag; truncation or a closed connection
 * gives null. One header buffer is reused for the outer header and every nested one.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MediaSharingServiceShared.Messages;
namespace MediaSharingServiceShared
{
    /// <summary>
    /// Exception carrying whether the sender should be banned; ThrowError sets the flag for format
    /// and size violations.
    /// </summary>
    public class SocketMessageReceiverException : Exception
    {
        public SocketMessageReceiverException(string message, bool banRequested = false) : base(message)
        {
            _banRequested = banRequested;
        }

        public bool BanRequested => _banRequested;

        private readonly bool _banRequested;
    }

    public class SocketMessageReceiver
    {
        public SocketMessageReceiver(Socket socket, MediaSharingServiceEncryptionType encryptionType, byte[] encodingKey, Helpers.CommunicationStatistic comStat, Helpers.ILogger logger, CancellationToken cancellationToken = default(CancellationToken))
        {
            _socketMessageHeaderBuffer = new byte[_socketMessageHeaderSize];
            _socket = socket;
            _encryptionType = encryptionType;
            _encodingKey = encodingKey;
            _comStat = comStat;
            _logger = logger;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Logs at error level before throwing, so every rejection also appears in the log; it
        /// never returns normally.
        /// </summary>
        void ThrowError(string message, bool ban = false)
        {
            _logger.Error(message);
            throw new SocketMessageReceiverException(message, ban);
        }

        /// <summary>
        /// limitMessageLength of 0 or less turns off the per-call limit; only MaxMessageLength then
        /// applies.
        /// </summary>
        public async Task<ReceivedMessage> ReceiveMessageAsync(int limitMessageLength = 0)
        {
            // read message header from socket
            if (!await SocketHelper.ReceiveAllBytesAsync(_socket, _socketMessageHeaderBuffer, _socketMessageHeaderBuffer.Length, SocketFlags.None, _cancellationToken))
            {
                // Null means the peer closed before a full header arrived, which is distinct from
                // a rejected message.
                return null;
            }

            // The header is counted in the statistics only after it has fully arrived.
            _comStat.AddReceivedDataAmount((ulong)_socketMessageHeaderBuffer.Length);

            var msgHeader = SocketMessageHeaderSerialization.FromBytes(_socketMessageHeaderBuffer);
            var msgFormat = msgHeader.MessageFormat;
            // DataMessage passes this outer check, but ProcessMessage then rejects it with a ban
            // because it is neither JSON nor a multi-message.
            if (msgFormat != SocketMessageFormatType.JsonMessage &&
                msgFormat != SocketMessageFormatType.JsonMessageWithData &&
                msgFormat != SocketMessageFormatType.EncryptedMultiMessage &&
                msgFormat != SocketMessageFormatType.DataMessage &&
                msgFormat != SocketMessageFormatType.MultiMessage)
            {
                ThrowError($"Unsupported message format = {msgHeader.MessageFormat}, messageLen = {msgHeader.MessageLength}", true);
                return null;
            }

            // Header plus body must not exceed MaxMessageLength, which is 52,428,800 bytes, so a
            // body of exactly that size is already too long.
            if (_socketMessageHeaderSize + msgHeader.MessageLength > MaxMessageLength)
            {
                ThrowError($"Message max size exceeded, format =  {msgHeader.MessageFormat}, messageLen = {msgHeader.MessageLength}/{MaxMessageLength}", true);
                return null;
            }

            // The per-call limit compares the body length only, without the header.
            if (limitMessageLength > 0 && msgHeader.MessageLength > limitMessageLength)
            {
                ThrowError($"Message size limit exceeded, format =  {msgHeader.MessageFormat}, messageLen = {msgHeader.MessageLength}/{limitMessageLength}/", true);
                return null;
            }

            // read message data from socket
            var msgBuffer = new byte[msgHeader.MessageLength];
            // The body buffer is allocated only after both size checks, so an oversized length
            // never causes a large allocation.
            if (!await SocketHelper.ReceiveAllBytesAsync(_socket, msgBuffer, msgBuffer.Length, SocketFlags.None))
            {
                return null;
            }
            _comStat.AddReceivedDataAmount((ulong)msgBuffer.Length);

            // process message data
            return ProcessMessage(msgHeader, msgBuffer);
        }

        /// <summary>
        /// A plain JsonMessage is decoded as ASCII and returned without data. Every other path
        /// needs a multi-message container.
        /// </summary>
        ReceivedMessage ProcessMessage(SocketMessageHeader header, byte[] data)
        {
            if (header.MessageFormat == SocketMessageFormatType.JsonMessage)
            {
                var json = Encoding.ASCII.GetString(data);
                var message = Message.Deserialize<Message>(json);
                return new ReceivedMessage(message);
            }

            if (header.MessageFormat == SocketMessageFormatType.EncryptedMultiMessage)
            {
                // The decrypted body may end in zero padding from AESEncoding; ProcessData reads
                // only the frames it needs and leaves those trailing bytes unread.
                data = AESEncoding.Decrypt(data, 0, data.Length, _encodingKey);
            }

            if (header.MessageFormat != SocketMessageFormatType.EncryptedMultiMessage &&
                header.MessageFormat != SocketMessageFormatType.MultiMessage)
            {
                ThrowError($"Unexpected message format = {header.MessageFormat}, messageLen = {header.MessageLength}", true);
                return null;
            }

            int offset = 0;
            Message outMessage = null;
            bool outHasData = false;
            SocketMessageHeader msgHeader;
            msgHeader = new SocketMessageHeader();

            byte[] msgData;
            // An offset of 0 means the container was too short for a nested header or for the body
            // that header declares.
            offset = ProcessData(data, offset, out msgHeader, out msgData);
            if (offset == 0)
                return null;

            // Any other nested format leaves outMessage null, so the method returns null below
            // without banning.
            if (msgHeader.MessageFormat == SocketMessageFormatType.JsonMessage ||
                msgHeader.MessageFormat == SocketMessageFormatType.JsonMessageWithData)
            {
                var json = Encoding.ASCII.GetString(msgData);
                outMessage = Message.Deserialize<Message>(json);
            }

            outHasData = (msgHeader.MessageFormat == SocketMessageFormatType.JsonMessageWithData);

            if (outMessage == null)
                return null;

            byte[] outData = null;
            // When the JSON frame is JsonWithData, the next frame must be a DataMessage, or the
            // whole message is discarded as null.
            if (outHasData)
            {
                msgHeader = new SocketMessageHeader();

                offset = ProcessData(data, offset, out msgHeader, out msgData);
                if (offset == 0)
                    return null;

                if (msgHeader.MessageFormat != SocketMessageFormatType.DataMessage)
                    return null;
                outData = msgData;
            }

            return new ReceivedMessage(outMessage, outData);
        }

        /// <summary>
        /// Reads one nested frame at offset and returns the offset just past its body, or 0 if the
        /// bytes run out. With H the header size, a frame at offset 0 whose MessageLength is 20
        /// returns H + 20. It overwrites the shared header buffer.
        /// </summary>
        int ProcessData(byte[] data, int offset, out SocketMessageHeader header, out byte[] msgData)
        {
            header = new SocketMessageHeader();
            msgData = null;

            var remaining = data.Length - offset;
            if (_socketMessageHeaderSize > remaining)
            {
                return 0;
            }
            Buffer.BlockCopy(data, offset, _socketMessageHeaderBuffer, 0, _socketMessageHeaderBuffer.Length);
            header = SocketMessageHeaderSerialization.FromBytes(_socketMessageHeaderBuffer);
            remaining -= _socketMessageHeaderSize;
            offset += _socketMessageHeaderSize;

            if (header.MessageLength > remaining)
            {
                return 0;
            }
            msgData = new byte[header.MessageLength];
            Buffer.BlockCopy(data, offset, msgData, 0, msgData.Length);
            remaining -= (int)header.MessageLength;
            offset += (int)header.MessageLength;
            return offset;
        }

        /// <summary>
        /// The decoded message plus the body of its DataMessage frame; _data is null when no data
        /// frame was sent.
        /// </summary>
        public class ReceivedMessage
        {
            public readonly Message _message;
            public readonly byte[] _data;
            public ReceivedMessage(Message message, byte[] data = null)
            {
                _message = message;
                _data = data;
            }
        }
        readonly byte[] _socketMessageHeaderBuffer;
        /// <summary>
        /// The marshaled size of the header struct, used as the byte count for every header read,
        /// both outer and nested.
        /// </summary>
        readonly int _socketMessageHeaderSize = Marshal.SizeOf(typeof(SocketMessageHeader));
        readonly Socket _socket;
        readonly Helpers.CommunicationStatistic _comStat;
        readonly Helpers.ILogger _logger;
        readonly MediaSharingServiceEncryptionType _encryptionType;
        readonly byte[] _encodingKey;
        readonly CancellationToken _cancellationToken;

        /// <summary>
        /// 50 MiB cap on header plus body for one received message.
        /// </summary>
        const int MaxMessageLength = 50 * 1024 * 1024;
    }
}
