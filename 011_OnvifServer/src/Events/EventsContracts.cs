// ONVIF service and data contracts of this namespace that 011 uses (the svcutil/xsd output is not in the
// repository): message contracts with the operation's wrapper element, data types with the element and
// attribute names and namespaces of the ONVIF schemas; operations the server does not offer have empty
// messages.
using System;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;

namespace OnvifServer.Events
{
    public interface EventPortType { }

    /// <summary>
    /// Request with a wrapper only: the GetEventProperties element is matched in the ONVIF events
    /// namespace, and because the class has no body members, no child element a client sends is
    /// bound to anything.
    /// </summary>
    [MessageContract(WrapperName = "GetEventProperties", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class GetEventPropertiesRequest { }

    /// <summary>
    /// The body is the GetEventPropertiesResponse wrapper in the events namespace, with children
    /// written in the Order values 0 to 6. Each child takes the namespace set on its own member, so
    /// one wrapper mixes events, b-2 and t-1 elements; changing an Order or a Namespace changes the
    /// XML clients see.
    /// </summary>
    [MessageContract(WrapperName = "GetEventPropertiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class GetEventPropertiesResponse
    {
        /// <summary>
        /// With XmlElement on an array, the XmlSerializer writes each string as its own
        /// TopicNamespaceLocation sibling element with no container element around them; a null or
        /// empty array writes none.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
        [XmlElement("TopicNamespaceLocation")]
        public string[] TopicNamespaceLocation;

        /// <summary>
        /// A bool has no absent state and no Specified partner here, so FixedTopicSet is always
        /// written, as false when the caller leaves it unset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 1)]
        public bool FixedTopicSet;

        /// <summary>
        /// Unlike its neighbours, this element is in the t-1 namespace; its content is whatever
        /// TopicSetType.Any holds.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/t-1", Order = 2)]
        public TopicSetType TopicSet;

        /// <summary>
        /// Both attributes name b-2, so each repeated TopicExpressionDialect element carries that
        /// namespace even though the wrapper is in the events namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 3)]
        [XmlElement("TopicExpressionDialect", Namespace = "http://docs.oasis-open.org/wsn/b-2")]
        public string[] TopicExpressionDialect;

        /// <summary>
        /// Same flattening as TopicNamespaceLocation: one MessageContentFilterDialect element per
        /// string, none for null.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 4)]
        [XmlElement("MessageContentFilterDialect")]
        public string[] MessageContentFilterDialect;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 5)]
        [XmlElement("ProducerPropertiesFilterDialect")]
        public string[] ProducerPropertiesFilterDialect;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 6)]
        [XmlElement("MessageContentSchemaLocation")]
        public string[] MessageContentSchemaLocation;

        public GetEventPropertiesResponse()
        {
        }

        /// <summary>
        /// Fields are assigned as given and the arrays are not copied, so later changes to a passed
        /// array show up in the response.
        /// </summary>
        public GetEventPropertiesResponse(string[] TopicNamespaceLocation, bool FixedTopicSet, TopicSetType TopicSet, string[] TopicExpressionDialect, string[] MessageContentFilterDialect, string[] ProducerPropertiesFilterDialect, string[] MessageContentSchemaLocation)
        {
            this.TopicNamespaceLocation = TopicNamespaceLocation;
            this.FixedTopicSet = FixedTopicSet;
            this.TopicSet = TopicSet;
            this.TopicExpressionDialect = TopicExpressionDialect;
            this.MessageContentFilterDialect = MessageContentFilterDialect;
            this.ProducerPropertiesFilterDialect = ProducerPropertiesFilterDialect;
            this.MessageContentSchemaLocation = MessageContentSchemaLocation;
        }
    }

    /// <summary>
    /// Wrapped in CreatePullPointSubscription in the events namespace; only InitialTerminationTime
    /// is bound, so other child elements a client sends are not read.
    /// </summary>
    [MessageContract(WrapperName = "CreatePullPointSubscription", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class CreatePullPointSubscriptionRequest
    {
        /// <summary>
        /// Kept as raw text, not parsed into a DateTime, so whatever lexical form the client sends
        /// reaches the handler unchanged; null means the element was absent.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
        public string InitialTerminationTime;

        public CreatePullPointSubscriptionRequest()
        {
        }

        public CreatePullPointSubscriptionRequest(string InitialTerminationTime)
        {
            this.InitialTerminationTime = InitialTerminationTime;
        }
    }

    /// <summary>
    /// On the wire, SubscriptionReference (events namespace) comes first, then CurrentTime and
    /// TerminationTime (b-2).
    /// </summary>
    [MessageContract(WrapperName = "CreatePullPointSubscriptionResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class CreatePullPointSubscriptionResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
        public EndpointReferenceType SubscriptionReference;

        /// <summary>
        /// DateTime is written as xs:dateTime, and its Kind decides the zone suffix: a
        /// DateTimeKind.Utc value ends in Z, while an Unspecified one carries no zone. An unset
        /// field goes out as DateTime.MinValue.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 1)]
        public DateTime CurrentTime;

        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 2)]
        public DateTime TerminationTime;

        public CreatePullPointSubscriptionResponse()
        {
        }

        public CreatePullPointSubscriptionResponse(EndpointReferenceType SubscriptionReference, DateTime CurrentTime, DateTime TerminationTime)
        {
            this.SubscriptionReference = SubscriptionReference;
            this.CurrentTime = CurrentTime;
            this.TerminationTime = TerminationTime;
        }
    }

    [MessageContract(WrapperName = "PullMessages", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class PullMessagesRequest
    {
        /// <summary>
        /// The duration data type keeps the xs:duration text as a string, e.g. PT5S stays "PT5S";
        /// turning it into a TimeSpan is left to the code reading the field.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
        [XmlElement(DataType = "duration")]
        public string Timeout;

        /// <summary>
        /// An int with no Specified flag: a missing element leaves the default of 0, which cannot
        /// be told apart from a client that sent 0.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 1)]
        public int MessageLimit;

        public PullMessagesRequest()
        {
        }

        public PullMessagesRequest(string Timeout, int MessageLimit)
        {
            this.Timeout = Timeout;
            this.MessageLimit = MessageLimit;
        }
    }

    [MessageContract(WrapperName = "PullMessagesResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class PullMessagesResponse
    {
        /// <summary>
        /// Here CurrentTime and TerminationTime are in the events namespace, unlike in
        /// CreatePullPointSubscriptionResponse, where they are in b-2.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
        public DateTime CurrentTime;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 1)]
        public DateTime TerminationTime;

        /// <summary>
        /// Each holder becomes a separate NotificationMessage element in b-2; a null or empty array
        /// yields a response with only the two times.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 2)]
        [XmlElement("NotificationMessage", Namespace = "http://docs.oasis-open.org/wsn/b-2")]
        public NotificationMessageHolderType[] NotificationMessage;

        public PullMessagesResponse()
        {
        }

        public PullMessagesResponse(DateTime CurrentTime, DateTime TerminationTime, NotificationMessageHolderType[] NotificationMessage)
        {
            this.CurrentTime = CurrentTime;
            this.TerminationTime = TerminationTime;
            this.NotificationMessage = NotificationMessage;
        }
    }

    /// <summary>
    /// Unwrapped: no operation wrapper is added, so the Renew member itself is the body's root
    /// element, named Renew in b-2, and its fields form that element's content.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RenewRequest
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public Renew Renew;

        public RenewRequest()
        {
        }

        public RenewRequest(Renew Renew)
        {
            this.Renew = Renew;
        }
    }

    /// <summary>
    /// The 1 suffix keeps this message class apart from the RenewResponse data type it carries;
    /// being unwrapped, its body root is a RenewResponse element in b-2.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RenewResponse1
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public RenewResponse RenewResponse;

        public RenewResponse1()
        {
        }

        public RenewResponse1(RenewResponse RenewResponse)
        {
            this.RenewResponse = RenewResponse;
        }
    }

    /// <summary>
    /// Same unwrapped pattern: the body is a single Unsubscribe element in b-2, and since
    /// Unsubscribe has no members, nothing inside it is bound.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class UnsubscribeRequest
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public Unsubscribe Unsubscribe;

        public UnsubscribeRequest()
        {
        }

        public UnsubscribeRequest(Unsubscribe Unsubscribe)
        {
            this.Unsubscribe = Unsubscribe;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class UnsubscribeResponse1
    {
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)]
        public UnsubscribeResponse UnsubscribeResponse;

        public UnsubscribeResponse1()
        {
        }

        public UnsubscribeResponse1(UnsubscribeResponse UnsubscribeResponse)
        {
            this.UnsubscribeResponse = UnsubscribeResponse;
        }
    }

    /// <summary>
    /// Capability values are written as XML attributes. Each value-type attribute is paired with an
    /// XmlIgnore ...Specified bool, and the serializer writes the attribute only when that flag is
    /// true. Example: MaxPullPoints = 10 with MaxPullPointsSpecified = false writes no
    /// MaxPullPoints attribute; setting the flag to true writes MaxPullPoints="10".
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    public class Capabilities
    {
        [XmlAttribute]
        public bool WSSubscriptionPolicySupport;

        /// <summary>
        /// On reading, the serializer sets this flag when the attribute was present, so a false
        /// flag tells absent apart from a false value.
        /// </summary>
        [XmlIgnore]
        public bool WSSubscriptionPolicySupportSpecified;

        [XmlAttribute]
        public bool WSPausableSubscriptionManagerInterfaceSupport;

        [XmlIgnore]
        public bool WSPausableSubscriptionManagerInterfaceSupportSpecified;

        [XmlAttribute]
        public int MaxNotificationProducers;

        [XmlIgnore]
        public bool MaxNotificationProducersSpecified;

        [XmlAttribute]
        public int MaxPullPoints;

        [XmlIgnore]
        public bool MaxPullPointsSpecified;

        [XmlAttribute]
        public bool PersistentNotificationStorage;

        [XmlIgnore]
        public bool PersistentNotificationStorageSpecified;

        /// <summary>
        /// A string needs no Specified partner: null omits the attribute, and a non-null value
        /// writes it.
        /// </summary>
        [XmlAttribute]
        public string EventBrokerProtocols;

        [XmlAttribute]
        public int MaxEventBrokers;

        [XmlIgnore]
        public bool MaxEventBrokersSpecified;

        [XmlAttribute]
        public bool MetadataOverMQTT;

        [XmlIgnore]
        public bool MetadataOverMQTTSpecified;
    }

    /// <summary>
    /// Each request and response from here to SeekResponse is a bare wrapper with no body members,
    /// so only the element name and namespace are matched, and nothing inside is read or written.
    /// </summary>
    [MessageContract(WrapperName = "DeleteEventBroker", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class DeleteEventBrokerRequest { }

    [MessageContract(WrapperName = "DeleteEventBrokerResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class DeleteEventBrokerResponse { }

    /// <summary>
    /// DestroyPullPoint, GetMessages, PauseSubscription and ResumeSubscription put their wrappers
    /// in b-2, while DeleteEventBroker, GetEventBrokers and Seek use the events namespace.
    /// </summary>
    [MessageContract(WrapperName = "DestroyPullPoint", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public class DestroyPullPointRequest { }

    [MessageContract(WrapperName = "DestroyPullPointResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public class DestroyPullPointResponse1 { }

    [MessageContract(WrapperName = "GetEventBrokers", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class GetEventBrokersRequest { }

    [MessageContract(WrapperName = "GetEventBrokersResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class GetEventBrokersResponse { }

    [MessageContract(WrapperName = "GetMessages", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public class GetMessagesRequest { }

    [MessageContract(WrapperName = "GetMessagesResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public class GetMessagesResponse1 { }

    [MessageContract(WrapperName = "PauseSubscription", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public class PauseSubscriptionRequest { }

    [MessageContract(WrapperName = "PauseSubscriptionResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public class PauseSubscriptionResponse1 { }

    [MessageContract(WrapperName = "ResumeSubscription", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public class ResumeSubscriptionRequest { }

    [MessageContract(WrapperName = "ResumeSubscriptionResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public class ResumeSubscriptionResponse1 { }

    [MessageContract(WrapperName = "Seek", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class SeekRequest { }

    [MessageContract(WrapperName = "SeekResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public class SeekResponse { }

    /// <summary>
    /// XmlAnyElement gathers arbitrary child elements, so the topic tree is supplied as ready-built
    /// XmlElements and written verbatim inside TopicSet; a null array writes the TopicSet element
    /// with no children.
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
    public class TopicSetType
    {
        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any;
    }

    /// <summary>
    /// Only the Address child is modelled, so a reference built from this type carries the address
    /// alone.
    /// </summary>
    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public class EndpointReferenceType
    {
        [XmlElement(Order = 0)]
        public AttributedURIType Address;
    }

    /// <summary>
    /// XmlText makes Value the element's text content, so Address is written as an element whose
    /// text is the URI, with no child elements.
    /// </summary>
    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public class AttributedURIType
    {
        [XmlText]
        public string Value;
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class NotificationMessageHolderType
    {
        [XmlElement(Order = 0)]
        public TopicExpressionType Topic;

        /// <summary>
        /// The given XmlElement is written as the child of a Message element, so the caller
        /// supplies the inner payload element, not the Message wrapper itself.
        /// </summary>
        [XmlElement(Order = 1)]
        public XmlElement Message;
    }

    /// <summary>
    /// XmlText and XmlAnyElement on one XmlNode[] take mixed content, with text nodes and elements
    /// kept in document order. A topic path supplied as an XmlText node therefore becomes the Topic
    /// element's text.
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class TopicExpressionType
    {
        [XmlText]
        [XmlAnyElement]
        public XmlNode[] Any;

        /// <summary>
        /// Collects attributes that are not otherwise mapped, so extra attributes read from a
        /// client are kept, and any placed here are written back out.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;

        /// <summary>
        /// Written as the Dialect attribute; null omits it.
        /// </summary>
        [XmlAttribute]
        public string Dialect;
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class Renew
    {
        /// <summary>
        /// Like InitialTerminationTime, this stays raw text and is not parsed here.
        /// </summary>
        [XmlElement(Order = 0)]
        public string TerminationTime;
    }

    /// <summary>
    /// Elements come out TerminationTime first, then CurrentTime, the reverse of
    /// CreatePullPointSubscriptionResponse; Order 0 and 1 fix this.
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class RenewResponse
    {
        [XmlElement(Order = 0)]
        public DateTime TerminationTime;

        [XmlElement(Order = 1)]
        public DateTime CurrentTime;
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class Unsubscribe { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class UnsubscribeResponse { }

    /// <summary>
    /// These b-2 types have no members, so serializing any of them yields an element with no
    /// content, and nothing inside such an element is read.
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class EventBrokerConfig { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class Notify1 { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class PauseFailedFaultType { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class PullMessagesFaultResponse { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class ResourceUnknownFaultType { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class ResumeFailedFaultType { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToDestroyPullPointFaultType { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToDestroySubscriptionFaultType { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class UnableToGetMessagesFaultType { }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class UnacceptableTerminationTimeFaultType { }
}
