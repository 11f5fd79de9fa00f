/*
 * Checks the WS-Security header that OnvifDigestHeader writes. The header is serialised as SOAP
 * 1.2 into text and parsed back. Its UsernameToken digest is then recomputed here from the nonce,
 * Created value and password found in it, and Created is checked against a clock offset from the
 * client configuration. A second test builds two headers and compares their nonces.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using CYNOTECManagedDevices.Onvif;
using CYNOTECManagedDevices.Onvif.Clients;
using Xunit;

namespace Tests.CYNOTECManagedDevices
{
    public class OnvifDigestHeaderTests
    {
        /// <summary>
        /// The WS-Security extension namespace, where Security, UsernameToken, Username, Password
        /// and Nonce live.
        /// </summary>
        private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        /// <summary>
        /// The WS-Security utility namespace, where Created lives.
        /// </summary>
        private static readonly XNamespace Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

        /// <summary>
        /// Writes only the header element, not a whole envelope; disposing the writer flushes it
        /// before the text is parsed.
        /// </summary>
        private static XElement Write(MessageHeader header)
        {
            var text = new StringBuilder();
            using (var writer = XmlDictionaryWriter.CreateDictionaryWriter(XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true })))
            {
                header.WriteHeader(writer, MessageVersion.Soap12);
            }

            return XElement.Parse(text.ToString());
        }

        [Fact]
        public void Header_carries_a_UsernameToken_whose_digest_a_device_can_recompute()
        {
            var config = new NetworkConfig("127.0.0.1", 80, "admin", "secret", false);
            // The ten-minute TimeSpan here is what the test expects to see added to Created below.
            var clientConfig = new ClientConfig(AuthentificationOptions.Wss, TimeSpan.FromMinutes(10));
            // Taken before the header is built, so it bounds the Created time from below.
            var before = DateTime.UtcNow;

            var security = Write(new OnvifDigestHeader(config, clientConfig));

            var token = security.Element(Wsse + "UsernameToken");
            Assert.Equal(Wsse + "Security", security.Name);
            Assert.Equal("admin", token.Element(Wsse + "Username").Value);
            Assert.EndsWith("#PasswordDigest", (string)token.Element(Wsse + "Password").Attribute("Type"));
            // The device checks Base64(SHA1(nonce + created + password)) with the values it is sent.
            byte[] nonce = Convert.FromBase64String(token.Element(Wsse + "Nonce").Value);
            string created = token.Element(Wsu + "Created").Value;
            // The bytes are in digest order: the decoded nonce bytes, then Created exactly as
            // written, then the password, both as UTF-8.
            byte[] data = nonce.Concat(Encoding.UTF8.GetBytes(created)).Concat(Encoding.UTF8.GetBytes("secret")).ToArray();
            Assert.Equal(Convert.ToBase64String(SHA1.HashData(data)), token.Element(Wsse + "Password").Value);
            // Created is the device's clock: ours plus the measured offset.
            var createdTime = DateTime.Parse(created, null, System.Globalization.DateTimeStyles.AdjustToUniversal);
            // For example, with the clock at 10:00:00 UTC, Created must fall roughly between
            // 10:09:55 and 10:10:05.
            Assert.InRange(createdTime, before.AddMinutes(10).AddSeconds(-5), DateTime.UtcNow.AddMinutes(10).AddSeconds(5));
        }

        [Fact]
        public void Each_header_has_a_fresh_nonce()
        {
            var config = new NetworkConfig("127.0.0.1", 80, "admin", "secret", false);

            // A null client configuration is accepted by the header.
            var first = Write(new OnvifDigestHeader(config, null)).Descendants(Wsse + "Nonce").Single().Value;
            var second = Write(new OnvifDigestHeader(config, null)).Descendants(Wsse + "Nonce").Single().Value;

            Assert.NotEqual(first, second);
        }
    }
}
