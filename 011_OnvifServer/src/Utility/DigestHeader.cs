/*
 * Converts between the text of an HTTP Digest header and a set of properties. Parse walks the
 * parameter text once, gathers each name and value into a dictionary, then copies the known names
 * onto a new instance and leaves Method null. GenerateHeaderString goes the other way and writes
 * realm, qop, nonce, opaque and stale into a challenge.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OnvifServer.Digest;

namespace OnvifServer.Utility
{
    /// <summary>
    /// The parameters of an HTTP Digest header: parsed from a client's Authorization header, or
    /// written into the server's WWW-Authenticate challenge (RFC 2617).
    /// </summary>
    internal class DigestHeader
    {
        public string Realm { get; set; }
        public string Nonce { get; set; }
        public string Opaque { get; set; }
        public DigestQop Qop { get; set; }
        public bool Stale { get; set; }
        public string Method { get; set; }
        public string Uri { get; set; }
        public string UserName { get; set; }
        public string Response { get; set; }
        public string NonceCounter { get; set; }
        public string Cnonce { get; set; }

        /// <summary>Reads the comma-separated name=value pairs after "Digest "; values may be quoted.</summary>
        public static DigestHeader Parse(string parameters)
        {
            if (string.IsNullOrEmpty(parameters))
                return null;

            // Names match case-insensitively, so "Realm" and "realm" fill the same entry, and a
            // repeated name keeps its last value.
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int i = 0;
            while (i < parameters.Length)
            {
                // Skips the commas and whitespace between pairs, so ", nc=1" starts reading at
                // "nc".
                while (i < parameters.Length && (parameters[i] == ',' || char.IsWhiteSpace(parameters[i])))
                    i++;
                int eq = parameters.IndexOf('=', i);
                // Text with no further '=' ends the loop, and the pairs read so far are kept.
                if (eq < 0)
                    break;
                string name = parameters.Substring(i, eq - i).Trim();
                i = eq + 1;
                string value;
                if (i < parameters.Length && parameters[i] == '"')
                {
                    int end = parameters.IndexOf('"', i + 1);
                    // An unclosed quote makes the whole header unreadable, so null is returned
                    // rather than a partial result.
                    if (end < 0)
                        return null;
                    value = parameters.Substring(i + 1, end - i - 1);
                    i = end + 1;
                }
                else
                {
                    // An unquoted value, such as nc=00000001, ends at the next comma or at the end
                    // of the text and is trimmed.
                    int end = parameters.IndexOf(',', i);
                    if (end < 0)
                        end = parameters.Length;
                    value = parameters.Substring(i, end - i).Trim();
                    i = end;
                }
                values[name] = value;
            }

            var header = new DigestHeader();
            values.TryGetValue("realm", out string realm);
            header.Realm = realm;
            values.TryGetValue("nonce", out string nonce);
            header.Nonce = nonce;
            values.TryGetValue("opaque", out string opaque);
            header.Opaque = opaque;
            values.TryGetValue("uri", out string uri);
            header.Uri = uri;
            values.TryGetValue("username", out string userName);
            header.UserName = userName;
            values.TryGetValue("response", out string response);
            header.Response = response;
            values.TryGetValue("nc", out string nonceCounter);
            header.NonceCounter = nonceCounter;
            values.TryGetValue("cnonce", out string cnonce);
            header.Cnonce = cnonce;
            values.TryGetValue("qop", out string qop);
            // No qop gives Default, and only "auth-int" in any case gives Auth_int; any other
            // value, even the list "auth,auth-int", gives Auth.
            header.Qop = qop == null ? DigestQop.Default : string.Equals(qop, "auth-int", StringComparison.OrdinalIgnoreCase) ? DigestQop.Auth_int : DigestQop.Auth;
            // Stale is true only for the value "true" in any case.
            header.Stale = values.TryGetValue("stale", out string stale) && string.Equals(stale, "true", StringComparison.OrdinalIgnoreCase);
            return header;
        }

        /// <summary>The value of a WWW-Authenticate challenge.</summary>
        public string GenerateHeaderString()
        {
            var builder = new StringBuilder("Digest ");
            builder.Append("realm=\"").Append(Realm).Append('"');
            // Default writes no qop at all; Realm "cam", Qop Auth, Nonce "n" and Opaque "o" give:
            // Digest realm="cam", qop="auth", nonce="n", opaque="o".
            if (Qop == DigestQop.Auth)
                builder.Append(", qop=\"auth\"");
            else if (Qop == DigestQop.Auth_int)
                builder.Append(", qop=\"auth-int\"");
            builder.Append(", nonce=\"").Append(Nonce).Append('"');
            builder.Append(", opaque=\"").Append(Opaque).Append('"');
            if (Stale)
                builder.Append(", stale=\"true\"");
            return builder.ToString();
        }
    }
}
