/*
 * Turns a DomainEvent into a WS-Notification holder. OnvifNotificationMapper produces the
 * transport-neutral message, whose topic becomes a TopicExpression and whose body becomes the
 * tt:Message element.
 */
using System;
using OnvifServer.Search;


namespace OnvifServer
{
    internal static class OnvifNotificationFactory
    {
        private const string Ns_Xmlns = "http://www.w3.org/2000/xmlns/";

        private const string Ns_OnvifTopics = "http://www.onvif.org/ver10/topics";

        public static NotificationMessageHolderType CreateHolder(DomainEvent e)
        {
            var internalMessage = OnvifNotificationMapper.FromDomainEvent(e);
            var holder = new NotificationMessageHolderType();

            holder.Topic = BuildTopicExpression(internalMessage.Topic, internalMessage.Dialect);
            holder.Message = internalMessage.Build();

            return holder;
        }

        private static TopicExpressionType BuildTopicExpression(string topic, string dialect)
        {
            // An empty or whitespace topic throws ArgumentException instead of producing an empty
            // topic expression.
            if (string.IsNullOrWhiteSpace(topic))
                throw new ArgumentException("Topic must not be empty.", "topic");

            var doc = new System.Xml.XmlDocument();

            // Creates an xmlns:tns1 declaration bound to the ONVIF topics namespace, so the
            // "tns1:" prefix inside the topic text resolves when the expression is serialized.
            var xmlns = doc.CreateAttribute("xmlns", "tns1", Ns_Xmlns);
            xmlns.Value = Ns_OnvifTopics;

            var expression = new TopicExpressionType();
            expression.Dialect = dialect;
            expression.Any = new System.Xml.XmlNode[] { doc.CreateTextNode(topic) };
            expression.AnyAttr = new System.Xml.XmlAttribute[] { xmlns };

            return expression;
        }
    }
}
