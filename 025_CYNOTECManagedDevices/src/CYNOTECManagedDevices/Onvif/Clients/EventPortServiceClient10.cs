/*
 * Wraps the event service client with context checks, caching and parsing of event descriptions.
 * Capabilities are fetched once through the context's GetOrCreate. GetConfigDescriptionMessages
 * calls GetEventProperties with an OperationContext, then re-reads the raw reply XML, turning each
 * MessageDescription into a ConfigDescriptionMessages with the slash-joined topic path above it.
 * Static helpers do the XML work and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;
using Wcf.MessageContracts.Onvif;
using Wcf.MessageContracts.Onvif.Ver10.Events;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class EventPortServiceClient10 : Client<EventPortServiceClient>
    {
        #region Static Fields

        private static readonly Version Version10 = new Version(1, 0);

        #endregion // Static Fields

        #region Public Properties

        public Version Version => Version10;

        #endregion // Public Properties

        #region Public Methods and Operators

        public Capabilities1 GetServiceCapabilities(Context context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // Only the factory lambda contacts the device; GetOrCreate receives the CacheId string
            // and a device-level id alongside it.
            return context.GetOrCreate<Capabilities1>(CacheId.GetServiceCapabilities(), () =>
                Execute(channel => channel.GetServiceCapabilities(new GetServiceCapabilitiesRequest(), context.CancellationToken).Capabilities), DeviceOnvif.CacheId.Device());
        }

        public ConfigDescriptionMessages[] GetConfigDescriptionMessages(Context context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }


            var operationContext = new OperationContext();
            // Passing the context makes the raw reply available afterwards.
            var response = Execute(x => x.GetEventProperties(new GetEventPropertiesRequest(), operationContext, context.CancellationToken));

            // Returns null, not an empty array, when the call did not succeed.
            return response.IsSuccess ? GetConfigDescriptionMessages(operationContext.Response) : null;
        }

        #endregion // Public Methods and Operators

        #region Methods

        static ConfigDescriptionMessages[] GetConfigDescriptionMessages(string xml)
        {
            // Matches by local name only, so any namespace prefix the device uses is found.
            var namespaceManager = XDocument.Parse(xml).XPathSelectElements("//*[local-name()='MessageDescription']");
            var result = new List<ConfigDescriptionMessages>();
            foreach (var xElement in namespaceManager)
            {
                // The standalone copy is cleaned and deserialized, while the original xElement
                // stays in the document so its ancestors can still be walked for the topic.
                var element = XElement.Parse(xElement.ToString());
                SoapHelper.FixNamespaces(element, xElement);
                SoapHelper.RemoveUnknownNamespaces(element);

                var message = XmlUtils.Deserialize<MessageDescription>(element.ToString());
                var parentTopic = GetMessageTopic(xElement);
                var configMessage = new ConfigDescriptionMessages
                {
                    AnyAttr = message.AnyAttr,
                    Data = message.Data,
                    Extension = message.Extension,
                    IsProperty = message.IsProperty,
                    IsPropertySpecified = message.IsPropertySpecified,
                    Key = message.Key,
                    Source = message.Source,
                    ParentTopic = parentTopic
                };
                result.Add(configMessage);
            }

            return result.ToArray();
        }

        static string GetMessageTopic(XElement xElement)
        {
            // First climbs to the nearest element, itself included, with a "topic" attribute; if
            // none exists the result is null.
            while (xElement != null && xElement.Attributes().All(x => x.Name.LocalName != "topic"))
            {
                xElement = xElement.Parent;
            }

            if (xElement == null)
            {
                return null;
            }

            // Example: TopicSet > tns1:RuleEngine > CellMotionDetector > Motion(topic) gives
            // pushes Motion, CellMotionDetector, RuleEngine; a Stack enumerates last-in first,
            // yielding "RuleEngine/CellMotionDetector/Motion".
            var parts = new Stack<string>();
            while (true)
            {
                // Reaching the root before any TopicSet parent means no valid path, so null.
                if (xElement.Parent == null)
                {
                    return null;
                }

                parts.Push(xElement.Name.LocalName);

                if (string.Equals(xElement.Parent.Name.LocalName, "TopicSet", StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }

                xElement = xElement.Parent;
            }

            // xElement is now the top-level topic element; its prefix comes from the document's
            // declarations, so the example gives "tns1:RuleEngine/CellMotionDetector/Motion", or
            // no prefix if none is declared.
            var prefix = xElement.GetPrefixOfNamespace(xElement.Name.NamespaceName);
            if (prefix == null)
            {
                return string.Join("/", parts);
            }

            return prefix + ":" + string.Join("/", parts);
        }

        #endregion Methods

        public static class CacheId
        {
            #region Static Fields

            /// <summary>
            /// nameof inside the lambda yields the field name, giving
            /// "EventPortServiceClient10.GetServiceCapabilities()".
            /// </summary>
            public static readonly Func<string> GetServiceCapabilities = () => $"{nameof(EventPortServiceClient10)}.{nameof(GetServiceCapabilities)}()";

            #endregion // Static Fields
        }
    }
}
