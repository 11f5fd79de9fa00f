using System;
using System.Xml;
using System.Xml.Linq;

namespace OnvifServer
{
    internal static class XmlUtils
    {
        /// <summary>Indents XML for the log; text that does not parse is returned as it is.</summary>
        public static string FormatXml(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return xml;
            try
            {
                return XDocument.Parse(xml).ToString();
            }
            catch
            {
                return xml;
            }
        }

        /// <summary>An xs:duration in whole seconds, e.g. 30 s gives "PT30S".</summary>
        public static string ToIso8601Seconds(TimeSpan duration)
        {
            return XmlConvert.ToString(TimeSpan.FromSeconds(Math.Round(duration.TotalSeconds)));
        }

        /// <summary>An xs:duration such as "PT10S"; a missing or unreadable value gives the default.</summary>
        public static TimeSpan FromXmlDuration(this string value, TimeSpan defaultValue)
        {
            return SoapHelper.DurationParser.TryParse(value, out long milliseconds) ? TimeSpan.FromMilliseconds(milliseconds) : defaultValue;
        }
    }
}
