/*
 * Builds, sends and decodes ONVIF SOAP calls over HttpWebRequest. CreateWebRequest sets up
 * transport and authentication, then PrepareRequest writes the serialized envelope into the body,
 * so a request is fully built before GetResponse sends it. GetResponse reads the reply as text and
 * turns an HTTP error body that holds a SOAP fault into OnvifFaultException; the generic overload
 * then hands the text to DeserializeResponse. That method tries a plain deserialization first and,
 * on failure, runs a chain of repairs: lenient HTML-style reparsing, removal of empty elements,
 * attribute trimming with boolean normalisation, and stripping of undeclared type prefixes.
 * TypedMessageConverter instances are shared across threads through a static concurrent cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using HtmlAgilityPack;
using Logging;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal static class SoapHelper
    {
        /// <summary>
        /// Used as the WS-Addressing ReplyTo, which asks the device to answer on the same HTTP
        /// connection.
        /// </summary>
        private static readonly EndpointAddress AnonymousEndPointAddress = new EndpointAddress("http://www.w3.org/2005/08/addressing/anonymous");

        /// <summary>
        /// Holds one converter per request or response type, created on first use and reused by
        /// PrepareRequest and DeserializeXml from any thread.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, TypedMessageConverter> TypeMessageConverters = new ConcurrentDictionary<Type, TypedMessageConverter>();

        /// <summary>
        /// Passing false turns off the byte order mark, so the request body starts directly with
        /// the XML.
        /// </summary>
        private static readonly UTF8Encoding Utf8EncodingNoBom = new UTF8Encoding(false);

        /// <summary>
        /// This is a floor, not a cap: ConfigureRequestTransport raises a service point's limit to
        /// 4 but never lowers a higher one.
        /// </summary>
        internal const int ConnectionLimit = 4;

        /// <summary>
        /// These names put PTZ calls and event pull requests into their own connection groups, so a
        /// waiting pull or a burst of PTZ moves does not share connections with other calls to the
        /// same device.
        /// </summary>
        internal const string OnvifPtzControlConnectionGroupName = "OnvifPtzControl";

        internal const string OnvifEventPullConnectionGroupName = "OnvifEventPull";

        /// <summary>
        /// Both authentication modes can apply at once: Wss adds a digest security header inside
        /// the SOAP envelope, and Digest sets HTTP digest credentials. Endpoint address headers are
        /// converted to message headers and appended after the security header.
        /// </summary>
        public static WebRequest CreateWebRequest<TRequest>(string action, TRequest request, string servicePath, IList<AddressHeader> addressHeaders, NetworkConfig networkConfig, ClientConfig clientConfig, ServiceClient.AuthMode authMode, MessageVersion messageVersion)
        {
            Uri serviceUri = networkConfig.GetServiceUri(servicePath);
            List<MessageHeader> headers = new List<MessageHeader>();
            if (authMode.HasFlag(ServiceClient.AuthMode.Wss))
            {
                headers.Add(new OnvifDigestHeader(networkConfig, clientConfig));
            }

            if (addressHeaders != null)
            {
                foreach (AddressHeader addressHeader in addressHeaders)
                {
                    headers.Add(addressHeader.ToMessageHeader());
                }
            }

            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(serviceUri);
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = false;
            httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            ConfigureRequestTransport(httpWebRequest, GetConnectionGroupName(action));
            if (authMode.HasFlag(ServiceClient.AuthMode.Digest))
            {
                // The credentials are registered for networkConfig.Uri rather than the service
                // URI. PreAuthenticate lets later requests send credentials once a challenge has
                // succeeded.
                CredentialCache credentialCache = new CredentialCache { { networkConfig.Uri, "Digest", new NetworkCredential(networkConfig.Username, networkConfig.Password) } };
                httpWebRequest.Credentials = credentialCache;
                httpWebRequest.PreAuthenticate = true;
            }

            // With WS-Addressing 1.0 the action travels in the wsa:Action header set by
            // PrepareRequest, so the content type omits it; for other message versions the action
            // parameter of the content type carries it.
            string contentType = ((messageVersion.Addressing == MessageVersion.Soap12WSAddressing10.Addressing) ? "application/soap+xml; charset=utf-8" : ("application/soap+xml; charset=utf-8; action=\"" + action + "\""));
            httpWebRequest.ContentType = contentType;
            // This must come last: PrepareRequest opens the request stream and writes the body,
            // after which HttpWebRequest no longer accepts header changes such as ContentType.
            httpWebRequest.PrepareRequest(action, request, serviceUri, messageVersion, headers);
            return httpWebRequest;
        }

        /// <summary>
        /// The ServicePoint is shared by all requests to the same scheme, host and port, so the
        /// limit and flag changes here also affect other callers of that device.
        /// </summary>
        internal static void ConfigureRequestTransport(HttpWebRequest webRequest, string connectionGroupName)
        {
            if (webRequest == null)
            {
                throw new ArgumentNullException("webRequest");
            }

            if (!string.IsNullOrEmpty(connectionGroupName))
            {
                webRequest.ConnectionGroupName = connectionGroupName;
            }

            ServicePoint servicePoint = webRequest.ServicePoint;
            if (servicePoint.ConnectionLimit < ConnectionLimit)
            {
                servicePoint.ConnectionLimit = ConnectionLimit;
            }

            // With Expect100Continue off, the body goes out with the headers instead of after a
            // 100 Continue reply; disabling Nagle sends small SOAP packets without delay.
            servicePoint.Expect100Continue = false;
            servicePoint.UseNagleAlgorithm = false;
        }

        /// <summary>
        /// Matching is by substring, ignoring case; an action ending in /ptz/wsdl/ContinuousMove
        /// maps to OnvifPtzControl. Any other action, or null, returns null, and
        /// ConfigureRequestTransport then leaves the default group in place.
        /// </summary>
        internal static string GetConnectionGroupName(string action)
        {
            if (action == null)
            {
                return null;
            }

            if (action.IndexOf("/ptz/wsdl/", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "OnvifPtzControl";
            }

            if (action.IndexOf("/events/wsdl/PullPointSubscription/PullMessagesRequest", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "OnvifEventPull";
            }

            return null;
        }

        /// <summary>
        /// Sends the prepared request and deserializes the reply; a fault in an error response
        /// surfaces as an exception before deserialization starts.
        /// </summary>
        public static TResponse GetResponse<TResponse>(this WebRequest webRequest, string action, MessageVersion messageVersion, CancellationToken cancellationToken)
        {
            string response = webRequest.GetResponse(action, messageVersion, cancellationToken);
            return DeserializeResponse<TResponse>(response, messageVersion);
        }

        public static string GetResponse(this WebRequest webRequest, string action, MessageVersion messageVersion, CancellationToken cancellationToken)
        {
            // Cancelling the token aborts the request, which makes the blocking GetResponse call
            // throw. The registration is disposed on exit, so a later cancel does not touch a
            // finished request.
            try
            {
                using CancellationTokenRegistration cancellationTokenRegistration = cancellationToken.Register(webRequest.Abort);
                using WebResponse webResponse = webRequest.GetResponse();
                using Stream stream = webResponse.GetResponseStream();
                string responseXml = GetResponseXml(stream);
                Logger.Default.LogDebug(() => "Response action=" + action + ": \r\n" + XmlUtils.FormatXml(responseXml));
                return responseXml;
            }
            catch (WebException ex)
            {
                Logger.Default.LogDebug(ex);
                // An error status with a readable body may still hold a SOAP fault. Only when that
                // body parses as a fault is the WebException replaced; otherwise the original
                // exception is rethrown with its stack intact.
                if (ex.Response == null)
                {
                    throw;
                }

                string responseText = GetResponseText(ex.Response);
                if (responseText == null)
                {
                    throw;
                }

                Logger.Default.LogDebug(() => "Response action=" + action + ": \r\n" + XmlUtils.FormatXml(responseText));
                if (TryParseFault(responseText, messageVersion, out var exception))
                {
                    throw exception;
                }

                throw;
            }
        }

        /// <summary>
        /// Writes the envelope straight into the request stream, so this must run before
        /// GetResponse.
        /// </summary>
        public static void PrepareRequest<TRequest>(this WebRequest webRequest, string action, TRequest request, Uri uri, MessageVersion messageVersion, List<MessageHeader> headers)
        {
            using Stream stream = webRequest.GetRequestStream();
            TypedMessageConverter value = TypeMessageConverters.TryGetOrAdd(typeof(TRequest), (Type type) => TypedMessageConverter.Create(type, "*", string.Empty, new XmlSerializerFormatAttribute()));
            using Message message = value.ToMessage(request, messageVersion);
            // For WS-Addressing 1.0 the message gets its addressing headers here: Action, To, the
            // anonymous ReplyTo, and a new MessageId for each call.
            if (messageVersion.Addressing == MessageVersion.Soap12WSAddressing10.Addressing)
            {
                message.Headers.Action = action;
                message.Headers.To = uri;
                message.Headers.ReplyTo = AnonymousEndPointAddress;
                message.Headers.MessageId = new UniqueId();
            }

            if (headers != null)
            {
                foreach (MessageHeader header in headers)
                {
                    message.Headers.Add(header);
                }
            }

            // Disposing the writer flushes the envelope into the request stream before the stream
            // itself is disposed.
            using (XmlTextWriter writer = new XmlTextWriter(stream, Utf8EncodingNoBom))
            {
                message.WriteMessage(writer);
            }

            // The check avoids formatting the whole envelope when debug logging is off.
            if (Logger.Default.IsEnabled(LogLevel.Debug))
            {
                Logger.Default.LogDebug("Request action=" + action + ": \r\n" + XmlUtils.FormatXml(message.ToString()));
            }
        }

        /// <summary>
        /// Returns the first successful deserialization. If the first attempt fails with an inner
        /// XmlException, empty elements are removed and the call is retried. If that fails with an
        /// inner InvalidOperationException, attributes are trimmed and booleans normalised on the
        /// same tree before another retry. RemoveUnknownNamespaces is always tried last. When every
        /// step fails, the exception from the first attempt is rethrown, not the latest one.
        /// </summary>
        internal static T DeserializeResponse<T>(string xml, MessageVersion messageVersion)

{
    try
    {
        return DeserializeXml<T>(xml, messageVersion);
    }
    catch (Exception ex)
    {
        XElement xElement = null;
        // If XElement.Parse fails, the text is not well-formed XML, so a lenient HTML-style
        // reparse is tried before any element-level fix.
        try
        {
            xElement = XElement.Parse(xml);
        }
        catch
        {
            Logger.Default.LogDebug("Malformed XML");
            try
            {
                if (TryParseXml(xml, out var repairedXml, out var exception))
                {
                    // The repaired text is deserialized directly first; if that fails it is parsed
                    // into the tree used by the later fixes. A failure while parsing is swallowed,
                    // leaving xElement null.
                    try
                    {
                        return DeserializeXml<T>(repairedXml, messageVersion);
                    }
                    catch
                    {
                    }
                    xElement = XElement.Parse(repairedXml);
                }
                else
                {
                    Logger.Default.LogWarning(exception, "Malformed XML parse failed.");
                }
            }
            catch
            {
            }
        }
        // Without a parsed tree, none of the element-level fixes can run.
        if (xElement == null)
        {
            throw;
        }
        Exception lastException = ex;
        // Each failing repair replaces lastException, so the next check looks at the inner exception
        // of the latest attempt. Every repair changes the same xElement in place, so the fixes add
        // up.
        if (lastException.InnerException is XmlException && TryApplyFix<T>(xElement, RemoveEmptyTags, messageVersion, out var @object, out lastException))
        {
            return @object;
        }
        if (lastException.InnerException is InvalidOperationException && TryApplyFix<T>(xElement, FixXmlErrors, messageVersion, out @object, out lastException))
        {
            return @object;
        }
        // This fix runs whatever type the previous exception had.
        if (TryApplyFix(xElement, RemoveUnknownNamespaces, messageVersion, out @object, out lastException))
        {
            return @object;
        }
        throw;
    }
}

        /// <summary>
        /// Validation is off, and int.MaxValue lets headers of any size be buffered. A fault reply
        /// throws OnvifFaultException before conversion; in DeserializeResponse that exception
        /// still passes through the repair steps, and if they all fail it is the one rethrown.
        /// </summary>
        internal static T DeserializeXml<T>(string xml, MessageVersion messageVersion)
        {
            using StringReader input = new StringReader(xml);
            using XmlReader reader = XmlReader.Create(input, new XmlReaderSettings
            {
                ValidationFlags = XmlSchemaValidationFlags.None,
                ValidationType = ValidationType.None
            });
            using Message message = Message.CreateMessage(reader, int.MaxValue, messageVersion);
            ThrowIfFault(message);
            TypedMessageConverter value = TypeMessageConverters.TryGetOrAdd(typeof(T), (Type type) => TypedMessageConverter.Create(type, "*", string.Empty, new XmlSerializerFormatAttribute()));
            return (T)value.FromMessage(message);
        }

        /// <summary>
        /// Declares on element each namespace prefix that is used in a Type attribute value and
        /// that element cannot resolve, copying the URI from source. For example, Type="tt:Config"
        /// with tt unknown in element but bound in source adds xmlns:tt with that URI. Each prefix
        /// is added once; values without exactly one colon, and prefixes that source cannot resolve
        /// either, are skipped.
        /// </summary>
        internal static void FixNamespaces(XElement element, XElement source)
        {
            Dictionary<string, string> prefixNamespaces = new Dictionary<string, string>();
            foreach (XElement descendant in element.DescendantsAndSelf())
            {
                if (!descendant.HasAttributes)
                {
                    continue;
                }

                foreach (XAttribute attribute in descendant.Attributes())
                {
                    // Only the unqualified attribute named "Type" matches; a namespaced attribute
                    // such as xsi:type has a different XName and is skipped.
                    if (attribute.Name != "Type")
                    {
                        continue;
                    }

                    string[] parts = attribute.Value.Split(':');
                    if (parts.Length == 2)
                    {
                        string prefix = parts[0];
                        if (element.GetNamespaceOfPrefix(prefix) == null && !prefixNamespaces.ContainsKey(prefix))
                        {
                            XNamespace namespaceOfPrefix = source.GetNamespaceOfPrefix(prefix);
                            if (namespaceOfPrefix != null)
                            {
                                prefixNamespaces[prefix] = namespaceOfPrefix.NamespaceName;
                            }
                        }
                    }
                }
            }

            foreach (KeyValuePair<string, string> declaration in prefixNamespaces)
            {
                element.Add(new XAttribute(XNamespace.Xmlns + declaration.Key, XNamespace.Get(declaration.Value)));
            }
        }

        /// <summary>
        /// Strips the prefix from a Type attribute value when the prefix is not in scope at the
        /// root element, so "xx:Profile" becomes "Profile". Because the lookup is on the root, a
        /// prefix declared only on an inner element also counts as unknown.
        /// </summary>
        internal static void RemoveUnknownNamespaces(XElement element)
        {
            foreach (XElement descendant in element.DescendantsAndSelf())
            {
                if (!descendant.HasAttributes)
                {
                    continue;
                }

                foreach (XAttribute attribute in descendant.Attributes())
                {
                    if (attribute.Name != "Type")
                    {
                        continue;
                    }

                    string[] parts = attribute.Value.Split(':');
                    if (parts.Length == 2)
                    {
                        string prefix = parts[0];
                        if (element.GetNamespaceOfPrefix(prefix) == null)
                        {
                            attribute.Value = parts[1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites any casing of true or false, such as "True" or "FALSE", to the lowercase forms
        /// that xs:boolean accepts, in both attribute values and element text.
        /// </summary>
        private static void FixBooleanValues(XElement element)
        {
            foreach (XElement descendant in element.DescendantsAndSelf())
            {
                if (descendant.HasAttributes)
                {
                    foreach (XAttribute attribute in descendant.Attributes())
                    {
                        if (string.Equals(attribute.Value, "true", StringComparison.OrdinalIgnoreCase))
                        {
                            attribute.Value = "true";
                        }

                        if (string.Equals(attribute.Value, "false", StringComparison.OrdinalIgnoreCase))
                        {
                            attribute.Value = "false";
                        }
                    }
                }

                if (string.Equals(descendant.Value, "true", StringComparison.OrdinalIgnoreCase))
                {
                    descendant.Value = "true";
                }

                if (string.Equals(descendant.Value, "false", StringComparison.OrdinalIgnoreCase))
                {
                    descendant.Value = "false";
                }
            }
        }

        /// <summary>
        /// Trimming runs first so that a value like " True " becomes "True" and is then normalised
        /// to "true".
        /// </summary>
        private static void FixXmlErrors(XElement element)
        {
            RemoveTrailingSpacesInAttributes(element);
            FixBooleanValues(element);
        }

        /// <summary>
        /// Returns null when the error response has no body stream, which makes GetResponse rethrow
        /// the original WebException.
        /// </summary>
        private static string GetResponseText(WebResponse webResponse)
        {
            if (webResponse == null)
            {
                throw new ArgumentNullException("webResponse");
            }

            using Stream stream = webResponse.GetResponseStream();
            if (stream == null)
            {
                return null;
            }

            return GetResponseXml(stream);
        }

        /// <summary>
        /// StreamReader detects the encoding from a byte order mark and otherwise reads UTF-8;
        /// disposing the reader also disposes the stream.
        /// </summary>
        private static string GetResponseXml(Stream stream)
        {
            using StreamReader streamReader = new StreamReader(stream);
            return streamReader.ReadToEnd();
        }

        /// <summary>
        /// Removes every descendant whose combined text is empty, including elements that carry
        /// only attributes, such as &lt;Foo Bar="1"/&gt;; the root is kept. The Remove extension
        /// works from a materialised list, so matching and removing do not conflict.
        /// </summary>
        private static void RemoveEmptyTags(XElement element)
        {
            element.Descendants().Where((XElement e) => string.IsNullOrEmpty(e.Value)).Remove();
        }

        /// <summary>
        /// Trims whitespace at both ends of every attribute value on every element.
        /// </summary>
        private static void RemoveTrailingSpacesInAttributes(XElement element)
        {
            foreach (XElement descendant in element.DescendantsAndSelf())
            {
                if (descendant.HasAttributes)
                {
                    foreach (XAttribute attribute in descendant.Attributes())
                    {
                        attribute.Value = attribute.Value.Trim();
                    }
                }
            }
        }

        /// <summary>
        /// The whole fault is read with no size limit, so its code and reason reach
        /// OnvifFaultException.
        /// </summary>
        private static void ThrowIfFault(Message message)
        {
            if (message.IsFault)
            {
                MessageFault onvifFault = MessageFault.CreateFault(message, int.MaxValue);
                throw new OnvifFaultException(onvifFault);
            }
        }

        /// <summary>
        /// Applies the fix to element in place, then reserializes the tree and deserializes it. On
        /// failure the changes stay on element and the exception is handed back, so the caller can
        /// choose the next fix.
        /// </summary>
        private static bool TryApplyFix<T>(XElement element, Action<XElement> action, MessageVersion messageVersion, out T @object, out Exception exception)
        {
            try
            {
                action(element);
                string xml = element.ToString();
                @object = DeserializeXml<T>(xml, messageVersion);
                exception = null;
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            @object = default(T);
            return false;
        }

        /// <summary>
        /// Tries the configured SOAP version first, then SOAP 1.2 and SOAP 1.1 unless either is the
        /// configured version, and finally MessageFaultHelper.TryParse; the first that succeeds
        /// supplies the exception.
        /// </summary>
        private static bool TryParseFault(string xml, MessageVersion messageVersion, out Exception exception)
        {
            if (TryParseMessageFault(xml, messageVersion, out exception))
            {
                return true;
            }

            if (!object.Equals(messageVersion, MessageVersion.Soap12) && TryParseMessageFault(xml, MessageVersion.Soap12, out exception))
            {
                return true;
            }

            if (!object.Equals(messageVersion, MessageVersion.Soap11) && TryParseMessageFault(xml, MessageVersion.Soap11, out exception))
            {
                return true;
            }

            return MessageFaultHelper.TryParse(xml, out exception);
        }

        /// <summary>
        /// Any read error means the text is not a fault envelope for this version, and the method
        /// returns false instead of throwing.
        /// </summary>
        private static bool TryParseMessageFault(string xml, MessageVersion messageVersion, out Exception onvifFaultException)
        {
            try
            {
                using StringReader input = new StringReader(xml);
                using XmlReader reader = XmlReader.Create(input);
                using Message message = Message.CreateMessage(reader, int.MaxValue, messageVersion);
                if (!message.IsFault)
                {
                    onvifFaultException = null;
                    return false;
                }

                MessageFault onvifFault = MessageFault.CreateFault(message, int.MaxValue);
                onvifFaultException = new OnvifFaultException(onvifFault);
                return true;
            }
            catch
            {
                onvifFaultException = null;
                return false;
            }
        }

        /// <summary>
        /// Reparses text with HtmlAgilityPack, which accepts unclosed or mismatched tags, and
        /// writes it back as XML that keeps namespace prefixes and the original case of names;
        /// OptionAutoCloseOnEnd closes elements still open at the end.
        /// </summary>
        private static string ParseXml(string text)
        {
            HtmlDocument htmlDocument = new HtmlDocument
            {
                OptionOutputAsXml = true,
                OptionPreserveXmlNamespaces = true,
                OptionOutputOriginalCase = true,
                OptionDefaultStreamEncoding = Encoding.UTF8,
                OptionUseIdAttribute = false,
                BackwardCompatibility = false,
                OptionAutoCloseOnEnd = true,
                OptionWriteEmptyNodes = false
            };
            htmlDocument.LoadHtml(text);
            Cleanup(htmlDocument.DocumentNode);
            using StringWriter stringWriter = new StringWriter();
            using XmlTextWriter outputWriter = new XmlTextWriter(stringWriter);
            htmlDocument.Save(outputWriter);
            return stringWriter.ToString();
        }

        /// <summary>
        /// Wraps ParseXml so that a failure comes back in exception instead of being thrown.
        /// </summary>
        public static bool TryParseXml(string text, out string xml, out Exception exception)
        {
            try
            {
                xml = ParseXml(text);
                exception = null;
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                xml = null;
                return false;
            }
        }

        /// <summary>
        /// Drops comment and text nodes at the top level only, while deeper levels keep their text
        /// and are walked recursively; every attribute is set to keep its original name.
        /// </summary>
        private static void Cleanup(HtmlNode node, int depth = 0)
        {
            foreach (HtmlAttribute attribute in node.Attributes)
            {
                attribute.UseOriginalName = true;
            }

            // The child list is copied first because children are removed during the loop.
            foreach (HtmlNode child in node.ChildNodes.ToList())
            {
                if (depth == 0)
                {
                    if (child.NodeType == HtmlNodeType.Comment)
                    {
                        child.Remove();
                        continue;
                    }

                    if (child.NodeType == HtmlNodeType.Text)
                    {
                        child.Remove();
                        continue;
                    }
                }

                Cleanup(child, depth + 1);
            }
        }
    }
}
