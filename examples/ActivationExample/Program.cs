// Example for 017_activation: writes an activation request in its protobuf wire form, reads it back
// as the activation server would, and reads the reply that the request starts (a failed one until
// a server fills it in).
using System;
using System.IO;
using activation;
using ProtoBuf;

var request = new ActivationRequest
{
    Version = 1,
    PuId = Guid.NewGuid(),
    RequestType = args.Length > 0 ? Enum.Parse<RequestType>(args[0]) : RequestType.Trial,
    InstallType = 'S',
    SoftwareVersion = "6.8",
    Language = "en",
};

using var wire = new MemoryStream();
Serializer.Serialize(wire, request);
Console.WriteLine($"Request on the wire ({wire.Length} bytes): {Convert.ToHexString(wire.ToArray())}");

wire.Position = 0;
var received = Serializer.Deserialize<ActivationRequest>(wire);
Console.WriteLine($"Read back: {received.RequestType} request, PuId {received.PuId}, version {received.SoftwareVersion}, language {received.Language}");

var reply = received.Reply();
Console.WriteLine($"Reply before a server fills it in: Error={reply.Error}, \"{reply.GetErrorText()}\"");
