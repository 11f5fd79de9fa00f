using System;
using System.Buffers;
using MessagePack;

namespace Ri.Rpc.Managed
{
    /// <summary>
    /// Result of a call. The generated code spells each code in two ways; both name one value.
    /// </summary>
    public enum RpcErrorCode
    {
        Success = 0,
        MethodNotFound = 1,
        WrongFunctionSignature = 2,
        InternalError = 3,

        ERROR_BAD_METHOD_ID = MethodNotFound,
        ERROR_BAD_SIGNATURE = WrongFunctionSignature,
        ERROR_UNHANDLED_EXCEPTION = InternalError,
    }

    /// <summary>Thrown by a proxy's call when the other side answers with an error.</summary>
    public class RpcException : Exception
    {
        public RpcException(RpcErrorCode errorCode, string message)
            : base(string.IsNullOrEmpty(message) ? errorCode.ToString() : errorCode + ": " + message)
        {
            ErrorCode = errorCode;
        }

        public RpcErrorCode ErrorCode { get; }
    }

    /// <summary>Server side of one interface: decodes the arguments, calls the object, writes the reply.</summary>
    public interface IInterfaceStub
    {
        Guid GetInterfaceId();

        void CallMethod(int methodId, int signature, ref MessagePackReader reader, ref MessagePackWriter writer);
    }

    /// <summary>Client side of one remote interface.</summary>
    public interface IInterfaceProxy
    {
        Guid GroupId { get; }

        Guid InterfaceId { get; }

        IRequestSerializer CreateRequestSerializer(int methodId);
    }

    /// <summary>Buffer of one outgoing call; SendRequest sends it and reads the reply header.</summary>
    public interface IRequestSerializer
    {
        IBufferWriter<byte> GetBufferWriter();

        RpcResponse SendRequest(ref MessagePackWriter writer);
    }

    /// <summary>The results of a successful call, after the response header.</summary>
    public class RpcResponse
    {
        private readonly ReadOnlyMemory<byte> _data;

        public RpcResponse(ReadOnlyMemory<byte> data)
        {
            _data = data;
        }

        public ReadOnlyMemory<byte> GetReadOnlyMemory() => _data;
    }

    public interface IRpcRemoteCore
    {
        IInterfaceProxy GetRemoteProxy(Guid groupId, Guid interfaceId);
    }

    /// <summary>Carries one encoded call to the other side and brings back its encoded reply.</summary>
    public interface IRpcCoreTransport
    {
        ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input);
    }

    /// <summary>Marker types the generated code folds into a signature.</summary>
    public static class InterfaceDefinitions_Types
    {
        public static readonly Type ReturnVoid = typeof(void);
    }

    /// <summary>
    /// A method's signature is a number folded from its parameter and return types, so that a
    /// caller built against another shape of the interface is refused.
    /// </summary>
    public static class Signature
    {
        public static int Create(Type type)
        {
            // FNV-1a over the full type name: the same on both sides of any process boundary.
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in type.FullName)
                    hash = (hash ^ c) * 16777619;
                return (int)hash;
            }
        }

        public static int Append(int signature, int next)
        {
            unchecked
            {
                return signature * 31 + next;
            }
        }
    }
}
