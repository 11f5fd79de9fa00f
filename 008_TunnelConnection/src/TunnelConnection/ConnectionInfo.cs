/*
 * Plain data types exchanged over the RPC link: the configuration a caller pushes to the tunnel
 * manager, the per-server and per-service endpoints inside it, and the error report sent back.
 * TunnelConnectionSerializer writes their properties by position, so the property order there, not
 * here, fixes the wire layout.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using MediaSharingServiceShared;

namespace TunnelConnection
{
    /// <summary>
    /// Members are sent as their uint value, from None as 0 to UnknownException as 3, so reordering
    /// or inserting members changes what the other side reads.
    /// </summary>
    public enum TunnelConnectionErrorType
    {
        None,
        MediaSharingServiceError,
        CynotecServerResponseTimeoutError,
        UnknownException
    }

    public class TunnelConnectionErrorInfo
    {
        public TunnelConnectionErrorType Type { get; set; }
        public string Message { get; set; }
    }

    public class ConnectionInfo
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Url { get; set; }
    }

    public class ServerConnectionInfo
    {
        public CynotecServerInfo ServerInfo { get; set; }

        public Dictionary<CynotecServiceType, ConnectionInfo> ServiceConnectionInfos { get; set; }
    }

    public class TunnelConnectionConfiguration
    {
        public bool IsEnabled { get; set; }
        public Guid ServerId { get; set; }
        public string ServerApiKey { get; set; }
        public string ServerSecretKey { get; set; }
        public string MediaSharingServiceUrl { get; set; }
        public List<ServerConnectionInfo> ServersInfo { get; set; }
        public CynotecServerFlagsType Flags { get; set; }
    }
}
