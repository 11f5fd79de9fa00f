/*
 * Base of all requests. JSON is turned back into the right subclass from the value of its
 * RequestType property.
 */
using JsonSubTypes;
using Newtonsoft.Json;

namespace IxriVex.Serialization
{
    /// <summary>
    /// Each listed subclass is matched by its RequestTypeGuid constant, so a new request type needs
    /// a constant, an override and an entry here.
    /// </summary>
    [JsonConverter(typeof(JsonSubtypes), "RequestType")]
    [JsonSubtypes.KnownSubType(typeof(QueryRequest), QueryRequest.RequestTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(SchemaRequest), SchemaRequest.RequestTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(LogRequest), LogRequest.RequestTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(DebugStatusRequest), DebugStatusRequest.RequestTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(WriteStatusRequest), WriteStatusRequest.RequestTypeGuid)]
    public abstract class Request
    {
        public abstract string RequestType { get; }
    }
}
