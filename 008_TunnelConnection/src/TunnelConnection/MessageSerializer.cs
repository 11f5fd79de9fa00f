/*
 * Reads an HTTP message body from a network stream once the headers have been parsed into a map,
 * using the Content-Length value to decide how many bytes to take.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace TunnelConnection
{
    public static class MessageSerializer
    {
        public static byte[] GetContentData(NetworkStream stream, Dictionary<string, string> headerMap)
        {
            if (!headerMap.ContainsKey("Content-Length"))
            {
                return new byte[0];
            }

            if (int.TryParse(headerMap["Content-Length"], out int contentLength)
                && contentLength > 0)
            {
                using (var contentData = new MemoryStream())
                {
                    // The buffer is capped at 81920 bytes; for a length of 200000 the loop asks
                    // for at most 81920, 81920 and then 36160 bytes, and takes more passes if Read
                    // returns less.
                    var chunkBuf = new byte[Math.Min(contentLength, 81920)];
                    int totalRead = 0;
                    while (totalRead < contentLength)
                    {
                        int read = stream.Read(chunkBuf, 0, Math.Min(chunkBuf.Length, contentLength - totalRead));
                        // A zero return means the stream ended before the declared length arrived,
                        // so a short body raises instead of being returned in part.
                        if (read <= 0)
                        {
                            throw new Exception("Failed to read HTTP request content data.");
                        }

                        contentData.Write(chunkBuf, 0, read);
                        totalRead += read;
                    }

                    return contentData.ToArray();
                }
            }

            // A non-numeric, zero or negative length is handled like a missing header.
            return new byte[0];
        }

    }
}
