/*
 * Carries domain events and renders them as ONVIF tt:Message XML. InternalNotificationMessage
 * collects name-value pairs into Source and Data maps through chainable Add calls. Build writes a
 * tt:Message element with UtcTime and PropertyOperation attributes. Under it go a tt:Source and a
 * tt:Data element, each holding a tt:SimpleItem per pair; both are emitted even when empty.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace OnvifServer
{
    internal sealed class DomainEvent
    {
        public EventType EventType { get; set; }
        public DateTime TimeUtc { get; set; }

        public bool StartStateEvent { get; set; }
        public string VideoSourceToken { get; set; } = string.Empty;

        public string RecordingToken { get; set; } = string.Empty;
        public string TrackToken { get; set; } = string.Empty;
    }


    internal sealed class InternalNotificationMessage
    {
        private const string Ns_Tt = "http://www.onvif.org/ver10/schema";

        public string Topic { get; set; } = string.Empty;
        public string Dialect { get; set; } = string.Empty;
        public string PropertyOperation { get; set; } = "Changed";
        public DateTime UtcTime { get; set; }
        /// <summary>
        /// Keys compare ordinally, so "State" and "state" are separate items.
        /// </summary>
        public Dictionary<string, string> Source { get; } = new Dictionary<string, string>(StringComparer.Ordinal);
        public Dictionary<string, string> Data { get; } = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// Blank names are ignored, a repeated name overwrites its earlier value, and a null value
        /// is stored as an empty string. It returns this so calls can be chained.
        /// </summary>
        public InternalNotificationMessage AddSource(string name, string value)
        {
            if (!string.IsNullOrWhiteSpace(name))
                Source[name] = value ?? string.Empty;
            return this;
        }

        public InternalNotificationMessage AddData(string name, string value)
        {
            if (!string.IsNullOrWhiteSpace(name))
                Data[name] = value ?? string.Empty;
            return this;
        }

        /// <summary>
        /// Each call creates a new XmlDocument, so the returned element belongs to that document
        /// and has to be imported before it is inserted into another one.
        /// </summary>
        public XmlElement Build()
        {
            var doc = new XmlDocument { PreserveWhitespace = true };

            var message = doc.CreateElement("tt", "Message", Ns_Tt);
            message.SetAttribute(
                "UtcTime",
                XmlConvert.ToString(NormalizeUtc(UtcTime), XmlDateTimeSerializationMode.Utc));
            message.SetAttribute(
                "PropertyOperation",
                PropertyOperation ?? "Changed");

            var source = doc.CreateElement("tt", "Source", Ns_Tt);
            foreach (var kv in Source)
            {
                if (string.IsNullOrEmpty(kv.Key)) continue;

                var item = doc.CreateElement("tt", "SimpleItem", Ns_Tt);
                item.SetAttribute("Name", kv.Key);
                item.SetAttribute("Value", kv.Value ?? string.Empty);
                source.AppendChild(item);
            }
            message.AppendChild(source);

            var data = doc.CreateElement("tt", "Data", Ns_Tt);
            foreach (var kv in Data)
            {
                if (string.IsNullOrEmpty(kv.Key)) continue;

                var item = doc.CreateElement("tt", "SimpleItem", Ns_Tt);
                item.SetAttribute("Name", kv.Key);
                item.SetAttribute("Value", kv.Value ?? string.Empty);
                data.AppendChild(item);
            }
            message.AppendChild(data);
            return message;
        }

        /// <summary>
        /// A Local time is converted, so 12:00 local at UTC+3 becomes 09:00Z. An Unspecified time
        /// is only relabelled as UTC, so 12:00 stays 12:00Z.
        /// </summary>
        private static DateTime NormalizeUtc(DateTime dt)
        {
            if (dt.Kind == DateTimeKind.Utc) return dt;
            if (dt.Kind == DateTimeKind.Unspecified)
                return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
            return dt.ToUniversalTime();
        }
    }
}
