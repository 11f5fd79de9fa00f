using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Garvanex.Infrastructure.Serialization
{
    public static class XmlSerializationExtensions
    {
        public static string SerializeXml<T>(this T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T DeserializeXml<T>(this string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}

namespace Garvanex.Infrastructure.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>The value under the key, or the type's default when the key is missing.</summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }
    }
}

namespace Garvanex
{
    /// <summary>The framework's pictures. The picture files are not in the repository, so each is a blank placeholder of its size.</summary>
    public static class Images
    {
        public static System.Drawing.Bitmap bg_150_alert => Blank(150);
        public static System.Drawing.Bitmap bg_150_disk => Blank(150);
        public static System.Drawing.Bitmap bg_275_setup => Blank(275);
        public static System.Drawing.Bitmap icon_16_question => Blank(16);
        public static System.Drawing.Bitmap icon_32_backup => Blank(32);
        public static System.Drawing.Bitmap icon_32_directory => Blank(32);
        public static System.Drawing.Bitmap icon_32_licence_agreement => Blank(32);
        public static System.Drawing.Bitmap icon_32_permissions => Blank(32);
        public static System.Drawing.Bitmap icon_32_wizard => Blank(32);

        private static System.Drawing.Bitmap Blank(int size)
        {
            return new System.Drawing.Bitmap(size, size);
        }
    }
}
