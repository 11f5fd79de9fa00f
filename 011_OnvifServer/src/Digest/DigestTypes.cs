using System.Collections.Generic;

namespace OnvifServer.Digest
{
    /// <summary>Quality of protection of HTTP digest: none given (RFC 2069), "auth" or "auth-int" (RFC 2617).</summary>
    internal enum DigestQop
    {
        Default,
        Auth,
        Auth_int,
    }

    /// <summary>The digest algorithm parameter; None sends none, which means MD5.</summary>
    internal enum DigestAlgorithm
    {
        None,
    }

    /// <summary>The device's users and their passwords.</summary>
    internal class Users
    {
        private readonly Dictionary<string, string> _passwords;

        public Users(Dictionary<string, string> passwords)
        {
            _passwords = passwords ?? new Dictionary<string, string>();
        }

        public bool TryGetPassword(string userName, out string password)
        {
            password = null;
            return userName != null && _passwords.TryGetValue(userName, out password);
        }
    }
}
