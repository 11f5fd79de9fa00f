/*
 * Adds MessagePack serialize and deserialize pairs for the ONVIF data objects in a compact layout.
 * Each object is written as its fields back to back in a fixed order, with no leading marker and
 * no nil encoding, so callers must pass non-null objects and non-null lists: fields and counts are
 * read from them directly. Each deserializer allocates a fresh object and reads the fields in the
 * order the matching serializer writes them. For a list or map it reads a count first and rejects
 * a negative count with SerializationException. Nested objects go through the overload for their
 * type, so one type's field order shapes the layout of every type that contains it.
 */
using MessagePack;
using Ri.Rpc.Managed;
using Ri.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnvifServer
{
    internal static partial class OnvifServerSerializer
    {
        // VideoParameters
        public static void Serialize( ref MessagePackWriter writer, VideoParameters obj )
        {
            // The field order Width, Height, Framerate, VideoCodecIANA is the wire layout, and the
            // matching Deserialize must read in that order.
            MsgPackSerializer.Serialize( ref writer, obj.Width   );
            MsgPackSerializer.Serialize( ref writer, obj.Height );
            MsgPackSerializer.Serialize( ref writer, obj.Framerate  );
            MsgPackSerializer.Serialize( ref writer, obj.VideoCodecIANA   );
        }

        public static void Deserialize( ref MessagePackReader reader, out VideoParameters obj )
        {
            // A new object is created on every read; this layout has no overload that fills an
            // existing instance.
            obj = new VideoParameters();
            // The reads must match the written types one for one: int, int, int, string.
            MsgPackSerializer.Deserialize( ref reader, out int t1 ); obj.Width   = t1;
            MsgPackSerializer.Deserialize( ref reader, out int t2 ); obj.Height = t2;
            MsgPackSerializer.Deserialize( ref reader, out int t3 ); obj.Framerate  = t3;
            MsgPackSerializer.Deserialize( ref reader, out string t4 ); obj.VideoCodecIANA   = t4;
        }

        // AudioParameters
        public static void Serialize( ref MessagePackWriter writer, AudioParameters obj )
        {
            // Five fields, ending with the bool AudioOutputAvailable.
            MsgPackSerializer.Serialize( ref writer, obj.BitrateKbps   );
            MsgPackSerializer.Serialize( ref writer, obj.SampleRateHz   );
            MsgPackSerializer.Serialize( ref writer, obj.ChannelNumber   );
            MsgPackSerializer.Serialize( ref writer, obj.AudioCodecIANA  );
            MsgPackSerializer.Serialize( ref writer, obj.AudioOutputAvailable  );
        }

        public static void Deserialize( ref MessagePackReader reader, out AudioParameters obj )
        {
            obj = new AudioParameters();
            // Same order and types as the writes above, so the bool is consumed last.
            MsgPackSerializer.Deserialize( ref reader, out int t1 ); obj.BitrateKbps   = t1;
            MsgPackSerializer.Deserialize( ref reader, out int t2 ); obj.SampleRateHz = t2;
            MsgPackSerializer.Deserialize( ref reader, out int t3 ); obj.ChannelNumber  = t3;
            MsgPackSerializer.Deserialize( ref reader, out string t4 ); obj.AudioCodecIANA   = t4;
            MsgPackSerializer.Deserialize( ref reader, out bool t5 ); obj.AudioOutputAvailable   = t5;
        }

        // DeviceChannelConfiguration
        public static void Serialize( ref MessagePackWriter writer, DeviceChannelConfiguration obj )
        {
            // ChannelId and name, then the main-stream path and port, then the sub-stream path and
            // port, then SourceIdentifier; each path comes before its port.
            MsgPackSerializer.Serialize( ref writer, obj.ChannelId          );
            MsgPackSerializer.Serialize( ref writer, obj.ChannelName        );
            MsgPackSerializer.Serialize( ref writer, obj.MainStreamRtspPath );
            MsgPackSerializer.Serialize( ref writer, obj.MainStreamRtspPort );
            MsgPackSerializer.Serialize( ref writer, obj.SubStreamRtspPath  );
            MsgPackSerializer.Serialize( ref writer, obj.SubStreamRtspPort  );
            MsgPackSerializer.Serialize( ref writer, obj.SourceIdentifier   );
        }

        public static void Deserialize( ref MessagePackReader reader, out DeviceChannelConfiguration obj )
        {
            obj = new DeviceChannelConfiguration();
            // The types alternate between int and string as written above; swapping two lines
            // shifts every field that follows.
            MsgPackSerializer.Deserialize( ref reader, out int t1    ); obj.ChannelId          = t1;
            MsgPackSerializer.Deserialize( ref reader, out string t2 ); obj.ChannelName        = t2;
            MsgPackSerializer.Deserialize( ref reader, out string t3 ); obj.MainStreamRtspPath = t3;
            MsgPackSerializer.Deserialize( ref reader, out int t4    ); obj.MainStreamRtspPort = t4;
            MsgPackSerializer.Deserialize( ref reader, out string t5 ); obj.SubStreamRtspPath  = t5;
            MsgPackSerializer.Deserialize( ref reader, out int t6    ); obj.SubStreamRtspPort  = t6;
            MsgPackSerializer.Deserialize( ref reader, out string t7 ); obj.SourceIdentifier   = t7;
        }

        // DeviceInformation
        public static void Serialize( ref MessagePackWriter writer, DeviceInformation obj )
        {
            // Five strings in a fixed order.
            MsgPackSerializer.Serialize( ref writer, obj.Manufacturer     );
            MsgPackSerializer.Serialize( ref writer, obj.Model            );
            MsgPackSerializer.Serialize( ref writer, obj.FirmwareVersion  );
            MsgPackSerializer.Serialize( ref writer, obj.SerialNumber     );
            MsgPackSerializer.Serialize( ref writer, obj.HardwareId       );
        }

        public static void Deserialize( ref MessagePackReader reader, out DeviceInformation obj )
        {
            obj = new DeviceInformation();
            MsgPackSerializer.Deserialize( ref reader, out string t1 ); obj.Manufacturer      = t1;
            MsgPackSerializer.Deserialize( ref reader, out string t2 ); obj.Model             = t2;
            MsgPackSerializer.Deserialize( ref reader, out string t3 ); obj.FirmwareVersion   = t3;
            MsgPackSerializer.Deserialize( ref reader, out string t4 ); obj.SerialNumber      = t4;
            MsgPackSerializer.Deserialize( ref reader, out string t5 ); obj.HardwareId        = t5;
        }

        // ServerConfiguration
        public static void Serialize( ref MessagePackWriter writer, ServerConfiguration obj )
        {
            // Scalars come first, then the channel list, then the nested DeviceInformation with no
            // separator between them.
            MsgPackSerializer.Serialize( ref writer, obj.IsEnabled             );
            MsgPackSerializer.Serialize( ref writer, obj.ProductVersion        );
            MsgPackSerializer.Serialize( ref writer, obj.ResourceId            );
            MsgPackSerializer.Serialize( ref writer, obj.DeviceName            );
            MsgPackSerializer.Serialize( ref writer, obj.ListeningAddressIPv4  );
            MsgPackSerializer.Serialize( ref writer, obj.ListenPort            );
            MsgPackSerializer.Serialize( ref writer, obj.UserName              );
            MsgPackSerializer.Serialize( ref writer, obj.Password              );
            // Channels
            {
                // The count comes first so that the reader can size the list. For example, two
                // channels write 2 followed by two seven-field channel records.
                MsgPackSerializer.Serialize( ref writer, obj.Channels.Count  );
                foreach( var t1 in obj.Channels )
                {
                    // Resolves to the DeviceChannelConfiguration overload in this class.
                    OnvifServerSerializer.Serialize( ref writer, t1 );
                }
            }
            // DeviceInformation is embedded without a count or marker, right after the last
            // channel.
            OnvifServerSerializer.Serialize( ref writer, obj.DeviceInformation );
        }

        public static void Deserialize( ref MessagePackReader reader, out ServerConfiguration obj )
        {
            obj = new ServerConfiguration();
            // The eight scalars are read in the writer's order: bool, string, int, string, string,
            // int, string, string.
            MsgPackSerializer.Deserialize( ref reader, out bool t1 ); obj.IsEnabled            = t1;
            MsgPackSerializer.Deserialize( ref reader, out string t2 ); obj.ProductVersion       = t2;
            MsgPackSerializer.Deserialize( ref reader, out int t3 ); obj.ResourceId            = t3;
            MsgPackSerializer.Deserialize( ref reader, out string t4 ); obj.DeviceName            = t4;
            MsgPackSerializer.Deserialize( ref reader, out string t5 ); obj.ListeningAddressIPv4  = t5;
            MsgPackSerializer.Deserialize( ref reader, out int t6 ); obj.ListenPort            = t6;
            MsgPackSerializer.Deserialize( ref reader, out string t7 ); obj.UserName              = t7;
            MsgPackSerializer.Deserialize( ref reader, out string t8 ); obj.Password              = t8;
            // Channels
            {
                // The count is read before allocation and used as the List capacity.
                MsgPackSerializer.Deserialize( ref reader, out int t11 );
                // A negative count is rejected here, before it reaches the List constructor.
                if( t11 < 0 )
                {
                    throw new System.Runtime.Serialization.SerializationException( "DeserializeList: count is less than 0" );
                }
                // Channels is replaced with a new list even when the count is 0.
                obj.Channels = new List< DeviceChannelConfiguration >( t11 );
                for( int i11 = 0; i11 < t11; ++i11 )
                {
                    OnvifServerSerializer.Deserialize( ref reader, out DeviceChannelConfiguration t10 );
                    obj.Channels.Add( t10 );
                }
            }
            // Read after the channels, matching the writer.
            OnvifServerSerializer.Deserialize( ref reader, out DeviceInformation t9 ); obj.DeviceInformation = t9;
        }

        // DeviceStatus
        public static void Serialize( ref MessagePackWriter writer, DeviceStatus obj )
        {
            // ErrorCode, then ErrorDescription.
            MsgPackSerializer.Serialize( ref writer, obj.ErrorCode        );
            MsgPackSerializer.Serialize( ref writer, obj.ErrorDescription );
        }

        public static void Deserialize( ref MessagePackReader reader, out DeviceStatus obj )
        {
            obj = new DeviceStatus();
            MsgPackSerializer.Deserialize( ref reader, out int t1 ); obj.ErrorCode        = t1;
            MsgPackSerializer.Deserialize( ref reader, out string t2 ); obj.ErrorDescription = t2;
        }

        // ServerManagerConfiguration
        public static void Serialize( ref MessagePackWriter writer, ServerManagerConfiguration obj )
        {
            // Servers
            {
                // Map layout: the count, then key/value pairs in the dictionary's enumeration
                // order. For example, servers {3: a, 7: b} write 2, 3, a's fields, 7, b's fields.
                MsgPackSerializer.Serialize( ref writer, obj.Servers.Count  );
                foreach( var kp1 in obj.Servers )
                {
                    MsgPackSerializer.Serialize( ref writer, kp1.Key );
                    OnvifServerSerializer.Serialize( ref writer, kp1.Value );
                }
            }
        }

        public static void Deserialize( ref MessagePackReader reader, out ServerManagerConfiguration obj )
        {
            obj = new ServerManagerConfiguration();
            // Servers
            {
                MsgPackSerializer.Deserialize( ref reader, out int t11 );
                if( t11 < 0 )
                {
                    // A negative count stops the read with SerializationException before any
                    // allocation.
                    throw new System.Runtime.Serialization.SerializationException( "DeserializeMap: count is less than 0" );
                }
                // The count sizes the dictionary up front.
                obj.Servers = new Dictionary< int, ServerConfiguration >( t11 );
                for( int i11 = 0; i11 < t11; ++i11 )
                {
                    MsgPackSerializer.Deserialize( ref reader, out int k11 );
                    OnvifServerSerializer.Deserialize( ref reader, out ServerConfiguration t1 );
                    // Add throws ArgumentException if the same server id appears twice in the
                    // stream.
                    obj.Servers.Add( k11, t1 );
                }
            }
        }

        // ChannelParameters
        public static void Serialize( ref MessagePackWriter writer, ChannelParameters obj )
        {
            // Three nested objects with no separators, in the order main video, substream video,
            // audio; each must be non-null.
            OnvifServerSerializer.Serialize( ref writer, obj.MainVideoParameters      );
            OnvifServerSerializer.Serialize( ref writer, obj.SubstreamVideoParameters );
            OnvifServerSerializer.Serialize( ref writer, obj.AudioParameters          );
        }

        public static void Deserialize( ref MessagePackReader reader, out ChannelParameters obj )
        {
            obj = new ChannelParameters();
            // Both VideoParameters use the same overload, so only their position tells main from
            // substream.
            OnvifServerSerializer.Deserialize( ref reader, out VideoParameters t1 ); obj.MainVideoParameters       = t1;
            OnvifServerSerializer.Deserialize( ref reader, out VideoParameters t2 ); obj.SubstreamVideoParameters  = t2;
            OnvifServerSerializer.Deserialize( ref reader, out AudioParameters t3 ); obj.AudioParameters           = t3;
        }

        // MotionData
        public static void Serialize( ref MessagePackWriter writer, MotionData obj )
        {
            MsgPackSerializer.Serialize( ref writer, obj.ChannelId       );
            // Stream is written as an int. The reader casts it back without a range check, so an
            // unnamed value such as 7 becomes (EStream)7.
            MsgPackSerializer.Serialize( ref writer, (int)obj.Stream     );
            MsgPackSerializer.Serialize( ref writer, obj.Timestamp       );
            MsgPackSerializer.Serialize( ref writer, obj.MotionPresent   );
            MsgPackSerializer.Serialize( ref writer, obj.Width           );
            MsgPackSerializer.Serialize( ref writer, obj.Height          );
            // GridData
            {
                // Each grid byte is written as a separate MessagePack value after the count, not
                // as one binary block. The count is GridData.Count and is not derived from Width
                // and Height: a 4 by 3 grid with 12 entries writes 12 followed by 12 values.
                MsgPackSerializer.Serialize( ref writer, obj.GridData.Count  );
                foreach( var t1 in obj.GridData )
                {
                    MsgPackSerializer.Serialize( ref writer, t1 );
                }
            }
        }

        public static void Deserialize( ref MessagePackReader reader, out MotionData obj )
        {
            obj = new MotionData();

            MsgPackSerializer.Deserialize( ref reader, out int channelId );
            obj.ChannelId = channelId;

            MsgPackSerializer.Deserialize( ref reader, out int type );
            // The cast accepts any int, with no check against EStream's members.
            obj.Stream = (EStream)type;

            MsgPackSerializer.Deserialize( ref reader, out double timestamp );
            obj.Timestamp = timestamp;

            MsgPackSerializer.Deserialize( ref reader, out bool motionPresent );
            obj.MotionPresent = motionPresent;

            MsgPackSerializer.Deserialize( ref reader, out int width );
            obj.Width = width;

            MsgPackSerializer.Deserialize( ref reader, out int height );
            obj.Height = height;

            // GridData
            {
                MsgPackSerializer.Deserialize( ref reader, out int count );
                // A negative grid count stops the read with SerializationException.
                if( count < 0 )
                {
                    throw new System.Runtime.Serialization.SerializationException( "DeserializeList: count is less than 0" );
                }
                // The count is used as the list capacity.
                obj.GridData = new List<byte>( count );
                for( int i = 0; i < count; ++i )
                {
                    // Each element is read as a byte, matching the per-byte writes.
                    MsgPackSerializer.Deserialize( ref reader, out byte t1 );
                    obj.GridData.Add( t1 );
                }
            }
        }

        // RecordingData
        public static void Serialize( ref MessagePackWriter writer, RecordingData obj )
        {
            MsgPackSerializer.Serialize( ref writer, obj.Id );
            MsgPackSerializer.Serialize( ref writer, obj.ChannelId );
            // The enum goes over as an int, and the reader casts it back.
            MsgPackSerializer.Serialize( ref writer, (int)obj.StreamType );
            MsgPackSerializer.Serialize( ref writer, obj.DateFrom     );
            MsgPackSerializer.Serialize( ref writer, obj.DateUntil    );

            // Tracks
            {
                // Tracks are written as a count plus records, between the dates and Status.
                MsgPackSerializer.Serialize( ref writer, obj.Tracks.Count  );
                foreach( var t1 in obj.Tracks )
                {
                    // TrackData overload: three fields per track.
                    OnvifServerSerializer.Serialize( ref writer, t1 );
                }
            }

            // Status comes after the variable-length track list, so a reader must consume every
            // track before reaching it.
            MsgPackSerializer.Serialize( ref writer, (int)obj.Status   );
        }

        public static void Deserialize( ref MessagePackReader reader, out RecordingData obj )
        {
            obj = new RecordingData();

            // Id
            MsgPackSerializer.Deserialize( ref reader, out string Id );
            obj.Id = Id;

            // ChannelId
            MsgPackSerializer.Deserialize( ref reader, out int ChannelId );
            obj.ChannelId = ChannelId;

            // StreamType
            MsgPackSerializer.Deserialize( ref reader, out int stream );
            // The stream type is cast back from int without a range check.
            obj.StreamType = (EStream)stream;

            // DateFrom
            MsgPackSerializer.Deserialize( ref reader, out double dateFrom );
            obj.DateFrom = dateFrom;

            // DateUntil
            MsgPackSerializer.Deserialize( ref reader, out double dateUntil );
            obj.DateUntil = dateUntil;

            // Tracks
            {
                MsgPackSerializer.Deserialize( ref reader, out int count );
                // A negative track count stops the read with SerializationException.
                if( count < 0 )
                {
                    throw new System.Runtime.Serialization.SerializationException( "DeserializeList: count is less than 0" );
                }
                obj.Tracks = new List<TrackData>( count );
                for( int i = 0; i < count; ++i )
                {
                    OnvifServerSerializer.Deserialize( ref reader, out TrackData t2 );
                    obj.Tracks.Add( t2 );
                }
            }

            // status
            MsgPackSerializer.Deserialize( ref reader, out int status );
            // The cast has no range check, so an out-of-range number keeps its value.
            obj.Status = (RecordingStatusType)status;
        }

        // TrackData
        public static void Serialize( ref MessagePackWriter writer, TrackData obj )
        {
            // Type as an int, then the two dates.
            MsgPackSerializer.Serialize( ref writer, (int)obj.Type );
            MsgPackSerializer.Serialize( ref writer, obj.DateFrom      );
            MsgPackSerializer.Serialize( ref writer, obj.DateUntil     );
        }

        public static void Deserialize( ref MessagePackReader reader, out TrackData obj )
        {
            // The initializers of a new TrackData set DateFrom and DateUntil to -1, but the reads
            // below overwrite both.
            obj = new TrackData();

            // Type
            MsgPackSerializer.Deserialize( ref reader, out int type );
            obj.Type = (TrackDataType)type;

            // DateFrom
            MsgPackSerializer.Deserialize( ref reader, out double dateFrom );
            obj.DateFrom = dateFrom;

            // DateUntil
            MsgPackSerializer.Deserialize( ref reader, out double dateUntil );
            obj.DateUntil = dateUntil;
        } 
    }
}
