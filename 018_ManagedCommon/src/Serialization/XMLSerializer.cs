/*
 * Reads XML text into a new T with XmlSerializer, building a serializer for typeof(T) on each
 * call.
 */
using System.IO;
using System.Xml.Serialization;

namespace Managed.Common.Serialization
{
    public static class XMLSerializer
    {
        public static T Deserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
