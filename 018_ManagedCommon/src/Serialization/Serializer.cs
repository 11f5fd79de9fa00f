/*
 * Two static helpers. Helpers compresses data with Deflate and back, and its string overloads wrap
 * the bytes in UTF-8 and Base64 so the compressed text stays printable. Serializer wraps Json.NET,
 * and its default output is compact and leaves out null members. Null input to any compression
 * method returns null instead of throwing.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Managed.Common.Serialization
{
    public static class Helpers
    {
        public static byte[] Compress(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            using (MemoryStream sourceStream = new MemoryStream(data))
            {
                using (MemoryStream targetStream = new MemoryStream())
                {
                    // leaveOpen keeps targetStream usable after this block. Disposing the
                    // DeflateStream first flushes its final block, so ToArray must come after this
                    // using ends.
                    using (DeflateStream compressionStream = new DeflateStream(targetStream, CompressionLevel.Fastest, true))
                    {
                        sourceStream.CopyTo(compressionStream);
                    }

                    return targetStream.ToArray();
                }
            }
        }

        public static string Compress(string text)
        {
            if (text == null)
            {
                return null;
            }

            byte[] data = Compress(Encoding.UTF8.GetBytes(text));

            // Example: "abc" becomes three UTF-8 bytes, which are deflated; the result becomes
            // Base64 text that Decompress(string) reverses.
            return Convert.ToBase64String(data);
        }

        public static byte[] Decompress(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            using (MemoryStream sourceStream = new MemoryStream())
            {
                using (MemoryStream targetStream = new MemoryStream(data))
                {
                    using (DeflateStream compressionStream = new DeflateStream(targetStream, CompressionMode.Decompress))
                    {
                        // sourceStream collects the inflated bytes read from the compressed data
                        // in targetStream.
                        compressionStream.CopyTo(sourceStream);

                        return sourceStream.ToArray();
                    }
                }
            }
        }

        public static string Decompress(string text)
        {
            if (text == null)
            {
                return null;
            }

            byte[] data = Decompress(Convert.FromBase64String(text));

            return Encoding.UTF8.GetString(data);
        }
    }

    public static class Serializer
    {
        #region Static methods

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string Serialize<T>(T @object, Formatting formatting)
        {
            return JsonConvert.SerializeObject(@object, formatting);
        }

        public static string Serialize<T>(T @object, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(@object, settings);
        }

        public static string Serialize<T>(T @object)
        {
            Formatting formatting = Formatting.None;

            // Because nulls are left out, a later Deserialize leaves those members at their
            // constructor or default values.
            return Serialize(@object, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, Formatting = formatting });
        }

        public static bool TryDeserialize<T>(string json, out T @object)
        {
            try 
            {
                @object = Deserialize<T>(json);

                return true;
            }
            catch 
            {
                // Any failure, such as malformed JSON or a type mismatch, gives false and
                // default(T) instead of an exception.
                @object = default;

                return false;
            }
        }

        #endregion
    }
}
