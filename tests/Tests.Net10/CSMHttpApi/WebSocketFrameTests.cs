/*
 * Tests WebSocketFrame's reading and writing over a real loopback TCP pair. Bytes written on the
 * client socket are read as frames from the server stream. ClientFrame builds masked client frames
 * by hand, and the Create methods build server frames. The tests cover fragmentation, unmasking,
 * the three payload-length forms, control frames and a frame that ends too early.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CSM.HttpApi;
using Xunit;

namespace Tests.CSMHttpApi
{
    public class WebSocketFrameTests : IDisposable
    {
        private readonly TcpClient _client;
        private readonly TcpClient _server;
        private readonly NetworkStream _serverStream;

        /// <summary>
        /// Port 0 lets the system pick a free port. Once the single connection is accepted the
        /// listener is stopped. The read timeout makes a read that never gets data fail after 5
        /// seconds instead of hanging.
        /// </summary>
        public WebSocketFrameTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _client = new TcpClient();
            _client.Connect((IPEndPoint)listener.LocalEndpoint);
            _server = listener.AcceptTcpClient();
            listener.Stop();
            _serverStream = _server.GetStream();
            _serverStream.ReadTimeout = 5000;
        }

        public void Dispose()
        {
            _client.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// The parts are joined into one write, so several frames can reach the reader back to
        /// back.
        /// </summary>
        private void Send(params byte[][] parts)
        {
            var data = parts.SelectMany(p => p).ToArray();
            _client.GetStream().Write(data, 0, data.Length);
        }

        // A frame as a client sends it: masked, with the given FIN bit and opcode.
        private static byte[] ClientFrame(bool fin, byte opcode, byte[] payload)
        {
            // A fixed masking key keeps the frame bytes the same on every run.
            var key = new byte[] { 0x37, 0xfa, 0x21, 0x3d };
            // Each payload byte is XORed with key[i % 4], the masking rule of RFC 6455.
            var masked = payload.Select((b, i) => (byte)(b ^ key[i % 4])).ToArray();
            // The length is OR-ed into the 7-bit field together with the mask bit, so this helper
            // only builds payloads shorter than 126 bytes.
            return new[] { (byte)((fin ? 0x80 : 0) | opcode), (byte)(0x80 | payload.Length) }.Concat(key).Concat(masked).ToArray();
        }

        [Fact]
        public void MaskedFragmentedTextIsReadAndUnmasked()
        {
            // Opcode 1 (text) with FIN clear starts the message, and opcode 0 (continuation) with
            // FIN set ends it.
            Send(ClientFrame(false, 1, Encoding.UTF8.GetBytes("Hel")), ClientFrame(true, 0, Encoding.UTF8.GetBytes("lo")));

            var first = WebSocketFrame.ReadFrame(_serverStream);
            Assert.True(first.IsText && first.IsMasked && first.IsFragment && !first.IsFinal);
            first.Unmask();
            Assert.False(first.IsMasked);
            Assert.Equal("Hel", Encoding.UTF8.GetString(first.PayloadData));

            var second = WebSocketFrame.ReadFrame(_serverStream);
            Assert.True(second.IsContinuation && second.IsFinal && second.IsFragment);
            second.Unmask();
            Assert.Equal("lo", Encoding.UTF8.GetString(second.PayloadData));
        }

        [Fact]
        public void CreatedFramesOfEachLengthFormReadBack()
        {
            // 5 fits the 7-bit length, 300 needs the 16-bit extended length (126), and 70000 needs
            // the 64-bit extended length (127).
            foreach (int length in new[] { 5, 300, 70000 })
            {
                var payload = Enumerable.Range(0, length).Select(i => (byte)i).ToArray();
                var bytes = WebSocketFrame.CreateTextFrame(payload).ToArray();
                // 0x81 is FIN plus the text opcode. Server frames are not masked, which is why
                // IsMasked is false below.
                Assert.Equal(0x81, bytes[0]);
                Send(bytes);

                var frame = WebSocketFrame.ReadFrame(_serverStream);
                Assert.True(frame.IsText && frame.IsFinal && !frame.IsMasked);
                Assert.Equal(payload, frame.PayloadData);
            }
        }

        [Fact]
        public void CloseAndPingFramesAreRecognised()
        {
            // 0x03E8 is close status 1000, normal closure, in network byte order.
            var status = new byte[] { 0x03, 0xE8 };
            Send(WebSocketFrame.CreateCloseFrame(status).ToArray(), ClientFrame(true, 9, new byte[] { 7 }));

            var close = WebSocketFrame.ReadFrame(_serverStream);
            Assert.True(close.IsClose && close.IsControl && !close.IsData);
            Assert.Equal(status, close.PayloadData);

            var ping = WebSocketFrame.ReadFrame(_serverStream);
            Assert.True(ping.IsPing);
            ping.Unmask();
            // 0x8A is FIN plus pong opcode 10, followed by the unmasked length 1 and the ping's
            // payload byte.
            Assert.Equal(new byte[] { 0x8A, 1, 7 }, WebSocketFrame.CreatePongFrame(ping.PayloadData).ToArray());
        }

        [Fact]
        public void TruncatedFrameThrows()
        {
            // The header claims 10 payload bytes but only 2 follow. Shutting down the send side
            // ends the stream, so the read runs out of data instead of timing out. Assert.Throws
            // requires the exact type Exception.
            Send(new byte[] { 0x81, 10, 1, 2 });
            _client.Client.Shutdown(SocketShutdown.Send);
            Assert.Throws<Exception>(() => WebSocketFrame.ReadFrame(_serverStream));
        }
    }
}
