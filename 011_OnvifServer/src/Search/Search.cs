// ONVIF service and data contracts of this namespace that 011 uses (the svcutil/xsd output is not in the
// repository): message contracts with the operation's wrapper element, data types with the element and
// attribute names and namespaces of the ONVIF schemas; operations the server does not offer have empty
// messages.
using System;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;

namespace OnvifServer.Search
{
    /// <summary>
    /// Declares no operations; only its name and namespace matter here.
    /// </summary>
    public interface SearchPort { }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesRequest { }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public Capabilities Capabilities;

        public GetServiceCapabilitiesResponse()
        {
        }

        public GetServiceCapabilitiesResponse(Capabilities Capabilities)
        {
            this.Capabilities = Capabilities;
        }
    }

    /// <summary>
    /// Body elements go out and come in as MaxMatches then KeepAliveTime, the order given by the
    /// Order values rather than by field position.
    /// </summary>
    [MessageContract(WrapperName = "FindRecordings", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindRecordingsRequest
    {
        /// <summary>
        /// A non-nullable int: if the element is absent when a request is read, the field stays 0,
        /// which cannot be told apart from a client sending 0.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public int MaxMatches;

        /// <summary>
        /// The duration data type on a string field keeps the lexical XML value untouched, so a
        /// value such as PT10S arrives as the text PT10S and must be parsed to a TimeSpan by
        /// whoever uses it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)]
        [XmlElement(DataType = "duration")]
        public string KeepAliveTime;

        /// <summary>
        /// Kept alongside the full constructor so an empty request object can still be created and
        /// filled field by field.
        /// </summary>
        public FindRecordingsRequest()
        {
        }

        public FindRecordingsRequest(int MaxMatches, string KeepAliveTime)
        {
            this.MaxMatches = MaxMatches;
            this.KeepAliveTime = KeepAliveTime;
        }
    }

    /// <summary>
    /// The SearchToken returned here is the value that GetRecordingSearchResults, GetSearchState
    /// and EndSearch requests carry back to name the same search.
    /// </summary>
    [MessageContract(WrapperName = "FindRecordingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindRecordingsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public string SearchToken;

        public FindRecordingsResponse()
        {
        }

        public FindRecordingsResponse(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }

    /// <summary>
    /// Same four-field shape as GetEventSearchResultsRequest, differing only in its wrapper name;
    /// the results come back as a FindRecordingResultList.
    /// </summary>
    [MessageContract(WrapperName = "GetRecordingSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetRecordingSearchResultsRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public string SearchToken;

        /// <summary>
        /// MinResults and MaxResults are independent ints; nothing in this type checks that
        /// MinResults is not above MaxResults or that either is positive.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)]
        public int MinResults;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)]
        public int MaxResults;

        /// <summary>
        /// Another duration kept as raw text; an absent element leaves it null rather than a zero
        /// duration.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 3)]
        [XmlElement(DataType = "duration")]
        public string WaitTime;

        public GetRecordingSearchResultsRequest()
        {
        }

        public GetRecordingSearchResultsRequest(string SearchToken, int MinResults, int MaxResults, string WaitTime)
        {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MaxResults = MaxResults;
            this.WaitTime = WaitTime;
        }
    }

    [MessageContract(WrapperName = "GetRecordingSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetRecordingSearchResultsResponse
    {
        /// <summary>
        /// The single body member wraps both a SearchState and the matching RecordingInformation
        /// entries.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public FindRecordingResultList ResultList;

        public GetRecordingSearchResultsResponse()
        {
        }

        public GetRecordingSearchResultsResponse(FindRecordingResultList ResultList)
        {
            this.ResultList = ResultList;
        }
    }

    /// <summary>
    /// FindEvents takes a time window plus the same MaxMatches and KeepAliveTime pair as
    /// FindRecordings, in that element order.
    /// </summary>
    [MessageContract(WrapperName = "FindEvents", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindEventsRequest
    {
        /// <summary>
        /// Written as xs:dateTime with a zone suffix that follows the value's Kind, so a Utc value
        /// ends in Z and an Unspecified one carries no zone at all.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public DateTime StartPoint;

        /// <summary>
        /// Nothing here requires EndPoint to be later than StartPoint; both are plain non-nullable
        /// DateTime values, so a missing element reads back as DateTime.MinValue.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)]
        public DateTime EndPoint;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)]
        public int MaxMatches;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 3)]
        [XmlElement(DataType = "duration")]
        public string KeepAliveTime;

        public FindEventsRequest()
        {
        }

        public FindEventsRequest(DateTime StartPoint, DateTime EndPoint, int MaxMatches, string KeepAliveTime)
        {
            this.StartPoint = StartPoint;
            this.EndPoint = EndPoint;
            this.MaxMatches = MaxMatches;
            this.KeepAliveTime = KeepAliveTime;
        }
    }

    [MessageContract(WrapperName = "FindEventsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindEventsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public string SearchToken;

        public FindEventsResponse()
        {
        }

        public FindEventsResponse(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }

    /// <summary>
    /// Pages through an event search with the same SearchToken, MinResults, MaxResults and WaitTime
    /// elements as the recording results request.
    /// </summary>
    [MessageContract(WrapperName = "GetEventSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetEventSearchResultsRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public string SearchToken;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)]
        public int MinResults;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)]
        public int MaxResults;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 3)]
        [XmlElement(DataType = "duration")]
        public string WaitTime;

        public GetEventSearchResultsRequest()
        {
        }

        public GetEventSearchResultsRequest(string SearchToken, int MinResults, int MaxResults, string WaitTime)
        {
            this.SearchToken = SearchToken;
            this.MinResults = MinResults;
            this.MaxResults = MaxResults;
            this.WaitTime = WaitTime;
        }
    }

    [MessageContract(WrapperName = "GetEventSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetEventSearchResultsResponse
    {
        /// <summary>
        /// Carries the event search's state together with its FindEventResult entries.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public FindEventResultList ResultList;

        public GetEventSearchResultsResponse()
        {
        }

        public GetEventSearchResultsResponse(FindEventResultList ResultList)
        {
            this.ResultList = ResultList;
        }
    }

    /// <summary>
    /// Carries only a search token, so the same message serves a search started by FindRecordings
    /// or by FindEvents.
    /// </summary>
    [MessageContract(WrapperName = "GetSearchState", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetSearchStateRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public string SearchToken;

        public GetSearchStateRequest()
        {
        }

        public GetSearchStateRequest(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }

    [MessageContract(WrapperName = "GetSearchStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetSearchStateResponse
    {
        /// <summary>
        /// Written as the enum member name, so SearchState.Completed goes out as the text
        /// Completed.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public SearchState State;

        public GetSearchStateResponse()
        {
        }

        public GetSearchStateResponse(SearchState State)
        {
            this.State = State;
        }
    }

    [MessageContract(WrapperName = "EndSearch", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class EndSearchRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public string SearchToken;

        public EndSearchRequest()
        {
        }

        public EndSearchRequest(string SearchToken)
        {
            this.SearchToken = SearchToken;
        }
    }

    [MessageContract(WrapperName = "EndSearchResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class EndSearchResponse
    {
        /// <summary>
        /// The element name comes from the field name, so it is written as Endpoint with a
        /// lowercase p, unlike EndPoint in FindEventsRequest; renaming the field changes the
        /// element the client sees.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)]
        public DateTime Endpoint;

        public EndSearchResponse()
        {
        }

        public EndSearchResponse(DateTime Endpoint)
        {
            this.Endpoint = Endpoint;
        }
    }

    /// <summary>
    /// The search namespace version of Capabilities, empty like the other two.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/search/wsdl")]
    public class Capabilities { }

    /// <summary>
    /// This and the following empty pairs up to GetRecordingSummary are the messages of the seven
    /// search methods whose bodies throw NotImplementedException; they carry nothing in either
    /// direction.
    /// </summary>
    [MessageContract(WrapperName = "FindMetadata", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindMetadataRequest { }

    [MessageContract(WrapperName = "FindMetadataResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindMetadataResponse { }

    [MessageContract(WrapperName = "FindPTZPosition", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindPTZPositionRequest { }

    [MessageContract(WrapperName = "FindPTZPositionResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class FindPTZPositionResponse { }

    [MessageContract(WrapperName = "GetMediaAttributes", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetMediaAttributesRequest { }

    [MessageContract(WrapperName = "GetMediaAttributesResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetMediaAttributesResponse { }

    [MessageContract(WrapperName = "GetMetadataSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetMetadataSearchResultsRequest { }

    [MessageContract(WrapperName = "GetMetadataSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetMetadataSearchResultsResponse { }

    [MessageContract(WrapperName = "GetPTZPositionSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetPTZPositionSearchResultsRequest { }

    [MessageContract(WrapperName = "GetPTZPositionSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetPTZPositionSearchResultsResponse { }

    [MessageContract(WrapperName = "GetRecordingInformation", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetRecordingInformationRequest { }

    [MessageContract(WrapperName = "GetRecordingInformationResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetRecordingInformationResponse { }

    [MessageContract(WrapperName = "GetRecordingSummary", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetRecordingSummaryRequest { }

    [MessageContract(WrapperName = "GetRecordingSummaryResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public class GetRecordingSummaryResponse { }

    /// <summary>
    /// XmlSerializer writes an enum value as its member name, so renaming a member changes the text
    /// on the wire while the numeric values are never written, and an incoming name not listed here
    /// makes deserialization fail.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum SearchState
    {
        Queued,
        Searching,
        Completed,
        Unknown,
    }

    /// <summary>
    /// Same text-by-name rule; Unknown is not the default here: a RecordingStatus left unset is
    /// Initiated, the member with value 0.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum RecordingStatus
    {
        Initiated,
        Recording,
        Stopped,
        Removing,
        Removed,
        Unknown,
    }

    /// <summary>
    /// An unset TrackType is Video, the first member and value 0, and is written as such.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum TrackType
    {
        Video,
        Audio,
        Metadata,
        Extended,
    }

    /// <summary>
    /// SearchState is written before the RecordingInformation entries, as the Order values require.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindRecordingResultList
    {
        [XmlElement(Order = 0)]
        public SearchState SearchState;

        /// <summary>
        /// The unnamed XmlElement on the array puts each entry directly under the list as its own
        /// RecordingInformation element, with no wrapping array element; a null array writes none.
        /// </summary>
        [XmlElement(Order = 1)]
        public RecordingInformation[] RecordingInformation;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingInformation
    {
        [XmlElement(Order = 0)]
        public string RecordingToken;

        [XmlElement(Order = 1)]
        public RecordingSourceInformation Source;

        /// <summary>
        /// Written only when EarliestRecordingSpecified is true, by XmlSerializer's Specified
        /// naming pattern; otherwise the element is left out even though the DateTime field holds
        /// MinValue by default.
        /// </summary>
        [XmlElement(Order = 2)]
        public DateTime EarliestRecording;

        /// <summary>
        /// XmlIgnore keeps the flag itself off the wire; on read XmlSerializer sets it true when an
        /// EarliestRecording element was present.
        /// </summary>
        [XmlIgnore]
        public bool EarliestRecordingSpecified;

        [XmlElement(Order = 3)]
        public DateTime LatestRecording;

        /// <summary>
        /// Pairs with LatestRecording the same way: leave it false and no LatestRecording element
        /// is written.
        /// </summary>
        [XmlIgnore]
        public bool LatestRecordingSpecified;

        [XmlElement(Order = 4)]
        public string Content;

        /// <summary>
        /// Flattened like the recording list: a recording with two tracks writes two sibling Track
        /// elements after Content.
        /// </summary>
        [XmlElement(Order = 5)]
        public TrackInformation[] Track;

        [XmlElement(Order = 6)]
        public RecordingStatus RecordingStatus;
    }

    /// <summary>
    /// Five optional strings; any left null are omitted from the Source element instead of written
    /// empty.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingSourceInformation
    {
        [XmlElement(Order = 0)]
        public string SourceId;

        [XmlElement(Order = 1)]
        public string Name;

        [XmlElement(Order = 2)]
        public string Location;

        [XmlElement(Order = 3)]
        public string Description;

        [XmlElement(Order = 4)]
        public string Address;
    }

    /// <summary>
    /// DataFrom and DataTo have no Specified flags, so both are always written, and an unset one
    /// goes out as DateTime.MinValue.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class TrackInformation
    {
        [XmlElement(Order = 0)]
        public string TrackToken;

        [XmlElement(Order = 1)]
        public TrackType TrackType;

        [XmlElement(Order = 2)]
        public string Description;

        [XmlElement(Order = 3)]
        public DateTime DataFrom;

        [XmlElement(Order = 4)]
        public DateTime DataTo;
    }

    /// <summary>
    /// The event counterpart of FindRecordingResultList: the state, then each FindEventResult as a
    /// repeated Result element.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindEventResultList
    {
        [XmlElement(Order = 0)]
        public SearchState SearchState;

        [XmlElement(Order = 1)]
        public FindEventResult[] Result;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindEventResult
    {
        [XmlElement(Order = 0)]
        public string RecordingToken;

        [XmlElement(Order = 1)]
        public string TrackToken;

        [XmlElement(Order = 2)]
        public DateTime Time;

        /// <summary>
        /// The event itself uses the WS-Notification holder type rather than a type of the ONVIF
        /// schema namespace.
        /// </summary>
        [XmlElement(Order = 3)]
        public NotificationMessageHolderType Event;

        /// <summary>
        /// A bool is always written, as true or false; there is no way here to omit it.
        /// </summary>
        [XmlElement(Order = 4)]
        public bool StartStateEvent;
    }

    /// <summary>
    /// Holds a notification's topic and message in the WS-Notification namespace; the message is
    /// kept as an XML node rather than mapped to typed fields.
    /// </summary>
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class NotificationMessageHolderType
    {
        [XmlElement(Order = 0)]
        public TopicExpressionType Topic;

        [XmlElement(Order = 1)]
        public XmlElement Message;
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class TopicExpressionType
    {
        /// <summary>
        /// XmlText together with XmlAnyElement on one XmlNode array captures mixed content in
        /// document order, so a topic given as plain text comes back as a single text node.
        /// </summary>
        [XmlText]
        [XmlAnyElement]
        public XmlNode[] Any;

        /// <summary>
        /// Collects attributes on the topic element that no other member maps, so Dialect does not
        /// appear here.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;

        /// <summary>
        /// An XmlAttribute with no namespace, written as a plain Dialect attribute on the topic
        /// element; a null value omits it.
        /// </summary>
        [XmlAttribute]
        public string Dialect;
    }
}
