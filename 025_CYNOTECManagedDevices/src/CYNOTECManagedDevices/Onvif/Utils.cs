/*
 * Hashing and text cleanup helpers for strings.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace CYNOTECManagedDevices.Onvif
{
    internal static class Utils
    {
        public static string ComputeSha256Hash(string text)
        {
            if (text == null)
                return null;

            using (SHA256Managed sha256 = new SHA256Managed())
            {
                // The text is hashed as UTF-8, and each byte becomes two lower-case hex digits,
                // giving a 64-character digest.
                var bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder builder = new StringBuilder();

                foreach (var t in bytes)
                    builder.Append(t.ToString("x2"));

                return builder.ToString();
            }
        }

        public static string ReplaceNewLinesWithSpace(this string input)
        {
            // CRLF, a lone CR and LF each become one space, so 'a\r\nb' gives 'a b'; null and
            // empty input is returned unchanged.
            return !string.IsNullOrEmpty(input) ? Regex.Replace(input, @"\r\n?|\n", " ") : input;
        }
    }
}
