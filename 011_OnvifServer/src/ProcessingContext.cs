/*
 * Carries the state for processing one SOAP call over HTTP: the listener context, request and
 * response objects, parsed envelope details, and the SOAP actions seen on the request or added for
 * the response. The four action queries share two static helpers, which return false for a null
 * set or an empty name. The namespace lookup maps a namespace URI back to the prefix declared in
 * the client's envelope.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel.Channels;
using System.Threading;

namespace OnvifServer
{
    public class ProcessingContext
    {
        /// <summary>
        /// Both sets stay null until something fills them; AddResponseAction creates the response
        /// set on first use.
        /// </summary>
        public HashSet<string>? RequestSoapActionSet = null;
        public HashSet<string>? ResponseSoapActionSet = null;

        public bool RequestActionStartsWith(string actionName, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        {
            return ActionStartsWith(RequestSoapActionSet, actionName, comparison);
        }
        public bool RequestContainsAction(string actionName, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        {
            return ContainsAction(RequestSoapActionSet, actionName, comparison);
        }
        public bool ResponseActionStartsWith(string actionName, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        {
            return ActionStartsWith(ResponseSoapActionSet, actionName, comparison);
        }
        public bool ResponseContainsAction(string actionName, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        {
            return ContainsAction(ResponseSoapActionSet, actionName, comparison);
        }
        public void AddResponseAction(string actionName)
        {
            // Null or empty names are ignored, so the set never holds an empty action.
            if (string.IsNullOrEmpty(actionName))
            {
                return;
            }

            if (null == ResponseSoapActionSet)
            {
                ResponseSoapActionSet = new HashSet<string>();
            }

            ResponseSoapActionSet.Add(actionName);
        }

        /// <summary>
        /// Scans every stored action for a prefix match; for example, "GetProf" matches a stored
        /// "GetProfiles".
        /// </summary>
        protected static bool ActionStartsWith(HashSet<string>? soapActionSet, string actionName, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        {
            if ((null == soapActionSet) || string.IsNullOrEmpty(actionName))
            {
                return false;
            }

            foreach (var action in soapActionSet)
            {
                if (action.StartsWith(actionName, comparison))
                {
                    return true;
                }
            }

            return false;
        }

        protected static bool ContainsAction(HashSet<string>? soapActionSet, string actionName, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        {
            if ((null == soapActionSet) || string.IsNullOrEmpty(actionName))
            {
                return false;
            }

            // For the three ignore-case options, a linear scan applies the requested comparison,
            // because Contains uses the set's own comparer, which is ordinal for the set
            // AddResponseAction creates. Every other option falls back to Contains.
            if ((StringComparison.OrdinalIgnoreCase == comparison) ||
                (StringComparison.CurrentCultureIgnoreCase == comparison) ||
                (StringComparison.InvariantCultureIgnoreCase == comparison))
            {
                foreach (var action in soapActionSet)
                {
                    if (action.Equals(actionName, comparison))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return soapActionSet.Contains(actionName);
            }
        }

        public WaitHandle? TerminationEvent;
        public HttpListenerContext? HttpListenerContext;
        public HttpListenerRequest? HttpRequest;
        public HttpListenerResponse? HttpResponse;

        public string? RequestXml;
        public Uri? RequestTo;
        public MessageVersion? MessageVersion;
        public Dictionary<string, string>? EnvelopeNamespaces;

        /// <summary>
        /// Returns the first declared prefix whose URI is exactly equal to namespaceUri. If several
        /// prefixes map to the same URI, dictionary enumeration order decides. An empty URI or no
        /// match gives defaultValue.
        /// </summary>
        public string? GetEnvelopeNamespacePrefixOrDefault(string namespaceUri, string defaultValue)
        {
            if (string.IsNullOrEmpty(namespaceUri))
            {
                return defaultValue;
            }

            if ((EnvelopeNamespaces != null) && (0 < EnvelopeNamespaces.Count))
            {
                foreach (var kvp in EnvelopeNamespaces)
                {
                    if (namespaceUri == kvp.Value)
                    {
                        return kvp.Key;
                    }
                }
            }

            return defaultValue;
        }
    }
}
