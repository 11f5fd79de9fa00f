/*
 * This is the base for responses read from JSON. JsonSubtypes reads the ResponseType property and
 * picks the subclass whose constant matches.
 */
using JsonSubTypes;
using Newtonsoft.Json;

namespace ActiveGuard.Serialization
{
    [JsonConverter(typeof(JsonSubtypes), nameof(ResponseType))]
    [JsonSubtypes.KnownSubType(typeof(LogResponse), LogResponse.ResponseTypeGuid)]
    [JsonSubtypes.KnownSubType(typeof(ServiceDescriptionResponse), ServiceDescriptionResponse.ResponseTypeGuid)]
    public abstract class Response
    {
        /// <summary>
        /// The value must equal a KnownSubType key to deserialize.
        /// </summary>
        public abstract string ResponseType { get; }
    }
}
