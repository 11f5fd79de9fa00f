/*
 * Encodes the tunnel data types as MessagePack by position, not by name. Each object is nil when
 * null, otherwise a leading 0 followed by its properties in a fixed order, with enums as uint and
 * nested types through their own overloads. Collections are nil, or a count followed by their
 * entries. Every Deserialize overload reads the same sequence its Serialize twin writes, so
 * changing one side without the other shifts every later field.
 */
using System;
using Ri.Rpc.Managed;
using MessagePack;
using Ri.Serialization;
using MediaSharingServiceShared;

namespace TunnelConnection
{
    public class TunnelConnectionSerializer
    {
        public static void Serialize(ref MessagePackWriter writer, TunnelConnectionErrorInfo obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }

            // A 0 marker precedes the fields of each object; Deserialize reads it into a local
            // before the first field, so dropping it on one side only would misalign the stream.
            MsgPackSerializer.Serialize(ref writer, 0);

            // The enum travels as its uint value, for example UnknownException as 3.
            MsgPackSerializer.Serialize(ref writer, (uint)obj.Type);
            MsgPackSerializer.Serialize(ref writer, obj.Message);
        }

        public static void Deserialize(ref MessagePackReader reader, out TunnelConnectionErrorInfo obj)
        {
            // A nil written for a null object is detected here and yields null; otherwise reading
            // continues with the marker and then the fields.
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }

            int l;
            MsgPackSerializer.Deserialize(ref reader, out l);
            obj = new TunnelConnectionErrorInfo();

            uint Type_0;
            MsgPackSerializer.Deserialize(ref reader, out Type_0);
            // The cast does not check the range, so an unknown number such as 7 becomes an unnamed
            // enum value and not an error.
            obj.Type = (TunnelConnectionErrorType)Type_0;
            string Message_1;
            MsgPackSerializer.Deserialize(ref reader, out Message_1);
            obj.Message = Message_1;
        }

        public static void Serialize(ref MessagePackWriter writer, ConnectionInfo obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }

            MsgPackSerializer.Serialize(ref writer, 0);

            // Host, Port, Url is the order Deserialize below expects.
            MsgPackSerializer.Serialize(ref writer, obj.Host);
            MsgPackSerializer.Serialize(ref writer, obj.Port);
            MsgPackSerializer.Serialize(ref writer, obj.Url);
        }

        public static void Deserialize(ref MessagePackReader reader, out ConnectionInfo obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }

            int l;
            MsgPackSerializer.Deserialize(ref reader, out l);
            obj = new ConnectionInfo();

            string Host_0;
            MsgPackSerializer.Deserialize(ref reader, out Host_0);
            obj.Host = Host_0;
            int Port_1;
            MsgPackSerializer.Deserialize(ref reader, out Port_1);
            obj.Port = Port_1;
            string Url_2;
            MsgPackSerializer.Deserialize(ref reader, out Url_2);
            obj.Url = Url_2;
        }

        public static void Serialize(ref MessagePackWriter writer, ServerConnectionInfo obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }

            MsgPackSerializer.Serialize(ref writer, 0);

            // Server info is encoded by the shared-types serializer, so its layout is defined
            // outside this class.
            TunnelConnectionSharedTypesSerializer.Serialize(ref writer, obj.ServerInfo);
            // Resolves to the dictionary overload below, which writes nil for a null dictionary.
            Serialize(ref writer, obj.ServiceConnectionInfos);
        }

        public static void Deserialize(ref MessagePackReader reader, out ServerConnectionInfo obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }

            int l;
            MsgPackSerializer.Deserialize(ref reader, out l);
            obj = new ServerConnectionInfo();

            CynotecServerInfo ServerInfo_0;
            TunnelConnectionSharedTypesSerializer.Deserialize(ref reader, out ServerInfo_0);
            obj.ServerInfo = ServerInfo_0;
            System.Collections.Generic.Dictionary<CynotecServiceType, ConnectionInfo> ServiceConnectionInfos_1;
            Deserialize(ref reader, out ServiceConnectionInfos_1);
            obj.ServiceConnectionInfos = ServiceConnectionInfos_1;
        }

        public static void Serialize(ref MessagePackWriter writer, TunnelConnectionConfiguration obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }

            MsgPackSerializer.Serialize(ref writer, 0);

            // Field order is IsEnabled, ServerId, the two key strings, the service URL, the server
            // list and Flags, matching Deserialize below.
            MsgPackSerializer.Serialize(ref writer, obj.IsEnabled);
            MsgPackSerializer.Serialize(ref writer, obj.ServerId);
            MsgPackSerializer.Serialize(ref writer, obj.ServerApiKey);
            MsgPackSerializer.Serialize(ref writer, obj.ServerSecretKey);
            MsgPackSerializer.Serialize(ref writer, obj.MediaSharingServiceUrl);
            Serialize(ref writer, obj.ServersInfo);
            // Flags go out as their uint value and are cast back on reading without a check.
            MsgPackSerializer.Serialize(ref writer, (uint)obj.Flags);
        }

        public static void Deserialize(ref MessagePackReader reader, out TunnelConnectionConfiguration obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }

            int l;
            MsgPackSerializer.Deserialize(ref reader, out l);
            obj = new TunnelConnectionConfiguration();

            bool IsEnabled_0;
            MsgPackSerializer.Deserialize(ref reader, out IsEnabled_0);
            obj.IsEnabled = IsEnabled_0;
            System.Guid ServerId_1;
            MsgPackSerializer.Deserialize(ref reader, out ServerId_1);
            obj.ServerId = ServerId_1;
            string ServerApiKey_2;
            MsgPackSerializer.Deserialize(ref reader, out ServerApiKey_2);
            obj.ServerApiKey = ServerApiKey_2;
            string ServerSecretKey_3;
            MsgPackSerializer.Deserialize(ref reader, out ServerSecretKey_3);
            obj.ServerSecretKey = ServerSecretKey_3;
            string MediaSharingServiceUrl_4;
            MsgPackSerializer.Deserialize(ref reader, out MediaSharingServiceUrl_4);
            obj.MediaSharingServiceUrl = MediaSharingServiceUrl_4;
            System.Collections.Generic.List<ServerConnectionInfo> ServersInfo_5;
            Deserialize(ref reader, out ServersInfo_5);
            obj.ServersInfo = ServersInfo_5;
            uint Flags_6;
            MsgPackSerializer.Deserialize(ref reader, out Flags_6);
            obj.Flags = (CynotecServerFlagsType)Flags_6;
        }

        public static void Serialize(ref MessagePackWriter writer, System.Collections.Generic.Dictionary<CynotecServiceType, ConnectionInfo> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }

            // Layout is the count, then a key and value for each entry; a dictionary with two
            // services is written as 2, key, info, key, info, with a null info written as nil.
            MsgPackSerializer.Serialize(ref writer, col.Count);

            foreach (var keyValuePair in col)
            {
                MsgPackSerializer.Serialize(ref writer, (uint)keyValuePair.Key);
                
                Serialize(ref writer, keyValuePair.Value);
            }
        }

        public static void Deserialize(ref MessagePackReader reader, out System.Collections.Generic.Dictionary<CynotecServiceType, ConnectionInfo> col)
        {
            // Null and empty stay distinct: a null dictionary arrives as nil and gives null, while
            // an empty one arrives as count 0 and gives an empty dictionary.
            if (MsgPackSerializer.IsNilRead(ref reader)) { col = null; return; }

            col = new System.Collections.Generic.Dictionary<CynotecServiceType, ConnectionInfo>();

            int count;
            MsgPackSerializer.Deserialize(ref reader, out count);
            col = new System.Collections.Generic.Dictionary<CynotecServiceType, ConnectionInfo>(count);

            for (int i = 0; i < count; i++)
            {
                uint tmpItem_0;
                MsgPackSerializer.Deserialize(ref reader, out tmpItem_0);
                CynotecServiceType item_0 = (CynotecServiceType)tmpItem_0;

                ConnectionInfo item_1;
                Deserialize(ref reader, out item_1);

                // Add throws on a repeated key, which a stream written from a Dictionary cannot
                // contain but a stream built another way could.
                col.Add(item_0, item_1);
            }
        }

        public static void Serialize(ref MessagePackWriter writer, System.Collections.Generic.List<ServerConnectionInfo> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }

            MsgPackSerializer.Serialize(ref writer, col.Count);

            foreach (var item in col)
            {
                // Each entry goes through the ServerConnectionInfo overload, so a null entry is
                // written as nil.
                Serialize(ref writer, item);
            }
        }

        public static void Deserialize(ref MessagePackReader reader, out System.Collections.Generic.List<ServerConnectionInfo> col)
        {
            // As with the dictionary, nil gives a null list and count 0 gives an empty one.
            if (MsgPackSerializer.IsNilRead(ref reader)) { col = null; return; }

            col = new System.Collections.Generic.List<ServerConnectionInfo>();

            int count;
            MsgPackSerializer.Deserialize(ref reader, out count);
            col = new System.Collections.Generic.List<ServerConnectionInfo>(count);

            for (int i = 0; i < count; i++)
            {
                ServerConnectionInfo item_0;
                Deserialize(ref reader, out item_0);

                // A nil entry comes back as a null element, so the list's length and positions are
                // preserved.
                col.Add(item_0);
            }
        }
    }
}
