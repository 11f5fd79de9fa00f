/*
 * Two ends of an RPC call over a byte-buffer transport. RpcCore keeps stubs in a concurrent map
 * keyed by (group id, interface id). Its CallMethod reads the request header, hands the same
 * reader and a fresh output writer to the matching stub, and returns the written bytes.
 * RpcRemoteCore builds proxies bound to one transport, group and interface, and each proxy creates
 * a RequestSerializer with its own buffer. SendRequest sends that buffer through the transport's
 * CallMethod, reads the response header, and either throws RpcException or returns the bytes that
 * follow the header. RpcCore implements IRpcCoreTransport itself, so it can be passed straight to
 * RpcRemoteCore for in-process calls.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using MessagePack;
using Ri.Rpc.Managed.Internal;
using Ri.Serialization;

namespace Ri.Rpc.Managed
{
    /// <summary>
    /// The receiving side: holds the registered stubs and dispatches each incoming call to the
    /// stub of its group and interface.
    /// </summary>
    public class RpcCore : IRpcCoreTransport
    {
        /// <summary>
        /// Keyed by the tuple, so the same interface can be registered once per group.
        /// </summary>
        private readonly ConcurrentDictionary<(Guid, Guid), IInterfaceStub> _stubs = new ConcurrentDictionary<(Guid, Guid), IInterfaceStub>();

        public void RegisterGlobalStub(Guid groupId, IInterfaceStub stub)
        {
            // The interface id comes from the stub, so callers give only the group. Indexer
            // assignment replaces an earlier stub for the same pair instead of throwing.
            _stubs[(groupId, stub.GetInterfaceId())] = stub;
        }

        public ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input)
        {
            var output = new ArrayBufferWriter<byte>();
            var writer = new MessagePackWriter(output);
            var reader = new MessagePackReader(input);
            // Reading the header leaves the reader at the first argument; the stub continues from
            // that position because the reader is passed by ref.
            RpcObjectsSerializer.Deserialize(ref reader, out CallMethodRequest request);
            if (_stubs.TryGetValue((request.GroupId, request.InterfaceId), out IInterfaceStub stub))
            {
                // The calling side reads a CallMethodResponse header before any results, so
                // whatever the stub writes must begin with one.
                stub.CallMethod(request.MethodId, request.Signature, ref reader, ref writer);
            }
            else
            {
                // A lookup miss is answered in the reply, not thrown, so RequestSerializer on the
                // calling side raises it as an RpcException with MethodNotFound.
                var response = new CallMethodResponse { ErrorCode = RpcErrorCode.MethodNotFound, ErrorText = "No stub for interface " + request.InterfaceId };
                RpcObjectsSerializer.Serialize(ref writer, response);
            }
            // MessagePackWriter buffers internally; without Flush, WrittenMemory would lack the
            // tail of the reply.
            writer.Flush();
            // The buffer is created per call, so the returned memory is not shared with any other
            // call.
            return output.WrittenMemory;
        }
    }

    /// <summary>
    /// The calling side: hands out proxies whose calls go through the transport, and reads each
    /// reply's header, turning an error into an RpcException.
    /// </summary>
    public class RpcRemoteCore : IRpcRemoteCore
    {
        private readonly IRpcCoreTransport _transport;

        public RpcRemoteCore(IRpcCoreTransport transport)
        {
            _transport = transport;
        }

        public IInterfaceProxy GetRemoteProxy(Guid groupId, Guid interfaceId)
        {
            // A new proxy is created on every call; nothing is cached.
            return new InterfaceProxy(_transport, groupId, interfaceId);
        }

        private class InterfaceProxy : IInterfaceProxy
        {
            private readonly IRpcCoreTransport _transport;

            public InterfaceProxy(IRpcCoreTransport transport, Guid groupId, Guid interfaceId)
            {
                _transport = transport;
                GroupId = groupId;
                InterfaceId = interfaceId;
            }

            public Guid GroupId { get; }

            public Guid InterfaceId { get; }

            /// <summary>
            /// methodId is not used here. Each call gets a RequestSerializer with an empty buffer.
            /// </summary>
            public IRequestSerializer CreateRequestSerializer(int methodId)
            {
                return new RequestSerializer(_transport);
            }
        }

        private class RequestSerializer : IRequestSerializer
        {
            private readonly IRpcCoreTransport _transport;
            private readonly ArrayBufferWriter<byte> _buffer = new ArrayBufferWriter<byte>();

            public RequestSerializer(IRpcCoreTransport transport)
            {
                _transport = transport;
            }

            /// <summary>
            /// The writer passed to SendRequest must be built over this buffer, because only bytes
            /// that land in _buffer are sent.
            /// </summary>
            public IBufferWriter<byte> GetBufferWriter() => _buffer;

            public RpcResponse SendRequest(ref MessagePackWriter writer)
            {
                // Flush first so the bytes still held in the writer reach _buffer before
                // WrittenMemory is read.
                writer.Flush();
                ReadOnlyMemory<byte> reply = _transport.CallMethod(_buffer.WrittenMemory);
                var reader = new MessagePackReader(reply);
                RpcObjectsSerializer.Deserialize(ref reader, out CallMethodResponse response);
                // Every code other than Success throws and carries the reply's error text.
                if (response.ErrorCode != RpcErrorCode.Success)
                    throw new RpcException(response.ErrorCode, response.ErrorText);
                // Consumed is the header length. For example, with a code under 128 and a null
                // text the header is three bytes (0, code, nil), so a 20-byte reply yields the
                // last 17 bytes.
                return new RpcResponse(reply.Slice((int)reader.Consumed));
            }
        }
    }
}
