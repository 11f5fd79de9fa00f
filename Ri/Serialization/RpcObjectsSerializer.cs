/*
 * Writes and reads the fixed headers that open every request and reply. A request header is five
 * values (0, group id, interface id, method id, signature), and a response header is three values
 * (0, error code, error text). There is no array wrapper, so fields are read by position only.
 * Each Deserialize must read exactly as many values as its Serialize wrote, leaving the reader on
 * the arguments or results that follow.
 */
using MessagePack;
using Ri.Rpc.Managed;
using Ri.Rpc.Managed.Internal;

namespace Ri.Serialization
{
    /// <summary>
    /// The call envelope: a request header before the arguments, a response header before the
    /// results. Both use the generated serializers' layout: a leading 0, then the fields in order.
    /// </summary>
    public static class RpcObjectsSerializer
    {
        public static void Serialize(ref MessagePackWriter writer, CallMethodRequest request)
        {
            MsgPackSerializer.Serialize(ref writer, 0);
            MsgPackSerializer.Serialize(ref writer, request.GroupId);
            MsgPackSerializer.Serialize(ref writer, request.InterfaceId);
            MsgPackSerializer.Serialize(ref writer, request.MethodId);
            MsgPackSerializer.Serialize(ref writer, request.Signature);
        }

        public static void Deserialize(ref MessagePackReader reader, out CallMethodRequest request)
        {
            // The leading value is read and discarded, so any integer passes; a value of another
            // type throws.
            MsgPackSerializer.Deserialize(ref reader, out int _);
            request = new CallMethodRequest();
            MsgPackSerializer.Deserialize(ref reader, out System.Guid groupId);
            request.GroupId = groupId;
            MsgPackSerializer.Deserialize(ref reader, out System.Guid interfaceId);
            request.InterfaceId = interfaceId;
            MsgPackSerializer.Deserialize(ref reader, out int methodId);
            request.MethodId = methodId;
            // The signature is sent as a plain int alongside the method id, and the stub receives
            // both.
            MsgPackSerializer.Deserialize(ref reader, out int signature);
            request.Signature = signature;
        }

        public static void Serialize(ref MessagePackWriter writer, CallMethodResponse response)
        {
            MsgPackSerializer.Serialize(ref writer, 0);
            // The enum goes out as its number, so renaming members keeps the wire format but
            // renumbering them breaks it.
            MsgPackSerializer.Serialize(ref writer, (int)response.ErrorCode);
            MsgPackSerializer.Serialize(ref writer, response.ErrorText);
        }

        public static void Deserialize(ref MessagePackReader reader, out CallMethodResponse response)
        {
            MsgPackSerializer.Deserialize(ref reader, out int _);
            response = new CallMethodResponse();
            MsgPackSerializer.Deserialize(ref reader, out int errorCode);
            // The cast does not validate. An unknown number becomes an undefined RpcErrorCode,
            // which the calling side treats as a failure because it is not Success.
            response.ErrorCode = (RpcErrorCode)errorCode;
            // A nil text comes back as null.
            MsgPackSerializer.Deserialize(ref reader, out string errorText);
            response.ErrorText = errorText;
        }
    }
}
