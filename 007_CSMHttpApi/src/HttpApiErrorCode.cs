/*
 * Lists the error codes of the HTTP API. Json.NET's StringEnumConverter writes each value as the
 * string in its EnumMember attribute instead of a number, so UnknownChannel is serialized as
 * "unknownChannel". Renaming a member leaves the JSON text unchanged, but changing an attribute
 * value changes what clients receive.
 */
namespace CSM.HttpApi
{
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [JsonConverter(typeof(StringEnumConverter))]
    public enum HttpApiErrorCode
    {
        [EnumMember(Value = "unknownRequestTarget")]
        UnknownRequestTarget,
        [EnumMember(Value = "unsupportedRequestMethod")]
        UnsupportedRequestMethod,
        [EnumMember(Value = "unknownServerId")]
        UnknownServerId,
        [EnumMember(Value = "unknownChannel")]
        UnknownChannel,
        [EnumMember(Value = "missingRequestParameter")]
        MissingRequestParameter,
        [EnumMember(Value = "wrongRequestParameterValue")]
        WrongRequestParameterValue,
        [EnumMember(Value = "notImplemented")]
        NotImplemented,
        [EnumMember(Value = "accessDenied")]
        AccessDenied,
        [EnumMember(Value = "jsonParseError")]
        JsonParseError
    }
}
