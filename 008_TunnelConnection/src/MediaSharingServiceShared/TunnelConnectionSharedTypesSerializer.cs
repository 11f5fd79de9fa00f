/*
 * Writes and reads a CynotecServerInfo as a MessagePack sequence: a nil marker for null, otherwise
 * a version number, the server id and the title. Deserialize must read the fields in the same
 * order that Serialize writes them.
 */
using System;
using Ri.Serialization;

namespace MediaSharingServiceShared;

public class TunnelConnectionSharedTypesSerializer
{
    public static void Serialize(ref MessagePack.MessagePackWriter writer, CynotecServerInfo? obj)
    {
        if (obj == null)
        {
            MsgPackSerializer.SerializeNil(ref writer);
            return;
        }
        // Version 0 is written first, and Deserialize reads it before ServerId so the field
        // positions line up.
        MsgPackSerializer.Serialize(ref writer, 0); // version
        MsgPackSerializer.Serialize(ref writer, obj.ServerId);
        MsgPackSerializer.Serialize(ref writer, obj.Title);
    }
    public static void Deserialize(ref MessagePack.MessagePackReader reader, out CynotecServerInfo? obj)
    {
        if (MsgPackSerializer.IsNilRead(ref reader))
        {
            obj = null;
            return;
        }
        int version;
        MsgPackSerializer.Deserialize(ref reader, out version);
        obj = new CynotecServerInfo();
        Guid serverId;
        MsgPackSerializer.Deserialize(ref reader, out serverId);
        obj.ServerId = serverId;
        string title;
        MsgPackSerializer.Deserialize(ref reader, out title);
        obj.Title = title;
    }
}
