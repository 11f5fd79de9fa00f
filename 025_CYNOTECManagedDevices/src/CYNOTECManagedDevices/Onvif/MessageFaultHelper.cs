/*
 * Reads SOAP fault responses and classifies their codes. TryParse loads the XML, finds the first
 * element named fault in any letter case, and reads it with the SOAP 1.2 layout (Code/Value,
 * Subcode/Value, Reason/Text) or the SOAP 1.1 layout (faultcode, faultstring). The layout that
 * matches the fault's namespace is tried first, and the other is the fallback. The result is
 * wrapped in an OnvifFaultException, and the FaultCode extensions then test it for particular
 * subcodes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace CYNOTECManagedDevices.Onvif
{

    public static class MessageFaultHelper
    {
        const string OnvifErrorNamespaceUri = "http://www.onvif.org/ver10/error";
        const string SoapEnv11NamespaceUri = "http://schemas.xmlsoap.org/soap/envelope/";
        const string SoapEnv12NamespaceUri = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// Matches only the subcode name, in any letter case and any subcode namespace, under a
        /// receiver fault.
        /// </summary>
        public static bool IsNotSupported(this FaultCode faultCode)
        {
            if (faultCode == null)
                throw new ArgumentNullException("faultCode");

            return faultCode.IsReceiverFault &&
                   faultCode.SubCode != null &&
                   string.Equals(faultCode.SubCode.Name, "ActionNotSupported", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsCritical(this FaultCode faultCode)
        {
            if (faultCode == null)
                throw new ArgumentNullException("faultCode");

            return faultCode.IsReceiverFault &&
                   faultCode.SubCode != null &&
                   string.Equals(faultCode.SubCode.Name, "CriticalError", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsOnvifFaultCode(this FaultCode faultCode)
        {
            if (faultCode == null)
                throw new ArgumentNullException("faultCode");

            return faultCode.Namespace == OnvifErrorNamespaceUri;
        }

        /// <summary>
        /// Unlike the receiver checks, this one also requires the subcode to be in the ONVIF error
        /// namespace.
        /// </summary>
        public static bool IsUnauthorized(this FaultCode faultCode)
        {
            if (faultCode == null)
                throw new ArgumentNullException("faultCode");

            return faultCode.IsSenderFault &&
                   faultCode.SubCode != null &&
                   IsOnvifFaultCode(faultCode.SubCode) &&
                   string.Equals(faultCode.SubCode.Name, "NotAuthorized", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null argument throws. Malformed XML, or any failure while parsing, gives false with a
        /// null exception instead of throwing.
        /// </summary>
        public static bool TryParse(string xml, out Exception exception)
        {
            if (xml == null)
                throw new ArgumentNullException("xml");
            try
            {
                MessageFault fault = Parse(XDocument.Parse(xml).CreateNavigator());
                // Null means there was no fault element, or its code did not resolve to a
                // qualified name.
                if (fault != null)
                {
                    exception = new OnvifFaultException(fault);
                    return true;
                }
                exception = null;
                return false;
            }
            catch
            {
                exception = null;
                return false;
            }
        }

        static class Receiver
        {
            public const string Action = "Action";
            public const string ActionNotSupported = "ActionNotSupported";
            public const string CriticalError = "CriticalError";
            public const string Name = "Receiver";
            public const string OutOfMemory = "OutofMemory";
        }

        static class Sender
        {
            public const string Name = "Sender";
            public const string NotAuthorized = "NotAuthorized";
        }

        static string GetValue(string text, IDictionary<string, string> namespaces, string @namespace)
        {
            string value;
            if (!TryGetValue(text, namespaces, @namespace, out value))
                return null;
            return value;
        }

        /// <summary>
        /// XPath 1.0 has no lower-case function, so translate maps A to Z onto a to z; non-ASCII
        /// letters are left as they are.
        /// </summary>
        static string LowerCase(string function)
        {
            return "translate(" + function + ",'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')";
        }

        static MessageFault Parse(XPathNavigator nav)
        {
            // The leading // searches the whole document, so the first fault element in document
            // order is used wherever it sits and whatever its prefix.
            XPathNavigator fault = nav.SelectSingleNode("//*[" + LowerCase("local-name()") + "='fault']");
            if (fault == null)
                return null;

            // Each layout returns null when its code is missing or unresolved, so the other one is
            // tried; an unknown namespace starts with SOAP 1.2.
            switch (fault.NamespaceURI)
            {
                case SoapEnv12NamespaceUri:
                    return Parse12(fault) ?? Parse11(fault);
                case SoapEnv11NamespaceUri:
                    return Parse11(fault) ?? Parse12(fault);
                default:
                    return Parse12(fault) ?? Parse11(fault);
            }
        }

        static MessageFault Parse11(XPathNavigator fault)
        {
            if (fault == null)
                throw new ArgumentNullException("fault");

            const string ns = SoapEnv11NamespaceUri;
            string @default = fault.NamespaceURI;
            IDictionary<string, string> namespaces = fault.GetNamespacesInScope(XmlNamespaceScope.ExcludeXml);

            // This path also starts from the document root, not from the fault element.
            XPathNavigator faultCode = fault.SelectSingleNode("//*[" + LowerCase("local-name()") + "='faultcode']");
            // The code must carry a prefix bound, at the fault element, to the fault's own
            // namespace: 's:Client' gives 'Client' when s is that namespace, while an unprefixed
            // 'Client' gives null and ends parsing.
            string receiverFaultCode = faultCode != null && faultCode.Value != null ? GetValue(faultCode.Value.Trim(), namespaces, @default) : null;
            if (receiverFaultCode == null)
                return null;

            string reason = fault.SelectSingleNode("//*[" + LowerCase("local-name()") + "='faultstring']")?.Value?.Trim();
            // The code always gets the SOAP 1.1 namespace, and a missing faultstring becomes an
            // empty reason.
            return OnvifMessageFault.Create(new FaultCode(receiverFaultCode, ns), new FaultReason(reason ?? ""));
        }

        static MessageFault Parse12(XPathNavigator fault)
        {
            if (fault == null)
                throw new ArgumentNullException("fault");

            const string ns = SoapEnv12NamespaceUri;
            string @default = fault.NamespaceURI;
            IDictionary<string, string> namespaces = fault.GetNamespacesInScope(XmlNamespaceScope.ExcludeXml);

            XPathNavigator code = fault.SelectSingleNode("//*[" + LowerCase("local-name()") + "='code']/*[" + LowerCase("local-name()") + "='value']");
            string receiverFaultCode = code != null && code.Value != null ? GetValue(code.Value.Trim(), namespaces, @default) : null;
            if (receiverFaultCode == null)
                return null;

            XPathNavigator subcode = fault.SelectSingleNode("//*[" + LowerCase("local-name()") + "='code']/*[" + LowerCase("local-name()") + "='subcode']/*[" + LowerCase("local-name()") + "='value']");
            // The subcode is kept only when its prefix maps to the ONVIF error namespace, as in
            // 'ter:NotAuthorized' with ter bound to it; otherwise the fault has no subcode.
            string senderFaultCode = subcode != null && subcode.Value != null ? GetValue(subcode.Value.Trim(), namespaces, OnvifErrorNamespaceUri) : null;

            // Only the first Text under Reason is read, whatever its language.
            string reason = fault.SelectSingleNode("//*[" + LowerCase("local-name()") + "='reason']/*[" + LowerCase("local-name()") + "='text']")?.Value?.Trim();
            FaultCode ofc = senderFaultCode != null ? new FaultCode(senderFaultCode, OnvifErrorNamespaceUri) : null;
            // Any subcode is nested inside the SOAP 1.2 code, which is where the FaultCode
            // extensions look for it.
            return OnvifMessageFault.Create(new FaultCode(receiverFaultCode, ns, ofc), new FaultReason(reason ?? ""));
        }

        /// <summary>
        /// Splits a QName at the first colon and succeeds only if that prefix is declared in the
        /// map with exactly the expected namespace; with no colon, value holds the whole text but
        /// the result is false.
        /// </summary>
        static bool TryGetValue(string text, IDictionary<string, string> namespaces, string @namespace, out string value)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            if (namespaces == null)
                throw new ArgumentNullException("namespaces");
            if (@namespace == null)
                throw new ArgumentNullException("namespace");

            int index = text.IndexOf(":", StringComparison.Ordinal);
            if (index < 0)
            {
                value = text;
                return false;
            }

            string prefix = text.Substring(0, index);
            value = text.Substring(index + 1);

            string xmlns;
            return namespaces.TryGetValue(prefix, out xmlns) && xmlns == @namespace;
        }
    }
}
