/*
 * Exercises the Ri RPC layer through the generated stub and proxy for ITunnelConnectionManager.
 * Connect registers a stub over a Manager object in an RpcCore under group Guid.Empty. It returns
 * an RpcRemoteCore whose transport hands request bytes straight to that core. One test checks that
 * a nested configuration object survives a proxy call intact. The others check that an unknown
 * method id, a wrong signature, an exception thrown by the object and a call to an unregistered
 * group each come back as an RpcException with the expected error code.
 */
using System;
using System.Collections.Generic;
using MediaSharingServiceShared;
using MessagePack;
using Ri.Rpc.Managed;
using Ri.Rpc.Managed.Internal;
using Ri.Serialization;
using TunnelConnection;
using Xunit;

namespace Tests.RiRpc
{
    /// <summary>Ri calls through one of 008's generated interfaces (ITunnelConnectionManager).</summary>
    public class RpcTests
    {
        /// <summary>
        /// Keeps the last configuration it receives; Terminate always throws so the error path can
        /// be tested.
        /// </summary>
        private class Manager : ITunnelConnectionManager
        {
            public TunnelConnectionConfiguration Configuration;
            public void UpdateConfiguration(TunnelConnectionConfiguration configuration) => Configuration = configuration;
            public void Terminate() => throw new InvalidOperationException("already stopped");
        }

        /// <summary>
        /// Passes request bytes directly to the core and returns its reply bytes, with no process
        /// boundary in between.
        /// </summary>
        private class Transport : IRpcCoreTransport
        {
            private readonly RpcCore _core;
            public Transport(RpcCore core) => _core = core;
            public ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input) => _core.CallMethod(input);
        }

        private static (Manager, RpcRemoteCore) Connect()
        {
            var manager = new Manager();
            var core = new RpcCore();
            core.RegisterGlobalStub(Guid.Empty, Stub_ITunnelConnectionManager.CreateStub(manager));
            return (manager, new RpcRemoteCore(new Transport(core)));
        }

        [Fact]
        public void ProxyCallReachesTheRegisteredStubsObject()
        {
            var (manager, remote) = Connect();
            var serverId = Guid.NewGuid();
            Proxy_ITunnelConnectionManager.CreateProxy(Guid.Empty, remote).UpdateConfiguration(new TunnelConnectionConfiguration
            {
                IsEnabled = true,
                ServerId = serverId,
                ServerApiKey = "key",
                MediaSharingServiceUrl = "http://127.0.0.1:1",
                ServersInfo = new List<ServerConnectionInfo>
                {
                    new ServerConnectionInfo
                    {
                        ServerInfo = new CynotecServerInfo { ServerId = serverId, Title = "t" },
                        ServiceConnectionInfos = new Dictionary<CynotecServiceType, ConnectionInfo> { [CynotecServiceType.Media] = new ConnectionInfo { Host = "h", Port = 5 } },
                    },
                },
            });
            var received = manager.Configuration;
            // ServerSecretKey is never set, so a null string must also survive the round trip as
            // null.
            Assert.Equal((true, serverId, "key", (string)null, "http://127.0.0.1:1"), (received.IsEnabled, received.ServerId, received.ServerApiKey, received.ServerSecretKey, received.MediaSharingServiceUrl));
            // Checks a value inside a dictionary keyed by an enum, nested in a list.
            Assert.Equal(5, received.ServersInfo[0].ServiceConnectionInfos[CynotecServiceType.Media].Port);
        }

        [Theory]
        [InlineData(99, 0, RpcErrorCode.MethodNotFound)]
        [InlineData(1, 12345, RpcErrorCode.WrongFunctionSignature)]
        public void BadCallsComeBackAsTheirErrorCode(int methodId, int signature, RpcErrorCode expected)
        {
            var (_, remote) = Connect();
            // The request is built by hand because a generated proxy would only send valid method
            // ids and signatures.
            var proxy = remote.GetRemoteProxy(Guid.Empty, Stub_ITunnelConnectionManager.InterfaceId);
            var request = proxy.CreateRequestSerializer(methodId);
            var writer = new MessagePackWriter(request.GetBufferWriter());
            // Only the call header is written, carrying the chosen method id and signature and no
            // arguments.
            RpcObjectsSerializer.Serialize(ref writer, new CallMethodRequest { GroupId = proxy.GroupId, InterfaceId = proxy.InterfaceId, MethodId = methodId, Signature = signature });
            try
            {
                request.SendRequest(ref writer);
                // Reaching this line would mean the call returned without an error.
                Assert.Fail("no error");
            }
            catch (RpcException ex)
            {
                Assert.Equal(expected, ex.ErrorCode);
            }
        }

        [Fact]
        public void ExceptionInTheObjectComesBackAsInternalError()
        {
            var (_, remote) = Connect();
            var ex = Assert.Throws<RpcException>(() => Proxy_ITunnelConnectionManager.CreateProxy(Guid.Empty, remote).Terminate());
            // The message is the error code name followed by the text of the exception the object
            // threw.
            Assert.Equal((RpcErrorCode.InternalError, "InternalError: already stopped"), (ex.ErrorCode, ex.Message));
        }

        [Fact]
        public void CallToAnUnregisteredGroupIsNotFound()
        {
            var (_, remote) = Connect();
            // A fresh random group was never registered; the test expects MethodNotFound here, the
            // same code as for an unknown method id.
            var ex = Assert.Throws<RpcException>(() => Proxy_ITunnelConnectionManager.CreateProxy(Guid.NewGuid(), remote).Terminate());
            Assert.Equal(RpcErrorCode.MethodNotFound, ex.ErrorCode);
        }
    }
}
