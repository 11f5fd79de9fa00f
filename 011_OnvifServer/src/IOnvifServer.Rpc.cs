/*
 * Carries calls to a manager of ONVIF servers across a process boundary as MessagePack messages.
 * The proxy turns each interface call into a CallMethodRequest header (group id, interface id,
 * method id, signature) followed by the arguments, and hands the bytes to an IInterfaceProxy. The
 * stub receives the method id and signature, reads the arguments in the same order, calls the real
 * implementation and writes a CallMethodResponse followed by any return value. Proxy and stub must
 * agree on method ids, signature constants, argument order and the interface GUID; changing any of
 * these on one side only breaks every call of that method.
 */
using MessagePack;
using Ri.Rpc.Managed;
using Ri.Rpc.Managed.Internal;
using Ri.Serialization;
using System;
using System.Collections.Generic;

namespace OnvifServer
{
    /// <summary>
    /// Contract shared by the stub, which calls a local implementation, and the proxy, which
    /// forwards to a remote one; in both classes the method ids 1 to 5 follow the declaration order
    /// here.
    /// </summary>
    public interface IOnvifServerManager
    {
        /// <summary>
        /// The whole dictionary, keyed by server id, goes over the wire in one call; the framed
        /// dictionary serializer writes a null dictionary as nil, so the stub can receive null.
        /// </summary>
        void UpdateConfiguration( Dictionary< int /* serverId */, ServerConfiguration > configuration_1 );

        void SetChannelsParameters( int serverId_1, Dictionary< int /* channelId */, ChannelParameters > channelParametersDict_2 );

        /// <summary>
        /// GetDeviceStatus is the only manager method whose proxy reads data back from the reply;
        /// the others send and read nothing.
        /// </summary>
        Dictionary< int, DeviceStatus > GetDeviceStatus(); // synchronous, lightweight function to examine device statuses

        void Terminate();

        void UpdateChannelMotion( int serverId_1, MotionData motionData_2 );
    }

    /// <summary>
    /// Server-side dispatcher: wraps one IOnvifServerManager and maps each incoming method id to a
    /// call on it.
    /// </summary>
    public class Stub_IOnvifServerManager:
        IInterfaceStub
    {
        /// <summary>
        /// Target of every dispatched call; set once in the constructor.
        /// </summary>
        private IOnvifServerManager _object;
    
        /// <summary>
        /// Returns the stub typed as IInterfaceStub, so the caller can register it with an RPC core
        /// without naming this class.
        /// </summary>
        public static IInterfaceStub CreateStub( IOnvifServerManager obj )
        {
            return new Stub_IOnvifServerManager( obj );
        }
        
        public Stub_IOnvifServerManager( IOnvifServerManager obj )
        {
            _object = obj;
        }
    
        public System.Guid GetInterfaceId()
        {
            return InterfaceId;
        }
    
        /// <summary>
        /// On success each case writes the response header, then any return value, and returns
        /// early. Every failure path (wrong signature, unknown method id, or an exception from
        /// deserialization or the implementation) leaves its error in response and falls through to
        /// the write after the try block, so a failed call still gets a response header that
        /// carries the error.
        /// </summary>
        public void CallMethod( int methodId, int signature, ref MessagePackReader reader, ref MessagePackWriter writer )
        {
            // Success paths send this object as constructed, without setting ErrorCode; only
            // failure paths fill ErrorCode and ErrorText.
            var response = new CallMethodResponse();
            try
            {
                switch ( methodId )
                {
                case 1:
                {
                    // The signature is checked before any argument is read, so a mismatched caller
                    // never has its payload parsed with the wrong layout.
                    if( signature != unchecked((int)0x9) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        // The framed serializer reads the dictionary, so it is null when the
                        // caller sent nil.
                        OnvifServerSerializer.Deserialize( ref reader, out Dictionary< int, ServerConfiguration > configuration_1 );
                        _object.UpdateConfiguration( configuration_1 );
                        // The response header is written only after the implementation returns; if
                        // the implementation throws, the catch block writes an error header
                        // instead.
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        return;
                    }
                    // Reached only after a signature mismatch; the break leads to the shared error
                    // write at the end.
                    break;
                }
                case 2:
                {
                    if( signature != unchecked((int)0x25) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        // The order must match the proxy: server id first, then the channel
                        // dictionary.
                        MsgPackSerializer.Deserialize( ref reader, out int serverId_1 );
                        OnvifServerSerializer.Deserialize( ref reader, out Dictionary< int, ChannelParameters > channelParametersDict_2 );
                        _object.SetChannelsParameters( serverId_1, channelParametersDict_2 );
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        return;
                    }
                    break;
                }
                case 3:
                {
                    if( signature != unchecked((int)0x3) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        // The result is computed before anything is written, so an exception here
                        // produces only an error header.
                        Dictionary< int, DeviceStatus > _ret = _object.GetDeviceStatus();
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        // The status dictionary follows the response header; a null result is
                        // written as nil.
                        OnvifServerSerializer.Serialize( ref writer, _ret );
                        return;
                    }
                    break;
                }
                case 4:
                {
                    if( signature != unchecked((int)0x2) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        // Terminate takes no arguments, so the reader is left untouched.
                        _object.Terminate( );
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        return;
                    }
                    break;
                }
                case 5:
                {
                    if( signature != unchecked((int)0x25) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        // Same layout as method 2: an int server id, then one framed object, here
                        // MotionData.
                        MsgPackSerializer.Deserialize( ref reader, out int serverId_1 );
                        OnvifServerSerializer.Deserialize( ref reader, out MotionData motionData_2 );
                        _object.UpdateChannelMotion( serverId_1, motionData_2 );
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        return;
                    }
                    break;
                }
                default:
                    // An unknown method id is answered with ERROR_BAD_METHOD_ID, and the reader is
                    // not consumed.
                    response.ErrorCode = RpcErrorCode.ERROR_BAD_METHOD_ID;
                    break;
                }
            }
            catch ( Exception e )
            {
                // The exception is not rethrown; only its message crosses the wire, and the
                // exception type and stack trace are dropped.
                response.ErrorCode = RpcErrorCode.ERROR_UNHANDLED_EXCEPTION;
                response.ErrorText = e.Message;
            }
            // Shared exit for all failure paths, because the success paths have already returned.
            RpcObjectsSerializer.Serialize( ref writer, response );
        }
    
        /// <summary>
        /// Must equal Proxy_IOnvifServerManager.InterfaceId, because the proxy asks for its remote
        /// end with that GUID.
        /// </summary>
        public static readonly System.Guid InterfaceId = new System.Guid("cfdb356a-2bd2-40e5-a704-a9be80bd34ae");
    }
    
    /// <summary>
    /// Client-side IOnvifServerManager: each method serializes its call and sends it through the
    /// IInterfaceProxy obtained for this interface.
    /// </summary>
    public class Proxy_IOnvifServerManager:
        IOnvifServerManager
    {
        private IInterfaceProxy _proxy;
    
        /// <summary>
        /// The remote core resolves the pair of group GUID and this interface's GUID to the
        /// IInterfaceProxy that carries all calls.
        /// </summary>
        public static IOnvifServerManager CreateProxy( System.Guid groupGuid, IRpcRemoteCore core )
        {
            return new Proxy_IOnvifServerManager( core.GetRemoteProxy( groupGuid, InterfaceId ) );
        }
        
        public Proxy_IOnvifServerManager( IInterfaceProxy proxy )
        {
            _proxy = proxy;
        }
    
        public void UpdateConfiguration( Dictionary< int, ServerConfiguration > configuration_1 )
        {
            // The same method id is passed here and in the request header below; both must name
            // the stub's case 1.
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 1 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            // The signature must equal the constant the stub checks for method 1, otherwise the
            // call is answered with ERROR_BAD_SIGNATURE.
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 1, Signature = unchecked((int)0x9) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            // Arguments follow the header in declaration order, and the stub reads them back in
            // that order.
            OnvifServerSerializer.Serialize( ref writer, configuration_1 );
            // The reply from SendRequest is not read here, because this method has nothing to
            // return.
            requestSerializer.SendRequest( ref writer );
        }
    
        public void SetChannelsParameters( int serverId_1, Dictionary< int, ChannelParameters > channelParametersDict_2 )
        {
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 2 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 2, Signature = unchecked((int)0x25) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            MsgPackSerializer.Serialize( ref writer, serverId_1 );
            OnvifServerSerializer.Serialize( ref writer, channelParametersDict_2 );
            requestSerializer.SendRequest( ref writer );
        }
    
        public Dictionary< int, DeviceStatus > GetDeviceStatus()
        {
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 3 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 3, Signature = unchecked((int)0x3) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            // The SendRequest result holds the reply, and the return value is read from it below.
            var response = requestSerializer.SendRequest( ref writer );
            MessagePackReader reader = new MessagePackReader( response.GetReadOnlyMemory() );
            // The framed serializer reads the dictionary, so a nil written by the stub comes back
            // as null.
            OnvifServerSerializer.Deserialize( ref reader, out Dictionary< int, DeviceStatus > _ret );
            return _ret;
        }
    
        public void Terminate()
        {
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 4 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 4, Signature = unchecked((int)0x2) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            requestSerializer.SendRequest( ref writer );
        }
    
        public void UpdateChannelMotion( int serverId_1, MotionData motionData_2 )
        {
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 5 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            // Server id, then motion data, mirroring the stub's reads for method 5.
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 5, Signature = unchecked((int)0x25) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            MsgPackSerializer.Serialize( ref writer, serverId_1 );
            OnvifServerSerializer.Serialize( ref writer, motionData_2 );
            requestSerializer.SendRequest( ref writer );
        }
    
        /// <summary>
        /// Same GUID as the stub's InterfaceId; CreateProxy passes it to GetRemoteProxy.
        /// </summary>
        public static readonly System.Guid InterfaceId = new System.Guid("cfdb356a-2bd2-40e5-a704-a9be80bd34ae");
    }
}
