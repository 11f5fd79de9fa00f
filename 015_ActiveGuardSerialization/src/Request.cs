/*
 * This is the base for requests read from JSON. JsonSubtypes reads the RequestType property and
 * picks the subclass whose constant matches.
 */
using JsonSubTypes;
using Newtonsoft.Json;

namespace ActiveGuard.Serialization
{
    [JsonConverter(typeof(JsonSubtypes), nameof(RequestType))]
    [JsonSubtypes.KnownSubType(typeof(LogRequest), LogRequest.RequestTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(ServiceDescriptionRequest), ServiceDescriptionRequest.RequestTypeGuid)]
    public abstract class Request
    {
        /// <summary>
        /// The value must equal a KnownSubType key to deserialize.
        /// </summary>
        public abstract string RequestType { get; }
    }
}
