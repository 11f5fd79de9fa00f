/*
 * Hashes the ASCII bytes of a string with MD5 and returns the digest as 32 lowercase hex
 * characters; null input returns null.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace OnvifServer.Digest
{
    internal class MD5Encoder
    {
        private readonly MD5 md5 = MD5.Create();

        public virtual string Encode(string stringToEncode)
        {
            if (stringToEncode == null)
            {
                return null;
            }

            // Encoding.ASCII replaces any non-ASCII character with '?' before hashing.
            return ConvertToHexString(md5.ComputeHash(Encoding.ASCII.GetBytes(stringToEncode)));
        }

        private static string ConvertToHexString(IEnumerable<byte> hash)
        {
            StringBuilder sb = new();
            //build hash as a hex string
            foreach (byte b in hash)
            {
                // x2 pads each byte to two digits, so 0x0a becomes "0a".
                _ = sb.AppendFormat("{0:x2}", b);
            }

            return sb.ToString();
        }
    }
}
