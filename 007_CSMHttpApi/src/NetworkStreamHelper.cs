namespace CSM.HttpApi
{
    using System;
    using System.IO;
    using System.Net.Sockets;

    /// <summary>
    /// Reads an exact number of bytes from a stream; at the end of the stream fewer bytes come back.
    /// </summary>
    public static class NetworkStreamHelper
    {
        public static byte[] ReadBytes(NetworkStream stream, int length)
        {
            var buffer = new byte[length];
            var offset = 0;

            while (offset < length)
            {
                var read = stream.Read(buffer, offset, length - offset);
                if (read == 0)
                    break;
                offset += read;
            }

            if (offset < length)
                Array.Resize(ref buffer, offset);

            return buffer;
        }

        public static byte[] ReadBytes(NetworkStream stream, long length, int bufferSize)
        {
            using (var ms = new MemoryStream())
            {
                var buffer = new byte[bufferSize];

                while (ms.Length < length)
                {
                    var read = stream.Read(buffer, 0, (int)Math.Min(bufferSize, length - ms.Length));
                    if (read == 0)
                        break;
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }
    }
}
