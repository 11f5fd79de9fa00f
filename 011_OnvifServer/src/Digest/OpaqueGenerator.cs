/*
 * Derives the opaque value as the Base64 of the MD5 hex of the remote address, so every challenge
 * to one address gets the same opaque.
 */
using System;
using System.Text;

namespace OnvifServer.Digest
{
    internal class OpaqueGenerator
    {
        private readonly MD5Encoder md5Encoder;
        public OpaqueGenerator(MD5Encoder md5Encoder)
        {
            this.md5Encoder = md5Encoder;
        }

        public string Generate(string remoteIpAddress)
        {
          // A null address makes Encode return null, and Encoding.GetBytes then throws.
          string opaqueKey = md5Encoder.Encode(remoteIpAddress);
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(opaqueKey));
        }
    }
}
