/*
 * Base of all responses. JSON is turned back into the right subclass from the value of its
 * ResponseType property.
 */
using JsonSubTypes;
using Newtonsoft.Json;

namespace IxriVex.Serialization
{
    /// <summary>
    /// Each listed subclass is matched by its ResponseTypeGuid constant, so a new response type
    /// needs a constant, an override and an entry here.
    /// </summary>
    [JsonConverter(typeof(JsonSubtypes), "ResponseType")]
    [JsonSubtypes.KnownSubType(typeof(QueryResponse), QueryResponse.ResponseTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(SchemaResponse), SchemaResponse.ResponseTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(LogResponse), LogResponse.ResponseTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(DebugStatusResponse), DebugStatusResponse.ResponseTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(WriteStatusResponse), WriteStatusResponse.ResponseTypeGuid)]
    public abstract class Response
    {
        public abstract string ResponseType { get; }
    }
}
