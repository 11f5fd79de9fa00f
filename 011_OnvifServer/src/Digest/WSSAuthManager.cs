/*
 * Decides whether a SOAP request's WS-Security UsernameToken names a known user with the right
 * password, and on refusal writes the ONVIF authorization fault into the HTTP response itself.
 * Authenticate calls IsValid, which looks the user up in the table given to SetUsers and then
 * either compares the plain password or recomputes the digest.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel.Channels;
using System.Text;

namespace OnvifServer.Digest
{
    /// <summary>
    /// Checks a WS-Security UsernameToken against the device's users: PasswordDigest
    /// (Base64(SHA-1(nonce + created + password))) or PasswordText. A refused token gets the ONVIF
    /// NotAuthorized SOAP fault with HTTP 400.
    /// </summary>
    internal class WSSAuthManager
    {
        private const string PasswordDigestType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest";

        /// <summary>
        /// Starts with an empty user table, so every token is refused until SetUsers supplies
        /// users.
        /// </summary>
        private Users _users = new Users(null);

        public void SetUsers(Users users)
        {
            _users = users;
        }

        public bool Authenticate(Security security, HttpListenerResponse response, MessageVersion messageVersion)
        {
            if (IsValid(security?.UsernameToken))
                return true;

            // On refusal the status, length and fault body are all written here, and the caller
            // only sees false.
            response.StatusCode = 400;
            var bytes = Encoding.UTF8.GetBytes(OnvifHelper.CreateAuthErrorMessage(messageVersion).ToString());
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            return false;
        }

        private bool IsValid(UsernameToken token)
        {
            if (token?.Password?.Value == null || !_users.TryGetPassword(token.Username, out string password))
                return false;

            // Any type other than the digest URI, including a missing type, is handled as plain
            // text and compared exactly.
            if (token.Password.Type != PasswordDigestType)
                return token.Password.Value == password;

            byte[] nonce;
            try
            {
                // A missing nonce decodes to zero bytes rather than failing, while malformed
                // Base64 refuses the token.
                nonce = Convert.FromBase64String(token.Nonce?.Value ?? "");
            }
            catch (FormatException)
            {
                return false;
            }
            var created = Encoding.UTF8.GetBytes(token.Created ?? "");
            var secret = Encoding.UTF8.GetBytes(password);
            // Input is raw nonce, then UTF-8 created, then UTF-8 password; e.g. 16 nonce bytes, a
            // 20-character created string and an 8-character password give a 44-byte input.
            var input = new byte[nonce.Length + created.Length + secret.Length];
            nonce.CopyTo(input, 0);
            created.CopyTo(input, nonce.Length);
            secret.CopyTo(input, nonce.Length + created.Length);
            return Convert.ToBase64String(SHA1.HashData(input)) == token.Password.Value;
        }
    }
}
