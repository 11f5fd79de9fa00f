/*
 * Encrypts and decrypts byte arrays with AES in CBC mode and zero padding. The AES key and IV are
 * both derived from one shared secret, so the two methods agree without passing an IV along.
 * Encrypt output fed to Decrypt with the same secret gives back the plaintext, padded with zeros
 * to a 16-byte multiple. Both methods push data through a CryptoStream into a MemoryStream and
 * read the buffer only after the stream is closed.
 */
using System;
using System.IO;
using System.Security.Cryptography;
namespace MediaSharingServiceShared
{
    public static class AESEncoding
    {
        public static byte[] Encrypt(byte[] secretMessage, byte[] cryptKey)
        {
            if (cryptKey == null || cryptKey.Length == 0)
            {
                throw new ArgumentException("Crypt key length needs to be more than zero!", "cryptKey");
            }
            if (secretMessage == null || secretMessage.Length < 1)
            {
                throw new ArgumentException("Secret Message Required!", "secretMessage");
            }
            // SHA-256 yields 32 bytes, which selects AES-256, and MD5 yields 16 bytes, matching
            // the AES block size that the IV must have.
            byte[] key = SHA256.Create().ComputeHash(cryptKey);
            byte[] iv = MD5.Create().ComputeHash(cryptKey);
            // With PaddingMode.Zeros a 5-byte message becomes 16 bytes of ciphertext, a 16-byte
            // message stays 16 and a 17-byte one becomes 32.
            using (AesManaged aes = new AesManaged
            {
                Key = key,
                IV = iv,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.Zeros
            })
            using (ICryptoTransform crypto = aes.CreateEncryptor())
            using (MemoryStream output = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(output, crypto, CryptoStreamMode.Write))
                using (BinaryWriter writer = new BinaryWriter(cs))
                {
                    writer.Write(secretMessage);
                }
                // ToArray runs after the inner usings close, because disposing the CryptoStream
                // flushes the final block; MemoryStream.ToArray still works after the stream is
                // closed.
                return output.ToArray();
            }
        }

        /// <summary>
        /// Only the slice from offset to offset+count is decrypted, and the emptiness check looks
        /// at the whole array rather than count. Zero padding is not stripped, so a 5-byte message
        /// comes back as 16 bytes with 11 trailing zeros.
        /// </summary>
        public static byte[] Decrypt(byte[] encryptedMessage, int offset, int count, byte[] cryptKey)
        {
            if (cryptKey == null || cryptKey.Length == 0)
            {
                throw new ArgumentException("Crypt key length needs to be more than zero!", "cryptKey");
            }
            if (encryptedMessage == null || encryptedMessage.Length == 0)
            {
                throw new ArgumentException("Encrypted Message Required!", "encryptedMessage");
            }
            byte[] key = SHA256.Create().ComputeHash(cryptKey);
            byte[] iv = MD5.Create().ComputeHash(cryptKey);
            using (AesManaged aes = new AesManaged
            {
                Key = key,
                IV = iv,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.Zeros
            })
            using (ICryptoTransform crypto = aes.CreateDecryptor())
            using (MemoryStream output = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(output, crypto, CryptoStreamMode.Write))
                using (BinaryWriter writer = new BinaryWriter(cs))
                {
                    writer.Write(encryptedMessage, offset, count);
                }
                return output.ToArray();
            }
        }
    }
}
