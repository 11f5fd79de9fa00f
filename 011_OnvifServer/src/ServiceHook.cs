/*
 * Wires the ONVIF server manager into a process-RPC host. Incoming bytes go to an RpcCore that
 * dispatches to a stub wrapping ServerManager, while events from ServerManager go through a proxy
 * and an RpcRemoteCore back over the remote transport.
 */
using System;
using System.ServiceModel;

using Ri.ProcessRpc;

using Ri.Rpc.Managed;

namespace OnvifServer
{
    /// <summary>
    /// Adapts the host's IRpcTransport to the IRpcCoreTransport that RpcRemoteCore needs,
    /// forwarding each call unchanged.
    /// </summary>
    internal class RemoteCoreTransport : IRpcCoreTransport
    {
        private readonly IRpcTransport _remote;
        
        public RemoteCoreTransport( IRpcTransport remote )
        {
            _remote = remote;
        }

        public ReadOnlyMemory<byte> CallMethod( ReadOnlyMemory<byte> input )
        {
            return _remote.CallMethod( input );
        }
    }

    public class RpcObject : IRpcObject, IRpcTransport
    {
        private RpcCore _core;
        private RpcRemoteCore _remoteCore;
        private ServerManager _serverManager;

        public RpcObject( IRpcTransport remote )
        {
            _core = new RpcCore();
            _remoteCore = new RpcRemoteCore( new RemoteCoreTransport( remote ) );

            // The proxy must exist before ServerManager, which takes it in its constructor; the
            // proxy and the stub both use Guid.Empty as their group.
            var proxy = Proxy_IOnvifServerManagerEventHandler.CreateProxy( Guid.Empty, _remoteCore );
            _serverManager = new ServerManager( proxy );
            var stub = Stub_IOnvifServerManager.CreateStub( _serverManager );

            _core.RegisterGlobalStub( Guid.Empty, stub );
        }

        public ReadOnlyMemory<byte> CallMethod( ReadOnlyMemory<byte> input )
        {
            return _core.CallMethod( input );
        }

        public void Terminate()
        {
            // Stops the manager directly rather than through RPC.
            _serverManager.Terminate();
        }
    }

    public class RpcFactory : IRpcFactory
    {
        /// <summary>
        /// Each transport gets its own RpcObject, with its own cores and ServerManager.
        /// </summary>
        public IRpcObject CreateRpcObject( IRpcTransport remote )
        {
            return new RpcObject( remote );
        }
    }
}
