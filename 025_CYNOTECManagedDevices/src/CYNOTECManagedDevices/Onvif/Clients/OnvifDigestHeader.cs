/*
 * Builds the SOAP Security header that authenticates an ONVIF call. The public constructor takes
 * the credentials, stamps Created in the device's time and draws a fresh random nonce. From then
 * on the nonce, the Created string and the password are fixed, so the digest that
 * OnWriteHeaderContents writes always matches the Nonce and Created written beside it. WCF calls
 * OnWriteStartHeader and then OnWriteHeaderContents when it serializes the message.
 */
using System;
using System.Security.Cryptography;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    /// <summary>
    /// WS-Security UsernameToken header with a password digest, as ONVIF devices check it:
    /// Base64(SHA1(nonce + created + password)). Created is the device's clock (server time plus the
    /// measured offset), so a device whose clock differs from ours still accepts the token.
    /// </summary>
    internal class OnvifDigestHeader : MessageHeader
    {
        /// <summary>
        /// The WS-Security 1.0 namespace and type URIs; XML processing matches them only as exact
        /// strings.
        /// </summary>
        internal const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        internal const string WsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        internal const string PasswordDigestType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest";
        internal const string Base64BinaryEncoding = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

        private readonly string _username;
        private readonly string _password;
        private readonly byte[] _nonce;
        private readonly string _created;

        /// <summary>
        /// Without a ClientConfig, the local UTC clock is used unchanged.
        /// </summary>
        public OnvifDigestHeader(NetworkConfig networkConfig, ClientConfig clientConfig)
            : this(networkConfig.Username, networkConfig.Password, clientConfig?.ToDeviceTime(DateTime.UtcNow) ?? DateTime.UtcNow, CreateNonce())
        {
        }

        /// <summary>
        /// Takes Created and the nonce from the caller, so a digest can be reproduced from given
        /// values.
        /// </summary>
        internal OnvifDigestHeader(string username, string password, DateTime created, byte[] nonce)
        {
            // Null credentials become empty strings, because ComputeDigest cannot UTF-8 encode a
            // null password.
            _username = username ?? string.Empty;
            _password = password ?? string.Empty;
            _nonce = nonce;
            // The same string is both hashed and sent as Created, so it is formatted only once:
            // UTC with milliseconds and a trailing Z, 24 characters in all. A DateTime of
            // Unspecified kind is treated as local time by ToUniversalTime.
            _created = created.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);
        }

        public override string Name => "Security";

        public override string Namespace => WsseNamespace;

        public override bool MustUnderstand => true;

        internal string Created => _created;

        internal string Nonce => Convert.ToBase64String(_nonce);

        internal string PasswordDigest => ComputeDigest(_nonce, _created, _password);

        /// <summary>
        /// The nonce enters as raw bytes, not as its Base64 text, followed by the UTF-8 Created and
        /// password. For example, a 16-byte nonce, the 24-character Created and a 3-character
        /// password give 43 bytes, which SHA-1 hashes into 20 bytes, sent as 28 Base64 characters.
        /// </summary>
        internal static string ComputeDigest(byte[] nonce, string created, string password)
        {
            byte[] createdBytes = Encoding.UTF8.GetBytes(created);
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
            byte[] data = new byte[nonce.Length + createdBytes.Length + passwordBytes.Length];
            Buffer.BlockCopy(nonce, 0, data, 0, nonce.Length);
            Buffer.BlockCopy(createdBytes, 0, data, nonce.Length, createdBytes.Length);
            Buffer.BlockCopy(passwordBytes, 0, data, nonce.Length + createdBytes.Length, passwordBytes.Length);
            using (var sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(data));
            }
        }

        /// <summary>
        /// Draws 16 bytes from the cryptographic generator, new for each header built through the
        /// public constructor.
        /// </summary>
        private static byte[] CreateNonce()
        {
            var nonce = new byte[16];
            RandomNumberGenerator.Fill(nonce);
            return nonce;
        }

        protected override void OnWriteStartHeader(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteStartElement("wsse", Name, Namespace);
            // Declares the wsu prefix on the Security element so the Created element written later
            // can use it.
            writer.WriteXmlnsAttribute("wsu", WsuNamespace);
            WriteHeaderAttributes(writer, messageVersion);
        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            // Writes Username, Password, Nonce and Created in this order; the Type attribute marks
            // the password as a digest rather than plain text.
            writer.WriteStartElement("wsse", "UsernameToken", WsseNamespace);
            writer.WriteElementString("wsse", "Username", WsseNamespace, _username);
            writer.WriteStartElement("wsse", "Password", WsseNamespace);
            writer.WriteAttributeString("Type", PasswordDigestType);
            writer.WriteString(PasswordDigest);
            writer.WriteEndElement();
            writer.WriteStartElement("wsse", "Nonce", WsseNamespace);
            writer.WriteAttributeString("EncodingType", Base64BinaryEncoding);
            writer.WriteString(Nonce);
            writer.WriteEndElement();
            writer.WriteElementString("wsu", "Created", WsuNamespace, _created);
            writer.WriteEndElement();
        }
    }
}
