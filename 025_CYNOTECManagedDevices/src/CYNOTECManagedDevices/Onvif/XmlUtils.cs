using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace CYNOTECManagedDevices.Onvif
{
    /// <summary>
    /// Static helpers for cleaning, querying and converting XML returned by devices; none of the
    /// methods hold state.
    /// </summary>
    internal static class XmlUtils
    {
        //formats the xml into a readable format
        public static string FormatXml(string xml)
        {
            // Null, empty or blank input is returned unchanged rather than parsed, so callers get
            // back exactly what they passed.
            if (String.IsNullOrWhiteSpace(xml))
                return xml;


            // Malformed XML is not an error here; any parse failure falls back to the original
            // text so logging never throws.
            try
            {
                XDocument doc = XDocument.Parse(xml);
                // XDocument.ToString indents elements and omits the XML declaration.
                string prettyXml = doc.ToString();
                return prettyXml;
            }
            catch
            {

                return xml;
            }


        }

        /// <summary>
        /// Converts a TimeSpan to a XML string
        /// </summary>
        /// <param name="duration">Time span to convert</param>
        /// <returns>XML string</returns>
        public static string GetXmlDuration(this TimeSpan duration)
        {
            // Produces an xs:duration string, e.g. 90 seconds becomes "PT1M30S".
            return XmlConvert.ToString(duration);
        }

        /// <summary>
        /// Parses a text to a bool value
        /// </summary>
        /// <param name="text">The text to parse</param>
        /// <returns>The bool value or null</returns>
        public static bool? ParseAsBool(string text)
        {
            if (bool.TryParse(text, out var boolean))
            {
                return boolean;
            }
            // Numeric text is accepted as a flag: "0" gives false and any other integer, such as
            // "2" or "-1", gives true.
            if (int.TryParse(text, out var value))
            {
                return Convert.ToBoolean(value);
            }
            return null;
        }

        /// <summary>
        /// Parses a text to a float value
        /// </summary>
        /// <param name="text">The text to parse</param>
        /// <returns>The float value or null</returns>
        public static float? ParseAsFloat(string text)
        {
            // Parsing uses the current culture, so "1,5" and "1.5" can give different results
            // depending on the machine's settings.
            if (!float.TryParse(text, out var result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Parses a text to a int value
        /// </summary>
        /// <param name="text">The text to parse</param>
        /// <returns>The int value or null</returns>
        public static int? ParseAsInt(string text)
        {
            if (!int.TryParse(text, out var result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Parses a text into a bool value
        /// </summary>
        /// <param name="text">The text to parse</param>
        /// <param name="value">The bool value or undefined</param>
        /// <returns>True if the text could be parsed</returns>
        public static bool TryParseAsBool(string text, out bool value)
        {
            // On failure value is left false by TryParse, so callers must check the return value
            // rather than the out value.
            if (bool.TryParse(text, out value))
            {
                return true;
            }
            if (int.TryParse(text, out var number))
            {
                value = Convert.ToBoolean(number);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deserializes a node into an object
        /// </summary>
        /// <typeparam name="T">The type of object to deserialize</typeparam>
        /// <param name="data">The node to deserialize</param>
        /// <param name="defaultNamespace">The default namespace to use for serialization</param>
        /// <returns>The deserialized object or null</returns>
        internal static T Deserialize<T>(XmlNode data, string defaultNamespace = null) where T : class, new()
        {
            // A missing node yields null instead of an exception; malformed content still throws
            // from the serializer.
            if (data == null)
            {
                return null;
            }
            // A new serializer is built on every call.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T), defaultNamespace);
            using (XmlNodeReader xmlNodeReader = new XmlNodeReader(data))
            {
                return (T)xmlSerializer.Deserialize(xmlNodeReader);
            }
        }

        /// <summary>
        /// Deserializes a text into an object
        /// </summary>
        /// <typeparam name="T">The type of object to deserialize</typeparam>
        /// <param name="data">The text to deserialize</param>
        /// <returns>The deserialized object or null</returns>
        internal static T Deserialize<T>(string data) where T : class
        {
            if (data == null)
            {
                return null;
            }
            // The namespace comes from the type's XmlType attribute, so a type without one is read
            // with no default namespace.
            string defaultNamespace = GetXmlTypeAttribute<T>()?.Namespace;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T), defaultNamespace);
            using (StringReader stringReader = new StringReader(data))
            {
                return (T)xmlSerializer.Deserialize(stringReader);
            }
        }

        /// <summary>
        /// Gets the XmlType attribute of a type
        /// </summary>
        /// <param name="type">The type to get the attribute from</param>
        /// <returns>The XmlType attribute or null</returns>
        internal static XmlTypeAttribute GetXmlTypeAttribute(Type type)
        {
            return type.GetCustomAttributes(typeof(XmlTypeAttribute), inherit: true).Cast<XmlTypeAttribute>()
                .FirstOrDefault();
        }

        /// <summary>
        /// Gets the XmlType attribute of a type
        /// </summary>
        /// <typeparam name="T">The type to get the attribute from</typeparam>
        /// <returns>The XmlType attribute or null</returns>
        internal static XmlTypeAttribute GetXmlTypeAttribute<T>()
        {
            return GetXmlTypeAttribute(typeof(T));
        }

        /// <summary>
        /// Removes the namespace prefix from a text
        /// </summary>
        /// <param name="text">The text to process</param>
        /// <returns>Text without namespaces</returns>
        internal static string RemoveNsPrefix(string text)
        {
            // Strips a prefix at the start and after each slash, e.g. "tt:Video/tt:Source" becomes
            // "Video/Source".
            return ((text == null) ? null : Regex.Replace(text, "(?<=\\/|^)[^:\\/]+:", ""));
        }

        /// <summary>
        /// Results are produced lazily, so parsing and any XPath or parse error happen only when
        /// the sequence is enumerated.
        /// </summary>
        public static IEnumerable<XElement> QueryXml(string xml, string query, Dictionary<string, string> names)
        {
            // Every prefix used in the query must be registered here, or XPath evaluation throws.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
            foreach (KeyValuePair<string, string> name in names)
            {
                xmlNamespaceManager.AddNamespace(name.Key, name.Value);
            }

            XDocument value = XDocument.Parse(xml);
            IEnumerable<XElement> enumerable = value.XPathSelectElements(query, xmlNamespaceManager);
            foreach (XElement item in enumerable)
            {
                yield return item;
            }
        }
    }
}
