using System;

namespace Ri.Rpc.Managed.Internal
{
    /// <summary>Header of a call: which stub (group and interface), which method, and its signature.</summary>
    public class CallMethodRequest
    {
        public Guid GroupId { get; set; }
        public Guid InterfaceId { get; set; }
        public int MethodId { get; set; }
        public int Signature { get; set; }
    }

    /// <summary>Header of a reply; the results follow it only when ErrorCode is Success.</summary>
    public class CallMethodResponse
    {
        public RpcErrorCode ErrorCode { get; set; }
        public string ErrorText { get; set; }
    }
}
