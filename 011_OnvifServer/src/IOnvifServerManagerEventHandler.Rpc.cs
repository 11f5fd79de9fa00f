/*
 * Carries event callbacks from the ONVIF server manager back to its host, using the same RPC
 * scheme. The proxy writes a CallMethodRequest header and the arguments; the stub reads them,
 * invokes an IOnvifServerManagerEventHandler, then writes a CallMethodResponse followed by any out
 * values and return value. The two notifications return nothing. The recordings query and the user
 * lookup are request-reply calls that return data through out parameters, which the stub writes
 * after the response header in the order the proxy reads them. Method ids, signature constants and
 * field order must stay identical on both sides.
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
    /// In both the stub and the proxy, method ids 1 to 4 follow the declaration order here.
    /// </summary>
    public interface IOnvifServerManagerEventHandler
    {
        void OnStatusUpdated();

        void OnMotionDataUpdated( MotionData motionData_1 );

        /// <summary>
        /// The implementation on the stub side produces the list; the framed list serializer
        /// carries null as nil, so the caller can receive null.
        /// </summary>
        void OnRequestServerRecordings( int serverId_1, out List<RecordingData> recordingDataArray_2 );

        /// <summary>
        /// Returns whether the user was found; userId_3 and ha1_4 travel back after the bool, so
        /// the order on the wire is bool, int, string.
        /// </summary>
        bool FindUser( int serverId_1, string userName_2, out int userId_3, out string ha1_4 );
    }

    public class Stub_IOnvifServerManagerEventHandler:
        IInterfaceStub
    {
        private IOnvifServerManagerEventHandler _object;
    
        public static IInterfaceStub CreateStub( IOnvifServerManagerEventHandler obj )
        {
            return new Stub_IOnvifServerManagerEventHandler( obj );
        }
        
        public Stub_IOnvifServerManagerEventHandler( IOnvifServerManagerEventHandler obj )
        {
            _object = obj;
        }
    
        public System.Guid GetInterfaceId()
        {
            return InterfaceId;
        }
    
        /// <summary>
        /// Dispatch works like the manager stub: each success path writes the response header plus
        /// its results and returns, and every failure falls through to one error write at the end.
        /// </summary>
        public void CallMethod( int methodId, int signature, ref MessagePackReader reader, ref MessagePackWriter writer )
        {
            var response = new CallMethodResponse();
            try
            {
                switch ( methodId )
                {
                case 1:
                {
                    // The signature is checked before any argument is read, so a mismatch leaves
                    // the payload unread.
                    if( signature != unchecked((int)0x2) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        _object.OnStatusUpdated( );
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        return;
                    }
                    break;
                }
                case 2:
                {
                    if( signature != unchecked((int)0x9) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        // The framed serializer reads MotionData, so a nil arrives as a null
                        // argument.
                        OnvifServerSerializer.Deserialize( ref reader, out MotionData motionData_1 );
                        _object.OnMotionDataUpdated( motionData_1 );
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        return;
                    }
                    break;
                }
                case 3:
                {
                    if( signature != unchecked((int)0x26) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        MsgPackSerializer.Deserialize( ref reader, out int serverId_1 );
                        // The implementation fills the out list before anything is written; if it
                        // throws, only an error header goes back.
                        _object.OnRequestServerRecordings( serverId_1, out List<RecordingData> recordingDataArray_2 );
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        // Written after the response header; a null list is written as nil, and
                        // the proxy reads it back as null.
                        OnvifServerSerializer.Serialize( ref writer, recordingDataArray_2 );
                        return;
                    }
                    break;
                }
                case 4:
                {
                    if( signature != unchecked((int)0x35A) )
                    {
                        response.ErrorCode = RpcErrorCode.ERROR_BAD_SIGNATURE;
                    }
                    else
                    {
                        MsgPackSerializer.Deserialize( ref reader, out int serverId_1 );
                        // Two scalar arguments, in this order: server id, then user name.
                        MsgPackSerializer.Deserialize( ref reader, out string userName_2 );
                        // All three results are written below whatever the returned bool is, so
                        // the out values must hold something serializable even when no user is
                        // found.
                        bool _ret = _object.FindUser( serverId_1, userName_2, out int userId_3, out string ha1_4 );
                        RpcObjectsSerializer.Serialize( ref writer, response );
                        // The order bool, user id, ha1_4 must match the three reads in
                        // Proxy_IOnvifServerManagerEventHandler.FindUser.
                        MsgPackSerializer.Serialize( ref writer, _ret );
                        MsgPackSerializer.Serialize( ref writer, userId_3 );
                        MsgPackSerializer.Serialize( ref writer, ha1_4 );
                        return;
                    }
                    break;
                }
                default:
                    // An unknown method id gets ERROR_BAD_METHOD_ID without touching the reader.
                    response.ErrorCode = RpcErrorCode.ERROR_BAD_METHOD_ID;
                    break;
                }
            }
            catch ( Exception e )
            {
                response.ErrorCode = RpcErrorCode.ERROR_UNHANDLED_EXCEPTION;
                // Only the exception message is carried back to the caller.
                response.ErrorText = e.Message;
            }
            RpcObjectsSerializer.Serialize( ref writer, response );
        }
    
        /// <summary>
        /// Must equal Proxy_IOnvifServerManagerEventHandler.InterfaceId.
        /// </summary>
        public static readonly System.Guid InterfaceId = new System.Guid("3e6bf4d2-e520-4183-b75d-ec120e49a8e2");
    }
    
    /// <summary>
    /// RpcObject creates one of these and hands it to ServerManager, which uses it to raise events
    /// toward the host.
    /// </summary>
    public class Proxy_IOnvifServerManagerEventHandler:
        IOnvifServerManagerEventHandler
    {
        private IInterfaceProxy _proxy;
    
        public static IOnvifServerManagerEventHandler CreateProxy( System.Guid groupGuid, IRpcRemoteCore core )
        {
            return new Proxy_IOnvifServerManagerEventHandler( core.GetRemoteProxy( groupGuid, InterfaceId ) );
        }
        
        public Proxy_IOnvifServerManagerEventHandler( IInterfaceProxy proxy )
        {
            _proxy = proxy;
        }
    
        public void OnStatusUpdated()
        {
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 1 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            // The method id and signature must match the stub's case 1.
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 1, Signature = unchecked((int)0x2) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            requestSerializer.SendRequest( ref writer );
        }
    
        public void OnMotionDataUpdated( MotionData motionData_1 )
        {
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 2 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 2, Signature = unchecked((int)0x9) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            OnvifServerSerializer.Serialize( ref writer, motionData_1 );
            requestSerializer.SendRequest( ref writer );
        }
    
        public void OnRequestServerRecordings( int serverId_1, out List<RecordingData> recordingDataArray_2 )
        {
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 3 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 3, Signature = unchecked((int)0x26) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            MsgPackSerializer.Serialize( ref writer, serverId_1 );
            // The method does not go on until SendRequest yields the reply, because the out list
            // is read from it.
            var response = requestSerializer.SendRequest( ref writer );
            MessagePackReader reader = new MessagePackReader( response.GetReadOnlyMemory() );
            // The out list is assigned straight from the reply; nil becomes null.
            OnvifServerSerializer.Deserialize( ref reader, out recordingDataArray_2 );
        }
    
        public bool FindUser( int serverId_1, string userName_2, out int userId_3, out string ha1_4 )
        {
            IRequestSerializer requestSerializer = _proxy.CreateRequestSerializer( 4 );
            MessagePackWriter writer = new MessagePackWriter( requestSerializer.GetBufferWriter() );
            var request = new CallMethodRequest { GroupId = _proxy.GroupId, InterfaceId = _proxy.InterfaceId, MethodId = 4, Signature = unchecked((int)0x35A) };
            RpcObjectsSerializer.Serialize( ref writer, request );
            MsgPackSerializer.Serialize( ref writer, serverId_1 );
            MsgPackSerializer.Serialize( ref writer, userName_2 );
            // The three reads below must keep the stub's write order: bool, int, string.
            var response = requestSerializer.SendRequest( ref writer );
            MessagePackReader reader = new MessagePackReader( response.GetReadOnlyMemory() );
            MsgPackSerializer.Deserialize( ref reader, out bool _ret );
            MsgPackSerializer.Deserialize( ref reader, out userId_3 );
            MsgPackSerializer.Deserialize( ref reader, out ha1_4 );
            return _ret;
        }
    
        /// <summary>
        /// Same GUID as Stub_IOnvifServerManagerEventHandler.InterfaceId.
        /// </summary>
        public static readonly System.Guid InterfaceId = new System.Guid("3e6bf4d2-e520-4183-b75d-ec120e49a8e2");
    }
}
