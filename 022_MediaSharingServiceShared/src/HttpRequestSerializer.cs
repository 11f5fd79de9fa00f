/*
 * Reads and parses HTTP-style message headers from raw bytes, from a socket or from a byte source.
 * The reader methods collect bytes up to the CR LF CR LF blank line, capped near
 * MaxMessageHeaderLength, and the parse methods turn that block into a name-to-value dictionary.
 * The body length then comes from the Content-Length entry. ReadMessageHeaderAndContentData
 * combines these steps for a buffer that is already complete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
namespace MediaSharingServiceShared
{
    public static class HttpRequestSerializer
    {
        /// <summary>
        /// Cap in bytes on a header block, used by both readers and by the delimiter scan over an
        /// in-memory buffer.
        /// </summary>
        static readonly int MaxMessageHeaderLength = 8192;

        /// <summary>
        /// Byte source for the stream-based reader. A return of -1 means no more data, and the
        /// reader turns it into an exception.
        /// </summary>
        public interface IResponseReader
        {
            int ReceiveByte();
        }

        /// <summary>
        /// Returns an empty array when the header is absent, unparsable, zero or negative, or when
        /// the peer closes before all bytes arrive, so callers see no difference between these
        /// cases. The buffer is allocated at the declared size before any byte is read.
        /// </summary>
        public static byte[] GetContentData(Socket socket, Dictionary<string, string> headerMap)
        {
            if (headerMap.ContainsKey("Content-Length"))
            {
                var parsed = int.TryParse(headerMap["Content-Length"], out var contentLength);
                if (parsed && contentLength > 0)
                {
                    var contentBuffer = new byte[contentLength];
                    var success = SocketHelper.ReceiveAllBytes(socket, contentBuffer, contentLength, SocketFlags.None);
                    if (!success)
                    {
                        return new byte[0];
                    }
                    return contentBuffer;
                }
            }
            return new byte[0];
        }

        /// <summary>
        /// Unlike GetContentData, a present but unparsable or negative value throws, while a
        /// missing header means 0. The key must match "Content-Length" exactly, because the parsed
        /// map uses the default case-sensitive comparer.
        /// </summary>
        public static int GetContentLength(Dictionary<string, string> headerMap)
        {
            if (!headerMap.ContainsKey("Content-Length"))
            {
                return 0;
            }
            var parsed = int.TryParse(headerMap["Content-Length"], out var contentLength);
            if (parsed && contentLength >= 0)
            {
                return contentLength;
            }
            throw new Exception($"Invalid content length.");
        }

        public static Dictionary<string, string> ParseRequestMessageHeader(byte[] msgHeadersData)
        {
            var split = new[] { "\r\n" };
            // A line break followed by a space or tab continues the previous line, so it is folded
            // into a space before splitting.
            var msg = Encoding.UTF8.GetString(msgHeadersData)
                .Replace("\r\n ", " ")
                .Replace("\r\n\t", " ");

            // RemoveEmptyEntries drops the blank line that ends the header block.
            string[] lines = msg.Split(split, StringSplitOptions.RemoveEmptyEntries);

            var headerMap = new Dictionary<string, string>();
            int length = lines.Length;
            if (length == 0)
            {
                throw new Exception("Message header is empty.");
            }

            for (int i = 1; i < length; i++)
            {
                var headerLine = lines[i];
                var colonIdx = headerLine.IndexOf(':');
                if (colonIdx == -1)
                    throw new Exception("Message header line doesn't contain a colon character.");

                var name = headerLine.Substring(0, colonIdx);
                // A line that ends with its colon, such as "X-Empty:", gets an empty value instead
                // of a Substring past the end.
                var value = colonIdx < (headerLine.Length - 1) ? headerLine.Substring(colonIdx + 1) : string.Empty;

                name = name.Trim();
                value = value.Trim();

                // A line such as ": value" gives an empty name after trimming and is skipped.
                if (!string.IsNullOrEmpty(name))
                {
                    // Repeated names are merged, so "Accept: a" followed by "Accept: b" gives "a,
                    // b".
                    if (headerMap.TryGetValue(name, out var existing))
                        headerMap[name] = existing + ", " + value;
                    else
                        headerMap.Add(name, value);
                }
            }

            return headerMap;
        }

        public static Dictionary<string, string> ParseResponseMessageHeader(byte[] msgHeadersData, out HttpStatusCode statusCode)
        {
            var split = new[] { "\r\n" };
            var msg = Encoding.UTF8.GetString(msgHeadersData)
                .Replace("\r\n ", " ")
                .Replace("\r\n\t", " ");

            string[] lines = msg.Split(split, StringSplitOptions.RemoveEmptyEntries);

            if (lines.Length == 0)
            {
                throw new Exception("Message header is empty.");
            }

            // parse status line
            var statusLine = lines[0];
            // The status code is the three characters after the first space: "HTTP/1.1 404 Not
            // Found" gives "404", which is NotFound. If fewer than three characters follow the
            // space, Substring throws.
            var spaceIdx = statusLine.IndexOf(' ');
            if (spaceIdx == -1)
                throw new Exception("Failed to parse HTTP response message status line.");

            // Numeric text parses even when the value is not a named member, so "999" becomes
            // (HttpStatusCode)999. Only text that is not a number or a member name falls back to
            // HttpVersionNotSupported.
            if (!Enum.TryParse<HttpStatusCode>(statusLine.Substring(spaceIdx + 1, 3), out statusCode))
            {
                statusCode = HttpStatusCode.HttpVersionNotSupported;
            }

            return HttpRequestSerializer.ParseRequestMessageHeader(msgHeadersData);
        }

        public static void ReadMessageHeaderAndContentData(byte[] data, 
            out byte[] header,
            out byte[] content, 
            out Dictionary<string, string> headerMap,
            out HttpStatusCode statusCode)
        {
            // If no blank-line delimiter is found, header stays the whole buffer and offset stays
            // 0, so all of data counts as content.
            header = data;
            content = new byte[0];
            var offset = 0;
            // skip header, find header/content delimiter
            for (var i = 0; i < (data.Length - 4); i++)
            {
                if (data[i] == '\r' && data[i + 1] == '\n' && data[i + 2] == '\r' && data[i + 3] == '\n')
                {
                    offset = i + 4;
                    header = new byte[offset];
                    Buffer.BlockCopy(data, 0, header, 0, offset);
                    break;
                }
                // Checked after the delimiter test, so this throws only once the scan passes index
                // 8192 without finding CR LF CR LF.
                if (i > MaxMessageHeaderLength)
                    throw new Exception("Length of the header exceeds max length.");
            }

            // parse header
            headerMap = HttpRequestSerializer.ParseResponseMessageHeader(header, out statusCode);

            // get and check content-length if any
            if (headerMap.ContainsKey("Content-Length"))
            {
                var parsed = int.TryParse(headerMap["Content-Length"], out var contentLength);
                if (parsed && contentLength > 0)
                {
                    // The body must fill the rest of the buffer exactly. For example, 100 bytes
                    // with the header ending at offset 60 needs Content-Length 40, and any other
                    // value throws.
                    if ((data.Length - offset) != contentLength)
                        throw new Exception("Failed to read HTTP request content data.");

                    content = new byte[contentLength];
                    Buffer.BlockCopy(data, offset, content, 0, contentLength);
                }
            }
        }

        /// <summary>
        /// End of stream surfaces as the exception from SocketHelper.ReceiveByte, which throws when
        /// zero bytes arrive.
        /// </summary>
        public static byte[] ReadMessageHeaderData(Socket socket)
        {
            var buff = new List<byte>();
            Func<int, byte> addByte = (int i) =>
            {
                if (i == -1)
                    throw new Exception("Can't read header from the data stream.");

                var b = (byte)i;
                buff.Add(b);
                return b;
            };
            do
            {
                // The && chain reads one more byte only while the CR LF CR LF pattern still
                // matches; every byte read, including the delimiter, stays in the buffer.
                if (addByte(socket.ReceiveByte()) == '\r' &&
                    addByte(socket.ReceiveByte()) == '\n' &&
                    addByte(socket.ReceiveByte()) == '\r' &&
                    addByte(socket.ReceiveByte()) == '\n')
                    break;

            } while (buff.Count <= MaxMessageHeaderLength);

            // Up to four bytes are read per pass, so the buffer can pass 8192 before the loop
            // test. A header whose delimiter ends beyond that point is rejected even though it was
            // found.
            if (buff.Count > MaxMessageHeaderLength)
                throw new Exception("Length of the header exceeds max length.");

            return buff.ToArray();
        }

        /// <summary>
        /// The returned stream's Position equals its Length after the writes, so a caller must
        /// rewind it before reading.
        /// </summary>
        public static MemoryStream ReadMessageHeaderData(IResponseReader reader)
        {
            var stream = new MemoryStream();
            Func<int, byte> addByte = (int i) =>
            {
                if (i == -1)
                    throw new Exception("Can't read header from the data stream.");

                var b = (byte)i;
                stream.WriteByte(b);
                return b;
            };
            do
            {
                if (addByte(reader.ReceiveByte()) == '\r' &&
                    addByte(reader.ReceiveByte()) == '\n' &&
                    addByte(reader.ReceiveByte()) == '\r' &&
                    addByte(reader.ReceiveByte()) == '\n')
                    break;

            } while (stream.Length <= MaxMessageHeaderLength);

            if (stream.Length > MaxMessageHeaderLength)
                throw new Exception("Length of the header exceeds max length.");

            return stream;
        }
    }
}
