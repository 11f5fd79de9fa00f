/*
 * Models an event notification message and tracks, per subscription, the latest message for each
 * topic and source. NotificationMessage holds a channel, a topic, and source and data items. It
 * can dump itself for logs, compare itself with another message by topic, source or data, and
 * render the ONVIF NotificationMessageHolderType with SimpleItem entries. Create turns motion data
 * into a VideoSource/MotionAlarm message. The state manager groups messages by namespace-qualified
 * topic. Each Update reports whether a message is new, changed or unchanged against the stored
 * message from the same source, and then stores it.
 */
using System;
using System.Collections.Generic;
using static OnvifServer.OnvifHelper;
using System.Text;

namespace OnvifServer
{
    public class NotificationMessage : IDumpable
    {
        public int ChannelId { get; set; }
        public string? Topic { get; set; }
        /// <summary>
        /// Source and Data are get-only and start empty, so they are filled through collection
        /// initializers as Create does. The null-forgiving uses below rely on that.
        /// </summary>
        public Dictionary<string, string>? Source { get; } = new();
        public Dictionary<string, string>? Data { get; } = new();
        public string? TopicNamespace { get; set; } = "http://www.onvif.org/ver10/topics";

        public string? PropertyOperation { get; set; } = null;
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;

        public object? EventData { get; set; }
        public Type? EventDataType { get; set; }

        /// <summary>
        /// Produces a line such as C[3] TP[VideoSource/MotionAlarm] TS[...] S[Source=...]
        /// D[State=true]. The PO and ET parts appear only when set, and the timestamp uses the
        /// current culture's format.
        /// </summary>
        public string GetDump()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("C[{0}] ", ChannelId);
            sb.AppendFormat("TP[{0}] ", Topic);
            sb.AppendFormat("TS[{0}] ", Timestamp);
            if (false == string.IsNullOrEmpty(PropertyOperation))
            {
                sb.AppendFormat("PO[{0}] ", PropertyOperation);
            }
            if (null != EventDataType)
            {
                sb.AppendFormat("ET[{0}] ", EventDataType.Name);
            }

            int n;

            n = 0;
            sb.Append("S[");
            foreach (var kvp in Source!)
            {
                // The post-increment puts a space before every item except the first.
                if (0 < n++) sb.Append(' ');
                sb.AppendFormat("{0}={1}", kvp.Key, kvp.Value);
            }
            sb.Append("] ");

            n = 0;
            sb.Append("D[");
            foreach (var kvp in Data!)
            {
                if (0 < n++) sb.Append(' ');
                sb.AppendFormat("{0}={1}", kvp.Key, kvp.Value);
            }
            sb.Append("]");

            return sb.ToString();
        }

        /// <summary>
        /// True when both sets have the same keys with ordinal-equal values, regardless of order.
        /// Two empty Data sets are equal, and a null other gives false.
        /// </summary>
        public bool DataEquals(NotificationMessage other)
        {
            if (null != other)
            {
                if (Data!.Count != other.Data!.Count)
                {
                    return false;
                }
                foreach (var kvp in Data)
                {
                    if (false == other.Data.TryGetValue(kvp.Key, out var lhsValue))
                    {
                        return false;
                    }
                    if (kvp.Value != lhsValue)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Also requires the same ChannelId, so identical Source items on two channels count as
        /// different sources.
        /// </summary>
        public bool SourceEquals(NotificationMessage other)
        {
            if (null != other)
            {
                if (ChannelId != other.ChannelId)
                {
                    return false;
                }

                if (Source!.Count != other.Source!.Count)
                {
                    return false;
                }
                foreach (var kvp in Source)
                {
                    if (false == other.Source.TryGetValue(kvp.Key, out var lhsValue))
                    {
                        return false;
                    }
                    if (kvp.Value != lhsValue)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ordinal comparison of topic and namespace; two nulls count as equal.
        /// </summary>
        public bool TopicEquals(NotificationMessage other)
        {
            if (null != other)
            {
                if (Topic != other.Topic)
                {
                    return false;
                }

                if (TopicNamespace != other.TopicNamespace)
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// PropertyOperation must be empty or one of the four listed states, and Topic must be set;
        /// otherwise this throws before building anything.
        /// </summary>
        public Events.NotificationMessageHolderType CreateNotificationMessage(ProcessingContext context)
        {
            if (false == string.IsNullOrEmpty(PropertyOperation))
            {
                if ((PropertyOperation != "Initialized") &&
                    (PropertyOperation != "Changed") &&
                    (PropertyOperation != "Deleted") &&
                    (PropertyOperation != "Unchanged"))
                {
                    throw new ArgumentException("PropertyOperation");
                }
            }

            if (string.IsNullOrEmpty(Topic))
            {
                throw new InvalidOperationException("Topic is not set");
            }

            var xmlDocument = new System.Xml.XmlDocument();
            var n = new Events.NotificationMessageHolderType();
            n.Topic = CreateTopic(context, xmlDocument, "http://www.onvif.org/ver10/topics");
            n.Message = CreateMessageElement(xmlDocument, "http://www.onvif.org/ver10/schema");
            return n;
        }

        private Events.TopicExpressionType? CreateTopic(ProcessingContext context, System.Xml.XmlDocument dom, string topicsNamespace)
        {
            if ((null == context) || (null == dom))
            {
                return null;
            }

            var t = new Events.TopicExpressionType();
            // The topic is a single text node of the form prefix:Topic, such as
            // tns1:VideoSource/MotionAlarm. The prefix comes from the client's envelope when it
            // declares the topics namespace, and is tns1 otherwise.
            t.Dialect = "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet";
            t.Any = new System.Xml.XmlNode[] { CreateTopicValueNode(context, dom, topicsNamespace) };
            return t;
        }

        private System.Xml.XmlNode? CreateTopicValueNode(ProcessingContext context, System.Xml.XmlDocument dom, string topicsNamespace)
        {
            if ((null == context) || (null == dom))
            {
                return null;
            }

            var prefix = context.GetEnvelopeNamespacePrefixOrDefault(topicsNamespace, "tns1");
            return dom.CreateTextNode($"{prefix}:{Topic}");
        }

        private System.Xml.XmlElement? CreateMessageElement(System.Xml.XmlDocument dom, string messageNamespace = "http://www.onvif.org/ver10/schema")
        {
            if (null == dom)
            {
                return null;
            }

            var messageElement = dom.CreateElement("Message", messageNamespace);
            // UtcTime comes from Timestamp. Each Source and Data entry becomes a SimpleItem
            // element with Name and Value attributes, in dictionary enumeration order.
            messageElement.Attributes.Append(CreateAttribute(dom, "UtcTime", SoapHelper.DateTimeToString(Timestamp)));

            if (false == string.IsNullOrEmpty(PropertyOperation))
            {
                messageElement.Attributes.Append(CreateAttribute(dom, "PropertyOperation", PropertyOperation));
            }

            var sourceElement = dom.CreateElement("Source", messageNamespace);
            foreach (var kvp in Source!)
            {
                var itemElement = dom.CreateElement("SimpleItem", messageNamespace);
                itemElement.Attributes.Append(CreateAttribute(dom, "Name", kvp.Key));
                itemElement.Attributes.Append(CreateAttribute(dom, "Value", kvp.Value));

                sourceElement.AppendChild(itemElement);
            }
            messageElement.AppendChild(sourceElement);

            var dataElement = dom.CreateElement("Data", messageNamespace);
            foreach (var kvp in Data!)
            {
                var itemElement = dom.CreateElement("SimpleItem", messageNamespace);
                itemElement.Attributes.Append(CreateAttribute(dom, "Name", kvp.Key));
                itemElement.Attributes.Append(CreateAttribute(dom, "Value", kvp.Value));

                dataElement.AppendChild(itemElement);
            }
            messageElement.AppendChild(dataElement);

            return messageElement;
        }

        private System.Xml.XmlAttribute CreateAttribute(System.Xml.XmlDocument dom, string name, string value)
        {
            var attribute = dom.CreateAttribute(name);
            attribute.Value = value;
            return attribute;
        }

        /// <summary>
        /// Returns null for null input. Otherwise the channel and stream map to a video source
        /// token, MotionPresent becomes the string true or false, and the double timestamp is
        /// converted by SoapHelper.DoubleToDateTime.
        /// </summary>
        public static NotificationMessage? Create(MotionData motionData)
        {

            if (null == motionData)
            {
                return null;
            }

            return new NotificationMessage
            {
                EventData = motionData,
                EventDataType = typeof(MotionData),

                ChannelId = motionData.ChannelId,
                Topic = "VideoSource/MotionAlarm",
                Source = { { "Source", TokenGenerator.GenerateVideoSourceToken(motionData.ChannelId, motionData.Stream) } },
                Data = { { "State", motionData.MotionPresent ? "true" : "false" } },
                Timestamp = SoapHelper.DoubleToDateTime(motionData.Timestamp)
            };
        }
    }

    public class NotificationMessageStateManager(string subscriptionId)
    {
        /// <summary>
        /// Update returns New, Changed or Unchanged for a message and Unknown for a null one.
        /// </summary>
        public enum NotificationMessageState
        {
            Unknown = 0,
            New = 1,
            Changed = 2,
            Unchanged = 3,
            Removed = 4,
        }

        /// <summary>
        /// Counts the messages in every topic list before emptying the table; for example, two
        /// topics holding 3 and 1 messages return 4.
        /// </summary>
        public int Clear()
        {
            int count = 0;
            foreach (var item in _notificationMessageTable)
            {
                if (item.Value != null)
                {
                    count += item.Value.Count;
                }
            }
            _notificationMessageTable.Clear();
            return count;
        }

        /// <summary>
        /// Only the first stored message with an equal source (same channel and same items) counts.
        /// For example, a first motion message on channel 1 returns New, the same source with State
        /// true again returns Unchanged, and then State false returns Changed. In the last two
        /// cases the new message replaces the stored one.
        /// </summary>
        public NotificationMessageState Update(NotificationMessage newNotificationMessage)
        {
            var prevState = NotificationMessageState.Unknown;
            if (null != newNotificationMessage)
            {
                var topicKey = GetTopicKey(newNotificationMessage);
                if (false == _notificationMessageTable.TryGetValue(topicKey, out var messageList))
                {
                    messageList = new List<NotificationMessage>();
                    _notificationMessageTable.Add(topicKey, messageList);
                }

                for (int i = 0; i < messageList.Count; i++)
                {
                    if (newNotificationMessage.SourceEquals(messageList[i]))
                    {
                        prevState = newNotificationMessage.DataEquals(messageList[i]) ? NotificationMessageState.Unchanged : NotificationMessageState.Changed;
                        messageList[i] = newNotificationMessage;
                        break;
                    }
                }

                if (prevState == NotificationMessageState.Unknown)
                {
                    messageList.Add(newNotificationMessage);
                    prevState = NotificationMessageState.New;
                }
            }

            return prevState;
        }

        /// <summary>
        /// Joins the namespace and topic with a colon. With no namespace the key is the topic
        /// alone; with no topic it is the namespace plus a colon. Messages that differ only in
        /// namespace therefore land in separate lists.
        /// </summary>
        private string GetTopicKey(NotificationMessage message)
        {
            if (message == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(message.TopicNamespace))
            {
                return message.Topic;
            }
            if (string.IsNullOrEmpty(message.Topic))
            {
                return message.TopicNamespace + ":";
            }

            return message.TopicNamespace + ":" + message.Topic;
        }

        protected readonly string _subscriptionId = subscriptionId;
        /// <summary>
        /// Maps each topic key to the latest message for each distinct source under that topic.
        /// </summary>
        protected readonly Dictionary<string, List<NotificationMessage>> _notificationMessageTable = new Dictionary<string, List<NotificationMessage>>();
    }
}
