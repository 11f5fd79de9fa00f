/*
 * Maps the WS-Security header of a SOAP request onto classes for XmlSerializer. Security is the
 * root in the secext namespace and holds one UsernameToken, whose Password and Nonce elements keep
 * both their text and their type attributes.
 */
using System.Xml.Serialization;

namespace OnvifServer
{
    /// <summary>The WS-Security SOAP header (OASIS WSS 1.0) with its UsernameToken, as clients send it.</summary>
    [XmlRoot("Security", Namespace = Namespace)]
    public class Security
    {
        public const string Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string UtilityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

        [XmlElement("UsernameToken")]
        public UsernameToken UsernameToken { get; set; }
    }

    public class UsernameToken
    {
        [XmlElement("Username")]
        public string Username { get; set; }

        [XmlElement("Password")]
        public TypedValue Password { get; set; }

        [XmlElement("Nonce")]
        public TypedValue Nonce { get; set; }

        /// <summary>
        /// Created must carry the wsu utility namespace to be read; the other elements here name no
        /// namespace.
        /// </summary>
        [XmlElement("Created", Namespace = Security.UtilityNamespace)]
        public string Created { get; set; }
    }

    /// <summary>An element's text with its Type (password) or EncodingType (nonce) attribute.</summary>
    public class TypedValue
    {
        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("EncodingType")]
        public string EncodingType { get; set; }

        /// <summary>
        /// Value receives the element's text, and a missing Type or EncodingType attribute leaves
        /// that property null.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }
}
