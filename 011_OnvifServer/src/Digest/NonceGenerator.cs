/*
 * Builds a nonce as the Base64 of "random:hash". The random part is 8 characters drawn from a
 * cryptographic random generator. The hash is the MD5 hex of the random part, the remote address
 * and a private key, which ties the nonce to the client address. Every call produces a new random
 * part, so repeated challenges to one address get different nonces.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace OnvifServer.Digest
{
    internal class NonceGenerator
    {
        private readonly RandomNumberGenerator _random = RandomNumberGenerator.Create();
        private readonly string privateKey;
        private readonly MD5Encoder md5Encoder;

        public NonceGenerator(string privateKey, MD5Encoder md5Encoder)
        {
            this.privateKey = privateKey;
            this.md5Encoder = md5Encoder;
        }

        public string Generate(string remoteIpAddress)
        {
            string randomString = RandomString(8);
            string encodedString = Encode(randomString, remoteIpAddress);
            string secretPair = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", randomString, encodedString);
            // The Base64 step makes the colon-separated pair a single opaque token for the header.
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(secretPair));
        }

        private string Encode(string randomString, string ipAddress)
        {
            if (randomString == null)
            {
                return null;
            }

            string stringToEncode = string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", randomString, ipAddress, privateKey);
            return md5Encoder.Encode(stringToEncode);
        }

        /// <summary>
        /// Each random byte picks a character by modulo over the 36-character alphabet. For
        /// example, byte 40 gives index 4, which is 'E'.
        /// </summary>
        private string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
            char[] buffer = new char[length];
            byte[] randomBytes = new byte[length];
            _random.GetBytes(randomBytes);
            // Fills the buffer from the last index down to 0.
            while (--length >= 0)
            {
                buffer[length] = chars[randomBytes[length] % chars.Length];
            }

            return new string(buffer);
        }
    }
}
