using System;

namespace Ri.ProcessRpc
{
    /// <summary>One direction of a process connection: an encoded call in, its encoded reply out.</summary>
    public interface IRpcTransport
    {
        ReadOnlyMemory<byte> CallMethod(ReadOnlyMemory<byte> input);
    }

    /// <summary>The object a plug-in creates per connection; the host calls it through IRpcTransport.</summary>
    public interface IRpcObject
    {
        void Terminate();
    }

    /// <summary>A plug-in's entry point: the host creates it and hands it the transport back to the host.</summary>
    public interface IRpcFactory
    {
        IRpcObject CreateRpcObject(IRpcTransport remote);
    }
}
