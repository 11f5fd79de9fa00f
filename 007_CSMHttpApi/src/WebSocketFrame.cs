/*
 * Parses WebSocket frames from a network stream and serializes outgoing frames into the WebSocket
 * wire layout. ReadFrame fills a frame in a fixed order: first the two header bytes, then the
 * extended length, whose width depends on the 7-bit length code, then the masking key if the mask
 * bit is set, and last the payload, whose size comes from both length fields. The factory methods
 * build final, unmasked frames, and the private constructor computes their length fields. ToArray
 * writes those fields back out in the same order, and Unmask decodes a received masked payload in
 * place.
 */
namespace CSM.HttpApi
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;

    public class WebSocketFrame
    {
        /// <summary>
        /// Four-byte key taken from a masked frame; an unmasked frame, or one already passed
        /// through Unmask, holds an empty array.
        /// </summary>
        private byte[] _maskingKey;
        /// <summary>
        /// The 7-bit length code: 0 to 125 is the real payload size, 126 means a 2-byte extended
        /// length follows, and 127 means an 8-byte one.
        /// </summary>
        private byte _payloadLength;
        /// <summary>
        /// Extended length in big-endian wire order, 0, 2 or 8 bytes long.
        /// </summary>
        private byte[] _extPayloadLength;
        private byte[] _payloadData;
        private WebSocketFrameOpcode _opcode;
        /// <summary>
        /// The order of the read calls cannot change. The width of the extended length comes from
        /// the header, and the payload size needs both length fields.
        /// </summary>
        public static WebSocketFrame ReadFrame(NetworkStream stream)
        {
            var webSocketFrame = new WebSocketFrame();
            webSocketFrame.ReadFrameHeader(stream);
            webSocketFrame.ReadExtendedPayloadLength(stream);
            webSocketFrame.ReadMaskingKey(stream);
            webSocketFrame.ReadPayloadData(stream);
            return webSocketFrame;
        }

        /// <summary>
        /// The factory methods give single final frames with no mask and no compression flag, ready
        /// for ToArray.
        /// </summary>
        public static WebSocketFrame CreateTextFrame(byte[] payloadData)
        {
            return new WebSocketFrame(WebSocketFrameOpcode.Text, payloadData)
            {
                IsFinal = true,
                IsCompressed = false,
                IsMasked = false
            };
        }

        public static WebSocketFrame CreatePongFrame(byte[] payloadData)
        {
            return new WebSocketFrame(WebSocketFrameOpcode.Pong, payloadData)
            {
                IsFinal = true,
                IsCompressed = false,
                IsMasked = false
            };
        }

        public static WebSocketFrame CreateCloseFrame(byte[] payloadData)
        {
            return new WebSocketFrame(WebSocketFrameOpcode.Close, payloadData)
            {
                IsFinal = true,
                IsCompressed = false,
                IsMasked = false
            };
        }

        public static WebSocketFrame CreatePingFrame(byte[] payloadData)
        {
            return new WebSocketFrame(WebSocketFrameOpcode.Ping, payloadData)
            {
                IsFinal = true,
                IsCompressed = false,
                IsMasked = false
            };
        }

        /// <summary>
        /// Each payload byte is XORed with the key byte at its index modulo 4, so with key bytes A
        /// B C D, byte 5 uses B. On an unmasked frame the method does nothing.
        /// </summary>
        public void Unmask()
        {
            if (IsMasked)
            {
                for (int i = 0, len = _payloadData.Length; i < len; i++)
                    _payloadData[i] = (byte)(_payloadData[i] ^ _maskingKey[i % 4]);

                // Clearing the key and the flag keeps ToArray from writing a key or marking the
                // decoded payload as masked.
                _maskingKey = new byte[] { };

                IsMasked = false;
            }
        }

        public byte[] ToArray()
        {
            using (var ms = new MemoryStream())
            {
                // First byte: the FIN bit 0x80 plus the opcode, so a final Text frame gives 0x80 +
                // 1 = 0x81.
                var first = (byte)((IsFinal ? 128 : 0) + (byte)_opcode);
                var second = (byte)((IsMasked ? 128 : 0) + _payloadLength);
                // Both bytes are packed into a ushort, and the bytes are reversed from
                // BitConverter's host order. On a little-endian machine, header 0x8105 comes out
                // as 05 81 and is reversed to 81 05.
                var header = (ushort)((first * 256) + second);
                var bytes = BitConverter.GetBytes(header);
                Array.Reverse(bytes);

                ms.Write(bytes, 0, 2);

                // Only length codes 126 and 127 carry an extended length, of 2 or 8 bytes.
                if (_payloadLength > 125)
                {
                    var len = _payloadLength == 126 ? 2 : 8;
                    ms.Write(_extPayloadLength, 0, len);
                }

                if (IsMasked)
                    ms.Write(_maskingKey, 0, 4);

                if (_payloadLength > 0)
                {
                    var payload = _payloadData.ToArray();

                    if (_payloadLength < 127)
                        ms.Write(payload, 0, payload.Length);
                    else
                    {
                        using (var input = new MemoryStream(payload))
                            input.CopyTo(ms, 1024);
                    }
                }

                ms.Close();

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns the stored array itself, so Unmask and any change made by a caller show through
        /// it.
        /// </summary>
        public byte[] PayloadData
        {
            get
            {
                return _payloadData;
            }
        }

        /// <summary>
        /// This is the 7-bit code, not the byte count, for payloads of 126 bytes or more.
        /// </summary>
        public byte PayloadLength
        {
            get
            {
                return _payloadLength;
            }
        }

        public bool IsMasked { get; private set; }

        public bool IsBinary
        {
            get
            {
                return _opcode == WebSocketFrameOpcode.Binary;
            }
        }

        public bool IsClose
        {
            get
            {
                return _opcode == WebSocketFrameOpcode.Close;
            }
        }

        public bool IsCompressed { get; private set; }

        public bool IsContinuation
        {
            get
            {
                return _opcode == WebSocketFrameOpcode.Cont;
            }
        }

        public bool IsControl
        {
            get
            {
                return _opcode == WebSocketFrameOpcode.Close;
            }
        }

        public bool IsData
        {
            get
            {
                return _opcode == WebSocketFrameOpcode.Text || _opcode == WebSocketFrameOpcode.Binary;
            }
        }

        public bool IsFinal { get; private set; }

        /// <summary>
        /// A frame counts as a fragment when FIN is clear or when it continues an earlier message,
        /// so a last continuation frame (FIN set, opcode 0) also counts.
        /// </summary>
        public bool IsFragment
        {
            get
            {
                return !IsFinal || _opcode == WebSocketFrameOpcode.Cont;
            }
        }

        public bool IsPing
        {
            get
            {
                return _opcode == WebSocketFrameOpcode.Ping;
            }
        }

        public bool IsPong
        {
            get
            {
                return _opcode == WebSocketFrameOpcode.Pong;
            }
        }

        public bool IsText
        {
            get
            {
                return _opcode == WebSocketFrameOpcode.Text;
            }
        }

        /// <summary>
        /// Used by ReadFrame, which fills every field from the stream.
        /// </summary>
        private WebSocketFrame()
        {
        }

        /// <summary>
        /// Chooses the length encoding from the payload size. 100 bytes gives code 100 and no
        /// extension; 300 bytes gives code 126 and extension 01 2C; 70000 bytes gives code 127 and
        /// the 8-byte extension 00 00 00 00 00 01 11 70.
        /// </summary>
        private WebSocketFrame(WebSocketFrameOpcode opcode, byte[] payloadData)
        {
            _opcode = opcode;
            _payloadData = payloadData;

            // A null payload throws here; pass an empty array for an empty frame.
            var payloadLength = payloadData.Length;

            if (payloadLength < 126)
            {
                _payloadLength = (byte)payloadLength;
                _extPayloadLength = new byte[] { };
            }
            else if (payloadLength < 65536)
            {
                _payloadLength = 126;
                // BitConverter gives host byte order, and the reverse turns it into big-endian
                // wire order on a little-endian machine.
                _extPayloadLength = BitConverter.GetBytes((ushort)payloadLength);
                Array.Reverse(_extPayloadLength);
            }
            else
            {
                _payloadLength = 127;
                _extPayloadLength = BitConverter.GetBytes((ulong)payloadLength);
                Array.Reverse(_extPayloadLength);
            }
        }

        /// <summary>
        /// Returns a reversed copy of the extended length, putting the big-endian wire bytes into
        /// the order BitConverter reads on a little-endian machine, and leaves the stored field
        /// that ToArray writes unchanged.
        /// </summary>
        private byte[] GetReverseExtPayloadLength()
        {
            var len = _extPayloadLength.LongLength;
            var bytes = new byte[len];
            long i;
            long j;
            i = len;
            j = 0;
            while (j <= i - 1)
            {
                bytes[j] = _extPayloadLength[i - 1 - j];
                j += 1;
            }

            return bytes;
        }

        /// <summary>
        /// Decodes the real payload size from the length code and extension. For code 126 with
        /// extension 01 2C, the reversed bytes 2C 01 read as 300.
        /// </summary>
        private ulong ExactPayloadLength
        {
            get
            {
                if (_payloadLength < 126)
                {
                    return _payloadLength;
                }
                else if (_payloadLength == 126)
                {
                    return BitConverter.ToUInt16(GetReverseExtPayloadLength(), 0);
                }
                else
                {
                    return BitConverter.ToUInt64(GetReverseExtPayloadLength(), 0);
                }
            }
        }

        private int ExtendedPayloadLengthWidth
        {
            get
            {
                if (_payloadLength >= 126)
                {
                    return _payloadLength == 126 ? 2 : 8;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Example: header bytes 81 85 give FIN set, compression bit clear, opcode Text, mask set
        /// and length code 5.
        /// </summary>
        private void ReadFrameHeader(NetworkStream stream)
        {
            var bytes = NetworkStreamHelper.ReadBytes(stream, 2);

            if (bytes.Length != 2)
            {
                throw new Exception("Can't read header part of a web socket frame.");
            }

            IsFinal = (bytes[0] & 0x80) == 0x80;
            IsCompressed = (bytes[0] & 0x40) == 0x40;
            IsMasked = (bytes[1] & 0x80) == 0x80;
            _opcode = (WebSocketFrameOpcode) (bytes[0] & 0x0F);
            _payloadLength = (byte)(bytes[1] & 0x7F);
        }

        /// <summary>
        /// Must run after ReadFrameHeader, since the width comes from the length code that
        /// ReadFrameHeader stored.
        /// </summary>
        private void ReadExtendedPayloadLength(NetworkStream stream)
        {
            var width = ExtendedPayloadLengthWidth;

            if (width == 0)
            {
                _extPayloadLength = new byte[] { };

                return;
            }

            var bytes = NetworkStreamHelper.ReadBytes(stream, width);

            if (bytes.Length != width)
            {
                throw new Exception("Can't read web socket frame extended payload length.");
            }

            _extPayloadLength = bytes;
        }

        /// <summary>
        /// An unmasked frame gets an empty key, so Unmask and ToArray skip it.
        /// </summary>
        private void ReadMaskingKey(NetworkStream stream)
        {
            if (!IsMasked)
            {
                _maskingKey = new byte[] { };

                return;
            }

            int len = 4;
            var bytes = NetworkStreamHelper.ReadBytes(stream, len);

            if (bytes.Length != len)
            {
                throw new Exception("Can't read a web socket frame masking key.");
            }

            _maskingKey = bytes;
        }

        private void ReadPayloadData(NetworkStream stream)
        {
            var exactLen = ExactPayloadLength;

            // A ulong above long.MaxValue would turn negative in the cast below, so it is rejected
            // first.
            if (exactLen > long.MaxValue)
            {
                throw new Exception("Payload data of a web socket frame is too big.");
            }

            var len = (long)exactLen;

            // A zero length reads nothing from the stream and stores an empty array.
            if (len == 0)
            {
                _payloadData = new byte[] { };
                return;
            }

            // Code 127 lengths use the long overload with a 1024 chunk argument; shorter lengths
            // fit in an int.
            var bytes = _payloadLength > 126 ? NetworkStreamHelper.ReadBytes(stream, len, 1024) : NetworkStreamHelper.ReadBytes(stream, (int)len);

            // A short read becomes an exception, so a frame returned by ReadFrame holds exactly
            // the declared number of payload bytes.
            if (bytes.Length != len)
            {
                throw new Exception("Can't read a web socket frame payload data.");
            }

            _payloadData = bytes;
        }
    }
}
