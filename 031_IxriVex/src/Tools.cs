/*
 * Holds size constants in powers of 1024 and computes MD5 fingerprints over the first or last
 * count bytes of a file, returned as lowercase hex.
 */
using System.IO;
using System.Security.Cryptography;

namespace IxriVex
{
    public static class Tools
    {
        public const int KB = 1024;

        public const int MB = 1048576;

        public const int GB = 1073741824;

        public static string GetFileEndingMd5Hash(string path, int count = 32768)
        {
            using FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 65536 + 1024);
            // Seeks only when the file is longer than count. Example: a 100000-byte file with
            // count 32768 hashes bytes 67232 to 99999. A shorter file is read from its start.
            if (stream.Length > count)
            {
                stream.Seek(-count, SeekOrigin.End);
            }
            byte[] data = new byte[count];
            int length = stream.Read(data, 0, count);
            using var md5 = MD5.Create();
            // Only the first length bytes are hashed, so a short read doesn't include the buffer's
            // zeroed tail. BitConverter gives "AB-CD…", which is stripped and lowercased to 32 hex
            // characters.
            return System.BitConverter.ToString(md5.ComputeHash(data, 0, length)).Replace("-", "").ToLower();
        }

        public static string GetFileBeginningMd5Hash(string path, int count = 32768)
        {
            using FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 65536 + 1024);
            byte[] data = new byte[count];
            // Reads once from offset 0, hashing at most count bytes, or fewer for a smaller file.
            int length = stream.Read(data, 0, count);
            using var md5 = MD5.Create();
            return System.BitConverter.ToString(md5.ComputeHash(data, 0, length)).Replace("-", "").ToLower();
        }

        public static long GetFileLength(string path)
        {
            return new FileInfo(path).Length;
        }
    }
}
