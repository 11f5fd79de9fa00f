/*
 * Wraps another XmlWriter and forwards each call, changing prefixes on the way: element and
 * attribute names whose namespace is listed in Prefixes get that fixed prefix, and other
 * namespaces keep the caller's prefix. When SuppressXsiXsdOnBody is on, an xmlns:xsi or xmlns:xsd
 * declaration is dropped. WriteStartAttribute enters a skipping state, WriteString and WriteChars
 * then discard the declaration's value, and WriteEndAttribute leaves the state without calling the
 * inner writer. Disposing the wrapper also disposes the inner writer.
 */
using System.Collections.Generic;
using System.Xml;

namespace OnvifServer
{
    /// <summary>
    /// Writes ONVIF replies with the namespace prefixes that ONVIF documents and clients use (tt,
    /// tds, trt, tr2, tev, wsnt, ...), whatever prefixes the serializers pick, and can leave out
    /// the xsi/xsd declarations that XmlSerializer puts on each body element.
    /// </summary>
    internal sealed class OnvifPrefixForcingXmlWriter : XmlWriter
    {
        private const string XmlnsNamespace = "http://www.w3.org/2000/xmlns/";

        /// <summary>
        /// Keyed by namespace URI; a namespace that is not listed keeps whatever prefix the caller
        /// passed.
        /// </summary>
        private static readonly Dictionary<string, string> Prefixes = new Dictionary<string, string>
        {
            { "http://www.onvif.org/ver10/schema", "tt" },
            { "http://www.onvif.org/ver10/device/wsdl", "tds" },
            { "http://www.onvif.org/ver10/media/wsdl", "trt" },
            { "http://www.onvif.org/ver20/media/wsdl", "tr2" },
            { "http://www.onvif.org/ver10/deviceIO/wsdl", "tmd" },
            { "http://www.onvif.org/ver10/events/wsdl", "tev" },
            { "http://www.onvif.org/ver10/recording/wsdl", "trc" },
            { "http://www.onvif.org/ver10/search/wsdl", "tse" },
            { "http://www.onvif.org/ver10/replay/wsdl", "trp" },
            { "http://docs.oasis-open.org/wsn/b-2", "wsnt" },
            { "http://docs.oasis-open.org/wsn/t-1", "wstop" },
            { "http://www.onvif.org/ver10/topics", "tns1" },
        };

        private readonly XmlWriter _writer;
        /// <summary>
        /// True only between a skipped WriteStartAttribute and its matching WriteEndAttribute.
        /// </summary>
        private bool _skippingAttribute;

        public OnvifPrefixForcingXmlWriter(XmlWriter writer)
        {
            _writer = writer;
        }

        /// <summary>Leaves out xmlns:xsi and xmlns:xsd declarations; they are declared again where an attribute needs them.</summary>
        public bool SuppressXsiXsdOnBody { get; set; }

        public override WriteState WriteState => _writer.WriteState;

        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            // The null check comes first because Dictionary lookups throw on a null key. Example:
            // an element in the ver20 media namespace written with prefix q1 goes out as tr2.
            if (ns != null && Prefixes.TryGetValue(ns, out string forced))
                prefix = forced;
            _writer.WriteStartElement(prefix, localName, ns);
        }

        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            // Catches a declaration whichever way the caller names it, by the xmlns prefix or by
            // the xmlns namespace URI, as long as the local name is xsi or xsd.
            if (SuppressXsiXsdOnBody && (prefix == "xmlns" || ns == XmlnsNamespace) && (localName == "xsi" || localName == "xsd"))
            {
                _skippingAttribute = true;
                return;
            }
            // Namespace declarations are left out of remapping, so they keep their xmlns prefix.
            if (ns != null && ns != XmlnsNamespace && Prefixes.TryGetValue(ns, out string forced))
                prefix = forced;
            _writer.WriteStartAttribute(prefix, localName, ns);
        }

        public override void WriteEndAttribute()
        {
            // The inner writer never saw the skipped start, so it must not get an end either; this
            // call only clears the flag.
            if (_skippingAttribute)
            {
                _skippingAttribute = false;
                return;
            }
            _writer.WriteEndAttribute();
        }

        public override void WriteString(string text)
        {
            if (!_skippingAttribute)
                _writer.WriteString(text);
        }

        public override string LookupPrefix(string ns) => _writer.LookupPrefix(ns);
        public override void WriteStartDocument() => _writer.WriteStartDocument();
        public override void WriteStartDocument(bool standalone) => _writer.WriteStartDocument(standalone);
        public override void WriteEndDocument() => _writer.WriteEndDocument();
        public override void WriteDocType(string name, string pubid, string sysid, string subset) => _writer.WriteDocType(name, pubid, sysid, subset);
        public override void WriteEndElement() => _writer.WriteEndElement();
        public override void WriteFullEndElement() => _writer.WriteFullEndElement();
        public override void WriteCData(string text) => _writer.WriteCData(text);
        public override void WriteComment(string text) => _writer.WriteComment(text);
        public override void WriteProcessingInstruction(string name, string text) => _writer.WriteProcessingInstruction(name, text);
        public override void WriteEntityRef(string name) => _writer.WriteEntityRef(name);
        public override void WriteCharEntity(char ch) => _writer.WriteCharEntity(ch);
        public override void WriteWhitespace(string ws) => _writer.WriteWhitespace(ws);
        public override void WriteSurrogateCharEntity(char lowChar, char highChar) => _writer.WriteSurrogateCharEntity(lowChar, highChar);
        /// <summary>
        /// WriteChars drops the text while a declaration is being skipped, in the same way as
        /// WriteString.
        /// </summary>
        public override void WriteChars(char[] buffer, int index, int count) { if (!_skippingAttribute) _writer.WriteChars(buffer, index, count); }
        public override void WriteRaw(char[] buffer, int index, int count) => _writer.WriteRaw(buffer, index, count);
        public override void WriteRaw(string data) => _writer.WriteRaw(data);
        public override void WriteBase64(byte[] buffer, int index, int count) => _writer.WriteBase64(buffer, index, count);
        public override void Flush() => _writer.Flush();

        /// <summary>
        /// Disposing this wrapper also disposes the wrapped writer, which cannot be used
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _writer.Dispose();
            base.Dispose(disposing);
        }
    }
}
