/*
 * Converts data contracts to and from XML text with a DataContractSerializer built for the type
 * passed in. CanDeserialize only peeks at the root element, which is how DataContractsStorage
 * tells apart items that share an identifier.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Clt.Serialization
{
    /// <summary>Data contracts to and from their XML text (DataContractSerializer).</summary>
    public static class Serializer
    {
        public static string Serialize<T>(T value)
        {
            return Serialize(value, typeof(T));
        }

        public static string Serialize(object value, System.Type type)
        {
            var builder = new StringBuilder();
            // No XML declaration is written, so the text starts directly at the root element.
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new DataContractSerializer(type).WriteObject(writer, value);
            }

            return builder.ToString();
        }

        /// <summary>Throws SerializationException (or XmlException) when the text holds no T.</summary>
        public static T Deserialize<T>(string data)
        {
            return (T)Deserialize(data, typeof(T));
        }

        public static object Deserialize(string data, System.Type type)
        {
            using (var reader = XmlReader.Create(new StringReader(data ?? string.Empty)))
            {
                return new DataContractSerializer(type).ReadObject(reader);
            }
        }

        /// <summary>Whether the text's root element is a serialized T.</summary>
        public static bool CanDeserialize(string data, System.Type type)
        {
            try
            {
                // Empty or malformed text raises XmlException, which counts as "not a T"; other
                // exceptions still propagate.
                using (var reader = XmlReader.Create(new StringReader(data ?? string.Empty)))
                {
                    // IsStartObject compares only the root element's name and namespace with the
                    // contract's, so a match doesn't guarantee that the rest deserializes.
                    return new DataContractSerializer(type).IsStartObject(reader);
                }
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}
