/*
 * Marshals calls for the two tunnel interfaces over the Ri RPC layer, with one stub and one proxy
 * per interface. A proxy method writes a request header holding group, interface, method number
 * and signature, then its arguments through TunnelConnectionSerializer, and sends the buffer. The
 * matching stub's CallMethod switches on the method number, recomputes the expected signature,
 * reads the arguments in the same order, calls the local object and writes a CallMethodResponse.
 * Method numbers, signature construction and argument order must agree between each stub and its
 * proxy, which share one interface id.
 */
using System;
using Ri.Rpc.Managed;
using MessagePack;
using Ri.Serialization;
using MediaSharingServiceShared;
using Ri.Rpc.Managed.Internal;

namespace TunnelConnection
{
    public class Stub_ITunnelConnectionManager : IInterfaceStub
    {
        public static readonly System.Guid InterfaceId = new System.Guid("beb83359-68eb-4e0f-b038-5de681cc2147");
        private ITunnelConnectionManager _object;

        public static IInterfaceStub CreateStub(ITunnelConnectionManager obj)
        {
            return new Stub_ITunnelConnectionManager(obj);
        }

        public Stub_ITunnelConnectionManager(ITunnelConnectionManager obj)
        {
            _object = obj;
        }

        public System.Guid GetInterfaceId()
        {
            return InterfaceId;
        }

        /// <summary>
        /// Successful cases serialize the response and return at once, while a signature mismatch,
        /// an unknown method or a thrown exception falls through to the single write at the end
        /// with an error code set.
        /// </summary>
        public void CallMethod(int methodId, int signature, ref MessagePackReader reader, ref MessagePackWriter writer)
        {
            var response = new CallMethodResponse();
            try
            {
                switch (methodId)
                {
                    case 1:
                        // The expected signature starts from 0, then appends the parameter type
                        // and then the void return marker. It must equal the value the proxy's
                        // UpdateConfiguration computes, or the call is rejected with
                        // WrongFunctionSignature before any argument is read.
                        if (signature != Ri.Rpc.Managed.Signature.Append(Ri.Rpc.Managed.Signature.Append(0, Ri.Rpc.Managed.Signature.Create(typeof(TunnelConnectionConfiguration))), Ri.Rpc.Managed.Signature.Create(InterfaceDefinitions_Types.ReturnVoid))) { response.ErrorCode = Ri.Rpc.Managed.RpcErrorCode.WrongFunctionSignature; break; }

                        TunnelConnectionConfiguration configuration_1;
                        // Decoded with the overload that matches the proxy's Serialize call, so
                        // both sides must keep the same field order.
                        TunnelConnectionSerializer.Deserialize(ref reader, out configuration_1);

                        _object.UpdateConfiguration(configuration_1);
                        // The response goes out with no error code set here once the manager has
                        // stored the configuration; applying it happens later on the manager's
                        // worker thread.
                        RpcObjectsSerializer.Serialize(ref writer, response);
                        return;
                    case 2:
                        // Terminate has no parameters, so its signature is only the void return
                        // marker.
                        if (signature != Ri.Rpc.Managed.Signature.Create(InterfaceDefinitions_Types.ReturnVoid)) { response.ErrorCode = Ri.Rpc.Managed.RpcErrorCode.WrongFunctionSignature; break; }


                        // With the manager that RpcObject creates, this blocks until the worker
                        // thread has disposed its connector and exited, so the reply waits for
                        // that shutdown.
                        _object.Terminate();
                        RpcObjectsSerializer.Serialize(ref writer, response);
                        return;
                    default:
                        response.ErrorCode = Ri.Rpc.Managed.RpcErrorCode.MethodNotFound;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from decoding or from the called method becomes InternalError with
                // its message as ErrorText, so the caller receives a response instead of the
                // exception propagating from here.
                response.ErrorCode = Ri.Rpc.Managed.RpcErrorCode.InternalError;
                response.ErrorText = ex.Message;
            }

            RpcObjectsSerializer.Serialize(ref writer, response);
        }
    }

    public class Proxy_ITunnelConnectionManager : ITunnelConnectionManager
    {
        public static readonly System.Guid InterfaceId = new System.Guid("beb83359-68eb-4e0f-b038-5de681cc2147");
        private IInterfaceProxy _proxy;

        public static ITunnelConnectionManager CreateProxy(System.Guid groupGuid, IRpcRemoteCore core)
        {
            // Resolves the remote endpoint by group id plus this interface's id, which must be the
            // same id that the peer's stub reports.
            return new Proxy_ITunnelConnectionManager(core.GetRemoteProxy(groupGuid, InterfaceId));
        }

        public Proxy_ITunnelConnectionManager(IInterfaceProxy proxy)
        {
            _proxy = proxy;
        }

        public void UpdateConfiguration(TunnelConnectionConfiguration configuration_1)
        {
            // The method number is passed both to the request serializer and in the header; 1
            // selects UpdateConfiguration in the stub's switch.
            var sendBuffer = _proxy.CreateRequestSerializer(1);
            var writer = new MessagePackWriter(sendBuffer.GetBufferWriter());
            var request = new Ri.Rpc.Managed.Internal.CallMethodRequest
            {
                GroupId = _proxy.GroupId,
                InterfaceId = _proxy.InterfaceId,
                MethodId = 1,
                Signature = Ri.Rpc.Managed.Signature.Append(Ri.Rpc.Managed.Signature.Append(0, Ri.Rpc.Managed.Signature.Create(typeof(TunnelConnectionConfiguration))), Ri.Rpc.Managed.Signature.Create(InterfaceDefinitions_Types.ReturnVoid))
            };
            RpcObjectsSerializer.Serialize(ref writer, request);
            // The configuration follows the header directly; a null configuration is written as
            // nil and comes back as null in the stub.
            TunnelConnectionSerializer.Serialize(ref writer, configuration_1);
            sendBuffer.SendRequest(ref writer);
        }

        public void Terminate()
        {
            var sendBuffer = _proxy.CreateRequestSerializer(2);
            var writer = new MessagePackWriter(sendBuffer.GetBufferWriter());
            var request = new Ri.Rpc.Managed.Internal.CallMethodRequest
            {
                GroupId = _proxy.GroupId,
                InterfaceId = _proxy.InterfaceId,
                MethodId = 2,
                Signature = Ri.Rpc.Managed.Signature.Create(InterfaceDefinitions_Types.ReturnVoid)
            };
            RpcObjectsSerializer.Serialize(ref writer, request);
            sendBuffer.SendRequest(ref writer);
        }
    }

    /// <summary>
    /// Same pattern for the status callback; in RpcObject the manager holds the proxy side, so its
    /// reports travel to the peer that holds this stub.
    /// </summary>
    public class Stub_ITunnelConnectionManagerEventHandler : IInterfaceStub
    {
        public static readonly System.Guid InterfaceId = new System.Guid("7481008a-1a01-4c99-811e-ad7ae98f29e5");
        private ITunnelConnectionManagerEventHandler _object;

        public static IInterfaceStub CreateStub(ITunnelConnectionManagerEventHandler obj)
        {
            return new Stub_ITunnelConnectionManagerEventHandler(obj);
        }

        public Stub_ITunnelConnectionManagerEventHandler(ITunnelConnectionManagerEventHandler obj)
        {
            _object = obj;
        }

        public System.Guid GetInterfaceId()
        {
            return InterfaceId;
        }

        public void CallMethod(int methodId, int signature, ref MessagePackReader reader, ref MessagePackWriter writer)
        {
            var response = new CallMethodResponse();
            try
            {
                switch (methodId)
                {
                    case 1:
                        if (signature != Ri.Rpc.Managed.Signature.Append(Ri.Rpc.Managed.Signature.Append(0, Ri.Rpc.Managed.Signature.Create(typeof(TunnelConnectionErrorInfo))), Ri.Rpc.Managed.Signature.Create(InterfaceDefinitions_Types.ReturnVoid))) { response.ErrorCode = Ri.Rpc.Managed.RpcErrorCode.WrongFunctionSignature; break; }

                        TunnelConnectionErrorInfo error_1;
                        TunnelConnectionSerializer.Deserialize(ref reader, out error_1);

                        _object.OnStatusUpdated(error_1);
                        RpcObjectsSerializer.Serialize(ref writer, response);
                        return;
                    default:
                        // Only OnStatusUpdated exists, as method 1; any other number gets
                        // MethodNotFound.
                        response.ErrorCode = Ri.Rpc.Managed.RpcErrorCode.MethodNotFound;
                        break;
                }
            }
            catch (Exception ex)
            {
                response.ErrorCode = Ri.Rpc.Managed.RpcErrorCode.InternalError;
                response.ErrorText = ex.Message;
            }

            RpcObjectsSerializer.Serialize(ref writer, response);
        }
    }

    public class Proxy_ITunnelConnectionManagerEventHandler : ITunnelConnectionManagerEventHandler
    {
        public static readonly System.Guid InterfaceId = new System.Guid("7481008a-1a01-4c99-811e-ad7ae98f29e5");
        private IInterfaceProxy _proxy;

        public static ITunnelConnectionManagerEventHandler CreateProxy(System.Guid groupGuid, IRpcRemoteCore core)
        {
            return new Proxy_ITunnelConnectionManagerEventHandler(core.GetRemoteProxy(groupGuid, InterfaceId));
        }

        public Proxy_ITunnelConnectionManagerEventHandler(IInterfaceProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>
        /// Sends the error report as method 1 with the same signature the stub checks; a null
        /// report is sent as nil.
        /// </summary>
        public void OnStatusUpdated(TunnelConnectionErrorInfo error_1)
        {
            var sendBuffer = _proxy.CreateRequestSerializer(1);
            var writer = new MessagePackWriter(sendBuffer.GetBufferWriter());
            var request = new Ri.Rpc.Managed.Internal.CallMethodRequest
            {
                GroupId = _proxy.GroupId,
                InterfaceId = _proxy.InterfaceId,
                MethodId = 1,
                Signature = Ri.Rpc.Managed.Signature.Append(Ri.Rpc.Managed.Signature.Append(0, Ri.Rpc.Managed.Signature.Create(typeof(TunnelConnectionErrorInfo))), Ri.Rpc.Managed.Signature.Create(InterfaceDefinitions_Types.ReturnVoid))
            };
            RpcObjectsSerializer.Serialize(ref writer, request);
            TunnelConnectionSerializer.Serialize(ref writer, error_1);
            sendBuffer.SendRequest(ref writer);
        }
    }
}
