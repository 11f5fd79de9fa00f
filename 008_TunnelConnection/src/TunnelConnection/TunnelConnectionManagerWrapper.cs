/*
 * Wires the tunnel manager into a process RPC host. RpcFactory hooks logging of unhandled
 * exceptions and loads logging settings when constructed, then builds a new RpcObject for each
 * CreateRpcObject call. Each RpcObject routes incoming bytes through a local RpcCore to the
 * registered manager stub. It sends outgoing calls, which are the manager's status reports,
 * through an RpcRemoteCore over that same remote transport. Terminate on the RpcObject stops the
 * manager's worker thread.
 */
using System;
using MessagePack;
using Ri.Rpc.Managed;
using MediaSharingServiceShared;
using Ri.Serialization;

namespace TunnelConnection
{
    /// <summary>
    /// Adapts the process transport to the interface RpcRemoteCore expects, passing request and
    /// reply bytes through unchanged.
    /// </summary>
    internal class RemoteCoreTransport : IRpcCoreTransport
    {
        private readonly Ri.ProcessRpc.IRpcTransport _remote;

        public RemoteCoreTransport(Ri.ProcessRpc.IRpcTransport remote)
        {
            _remote = remote;
        }

        public ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input)
        {
            return _remote.CallMethod(input);
        }
    }

    public class RpcObject : Ri.ProcessRpc.IRpcObject, Ri.ProcessRpc.IRpcTransport
    {
        private RpcCore _core;

        private RpcRemoteCore _remoteCore;
        private TunnelConnectionManager _tunnelConnectionManager;

        public RpcObject(Ri.ProcessRpc.IRpcTransport remote)
        {
            _core = new RpcCore();

            _remoteCore = new RpcRemoteCore(new RemoteCoreTransport(remote));

            // The event handler is a proxy, so status updates the manager raises are sent to the
            // remote side and not handled locally.
            ITunnelConnectionManagerEventHandler tunnelConnectionManagerEventHandler = Proxy_ITunnelConnectionManagerEventHandler.CreateProxy(Guid.Empty, _remoteCore);

            _tunnelConnectionManager = new TunnelConnectionManager(tunnelConnectionManagerEventHandler);
            var tunnelConnectionManagerStub = Stub_ITunnelConnectionManager.CreateStub(_tunnelConnectionManager);
            // Registering the stub lets CallMethod below dispatch incoming requests for the
            // manager interface to this manager.
            _core.RegisterGlobalStub(Guid.Empty, tunnelConnectionManagerStub);
        }

        public ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input)
        {
            return _core.CallMethod(input);
        }

        public void Terminate()
        {
            _tunnelConnectionManager.Terminate();
        }
    }

    public class RpcFactory : Ri.ProcessRpc.IRpcFactory
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public RpcFactory()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Logging.LoadSettingsFromRegistry();

            Logging.RefreshConfiguration();
        }

        public Ri.ProcessRpc.IRpcObject CreateRpcObject(Ri.ProcessRpc.IRpcTransport remote)
        {
            return new RpcObject(remote);
        }

        /// <summary>
        /// Only logs the exception object; the empty catch keeps a logging failure from raising a
        /// second exception inside the handler.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Logger.Error(e.ExceptionObject);
            }
            catch
            {
            }
        }
    }

}
