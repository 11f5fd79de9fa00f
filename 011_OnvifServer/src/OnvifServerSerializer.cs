/*
 * Serializes the ONVIF data objects to MessagePack with support for null. Every object begins
 * either with nil or with a leading integer 0 followed by its fields in a fixed order, and every
 * list or dictionary begins either with nil or with its count. For each type, three methods work
 * together: Serialize writes the marker and the fields, Deserialize with an out parameter checks
 * for nil and allocates the object, and Deserialize into an existing instance reads the leading
 * integer and then the fields. Nested objects and collections go through overloads in this class,
 * and both RPC stub pairs depend on this layout; enums travel as unsigned integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using Ri.Serialization;

namespace OnvifServer
{
    /// <summary>
    /// Every member is static, and overloads are chosen by parameter type, so each new type needs
    /// its Serialize, out-Deserialize and into-instance Deserialize together.
    /// </summary>
    public class OnvifServerSerializer
    {
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, VideoParameters obj)
        {
            // A null object becomes a single nil value, which the out-Deserialize turns back into
            // null.
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // The leading 0 marks a present object as distinct from nil; the into-instance
            // Deserialize reads it into flds before the fields.
            MsgPackSerializer.Serialize(ref writer, 0);
            // The field order Width, Height, Framerate, VideoCodecIANA must match the reads in the
            // into-instance Deserialize.
            MsgPackSerializer.Serialize(ref writer, obj.Width);
            MsgPackSerializer.Serialize(ref writer, obj.Height);
            MsgPackSerializer.Serialize(ref writer, obj.Framerate);
            MsgPackSerializer.Serialize(ref writer, obj.VideoCodecIANA);
        }
        
        /// <summary>
        /// Fills an existing instance, so obj must be non-null. It expects the leading integer
        /// written by Serialize, so it can't read data whose fields were written back to back
        /// without that integer.
        /// </summary>
        public static void Deserialize(ref MessagePack.MessagePackReader reader, VideoParameters obj)
        {
            int flds;
            // The leading integer is read, but its value is not checked, so any integer is
            // accepted.
            MsgPackSerializer.Deserialize(ref reader, out flds);
            int _width;
            MsgPackSerializer.Deserialize(ref reader, out _width);
            obj.Width = _width;
            int _height;
            MsgPackSerializer.Deserialize(ref reader, out _height);
            obj.Height = _height;
            int _framerate;
            MsgPackSerializer.Deserialize(ref reader, out _framerate);
            obj.Framerate = _framerate;
            string _videoCodecIANA;
            MsgPackSerializer.Deserialize(ref reader, out _videoCodecIANA);
            obj.VideoCodecIANA = _videoCodecIANA;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out VideoParameters obj)
        {
            // When IsNilRead reports nil, the out value is null and the method returns before
            // allocating.
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            // Otherwise a fresh object is filled by the into-instance overload.
            obj = new VideoParameters();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, AudioParameters obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // Same framing as VideoParameters: 0, then five fields ending with the bool.
            MsgPackSerializer.Serialize(ref writer, 0);
            MsgPackSerializer.Serialize(ref writer, obj.BitrateKbps);
            MsgPackSerializer.Serialize(ref writer, obj.SampleRateHz);
            MsgPackSerializer.Serialize(ref writer, obj.ChannelNumber);
            MsgPackSerializer.Serialize(ref writer, obj.AudioCodecIANA);
            MsgPackSerializer.Serialize(ref writer, obj.AudioOutputAvailable);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, AudioParameters obj)
        {
            int flds;
            // Consumes the leading 0 so that the five reads below line up with the fields.
            MsgPackSerializer.Deserialize(ref reader, out flds);
            int _bitrateKbps;
            MsgPackSerializer.Deserialize(ref reader, out _bitrateKbps);
            obj.BitrateKbps = _bitrateKbps;
            int _sampleRateHz;
            MsgPackSerializer.Deserialize(ref reader, out _sampleRateHz);
            obj.SampleRateHz = _sampleRateHz;
            int _channelNumber;
            MsgPackSerializer.Deserialize(ref reader, out _channelNumber);
            obj.ChannelNumber = _channelNumber;
            string _audioCodecIANA;
            MsgPackSerializer.Deserialize(ref reader, out _audioCodecIANA);
            obj.AudioCodecIANA = _audioCodecIANA;
            bool _audioOutputAvailable;
            MsgPackSerializer.Deserialize(ref reader, out _audioOutputAvailable);
            obj.AudioOutputAvailable = _audioOutputAvailable;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out AudioParameters obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new AudioParameters();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, DeviceChannelConfiguration obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // 0, then seven fields: id, name, main path and port, sub path and port, source
            // identifier.
            MsgPackSerializer.Serialize(ref writer, 0);
            MsgPackSerializer.Serialize(ref writer, obj.ChannelId);
            MsgPackSerializer.Serialize(ref writer, obj.ChannelName);
            MsgPackSerializer.Serialize(ref writer, obj.MainStreamRtspPath);
            MsgPackSerializer.Serialize(ref writer, obj.MainStreamRtspPort);
            MsgPackSerializer.Serialize(ref writer, obj.SubStreamRtspPath);
            MsgPackSerializer.Serialize(ref writer, obj.SubStreamRtspPort);
            MsgPackSerializer.Serialize(ref writer, obj.SourceIdentifier);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, DeviceChannelConfiguration obj)
        {
            int flds;
            // Consumes the leading integer before the seven channel fields.
            MsgPackSerializer.Deserialize(ref reader, out flds);
            int _channelId;
            MsgPackSerializer.Deserialize(ref reader, out _channelId);
            obj.ChannelId = _channelId;
            string _channelName;
            MsgPackSerializer.Deserialize(ref reader, out _channelName);
            obj.ChannelName = _channelName;
            string _mainStreamRtspPath;
            MsgPackSerializer.Deserialize(ref reader, out _mainStreamRtspPath);
            obj.MainStreamRtspPath = _mainStreamRtspPath;
            int _mainStreamRtspPort;
            MsgPackSerializer.Deserialize(ref reader, out _mainStreamRtspPort);
            obj.MainStreamRtspPort = _mainStreamRtspPort;
            string _subStreamRtspPath;
            MsgPackSerializer.Deserialize(ref reader, out _subStreamRtspPath);
            obj.SubStreamRtspPath = _subStreamRtspPath;
            int _subStreamRtspPort;
            MsgPackSerializer.Deserialize(ref reader, out _subStreamRtspPort);
            obj.SubStreamRtspPort = _subStreamRtspPort;
            string _sourceIdentifier;
            MsgPackSerializer.Deserialize(ref reader, out _sourceIdentifier);
            obj.SourceIdentifier = _sourceIdentifier;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out DeviceChannelConfiguration obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new DeviceChannelConfiguration();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, DeviceInformation obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // 0, then five strings.
            MsgPackSerializer.Serialize(ref writer, 0);
            MsgPackSerializer.Serialize(ref writer, obj.Manufacturer);
            MsgPackSerializer.Serialize(ref writer, obj.Model);
            MsgPackSerializer.Serialize(ref writer, obj.FirmwareVersion);
            MsgPackSerializer.Serialize(ref writer, obj.SerialNumber);
            MsgPackSerializer.Serialize(ref writer, obj.HardwareId);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, DeviceInformation obj)
        {
            int flds;
            MsgPackSerializer.Deserialize(ref reader, out flds);
            string _manufacturer;
            MsgPackSerializer.Deserialize(ref reader, out _manufacturer);
            obj.Manufacturer = _manufacturer;
            string _model;
            MsgPackSerializer.Deserialize(ref reader, out _model);
            obj.Model = _model;
            string _firmwareVersion;
            MsgPackSerializer.Deserialize(ref reader, out _firmwareVersion);
            obj.FirmwareVersion = _firmwareVersion;
            string _serialNumber;
            MsgPackSerializer.Deserialize(ref reader, out _serialNumber);
            obj.SerialNumber = _serialNumber;
            string _hardwareId;
            MsgPackSerializer.Deserialize(ref reader, out _hardwareId);
            obj.HardwareId = _hardwareId;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out DeviceInformation obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new DeviceInformation();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, ServerConfiguration obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // 0, then eight scalars, then the channel list (nil, or a count plus items), then the
            // nested DeviceInformation (nil, or 0 plus fields).
            MsgPackSerializer.Serialize(ref writer, 0);
            MsgPackSerializer.Serialize(ref writer, obj.IsEnabled);
            MsgPackSerializer.Serialize(ref writer, obj.ProductVersion);
            MsgPackSerializer.Serialize(ref writer, obj.ResourceId);
            MsgPackSerializer.Serialize(ref writer, obj.DeviceName);
            MsgPackSerializer.Serialize(ref writer, obj.ListeningAddressIPv4);
            MsgPackSerializer.Serialize(ref writer, obj.ListenPort);
            MsgPackSerializer.Serialize(ref writer, obj.UserName);
            MsgPackSerializer.Serialize(ref writer, obj.Password);
            // Goes through the List<DeviceChannelConfiguration> overload, so a null Channels is
            // written as nil.
            OnvifServerSerializer.Serialize(ref writer, obj.Channels);
            // A null DeviceInformation is written as nil.
            OnvifServerSerializer.Serialize(ref writer, obj.DeviceInformation);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, ServerConfiguration obj)
        {
            int flds;
            MsgPackSerializer.Deserialize(ref reader, out flds);
            bool _isEnabled;
            MsgPackSerializer.Deserialize(ref reader, out _isEnabled);
            obj.IsEnabled = _isEnabled;
            string _productVersion;
            MsgPackSerializer.Deserialize(ref reader, out _productVersion);
            obj.ProductVersion = _productVersion;
            int _resourceId;
            MsgPackSerializer.Deserialize(ref reader, out _resourceId);
            obj.ResourceId = _resourceId;
            string _deviceName;
            MsgPackSerializer.Deserialize(ref reader, out _deviceName);
            obj.DeviceName = _deviceName;
            string _listeningAddressIPv4;
            MsgPackSerializer.Deserialize(ref reader, out _listeningAddressIPv4);
            obj.ListeningAddressIPv4 = _listeningAddressIPv4;
            int _listenPort;
            MsgPackSerializer.Deserialize(ref reader, out _listenPort);
            obj.ListenPort = _listenPort;
            string _userName;
            MsgPackSerializer.Deserialize(ref reader, out _userName);
            obj.UserName = _userName;
            string _password;
            MsgPackSerializer.Deserialize(ref reader, out _password);
            obj.Password = _password;
            List<DeviceChannelConfiguration> _channels;
            // Channels stays null when the stream carries nil for the list.
            OnvifServerSerializer.Deserialize(ref reader, out _channels);
            obj.Channels = _channels;
            DeviceInformation _deviceInformation;
            OnvifServerSerializer.Deserialize(ref reader, out _deviceInformation);
            // DeviceInformation may likewise be null after this read.
            obj.DeviceInformation = _deviceInformation;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out ServerConfiguration obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new ServerConfiguration();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, DeviceStatus obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // 0, then the code and the description.
            MsgPackSerializer.Serialize(ref writer, 0);
            MsgPackSerializer.Serialize(ref writer, obj.ErrorCode);
            MsgPackSerializer.Serialize(ref writer, obj.ErrorDescription);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, DeviceStatus obj)
        {
            int flds;
            MsgPackSerializer.Deserialize(ref reader, out flds);
            int _errorCode;
            MsgPackSerializer.Deserialize(ref reader, out _errorCode);
            obj.ErrorCode = _errorCode;
            string _errorDescription;
            MsgPackSerializer.Deserialize(ref reader, out _errorDescription);
            obj.ErrorDescription = _errorDescription;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out DeviceStatus obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new DeviceStatus();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, ServerManagerConfiguration obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // The 0 frames the wrapper object; the server dictionary follows with its own nil or
            // count.
            MsgPackSerializer.Serialize(ref writer, 0);
            // Dictionary<int, ServerConfiguration> overload: nil, or a count followed by key/value
            // pairs.
            OnvifServerSerializer.Serialize(ref writer, obj.Servers);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, ServerManagerConfiguration obj)
        {
            int flds;
            MsgPackSerializer.Deserialize(ref reader, out flds);
            Dictionary<int, ServerConfiguration> _servers;
            OnvifServerSerializer.Deserialize(ref reader, out _servers);
            obj.Servers = _servers;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out ServerManagerConfiguration obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new ServerManagerConfiguration();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, ChannelParameters obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // Each of the three nested objects may be nil independently of the others.
            MsgPackSerializer.Serialize(ref writer, 0);
            OnvifServerSerializer.Serialize(ref writer, obj.MainVideoParameters);
            OnvifServerSerializer.Serialize(ref writer, obj.SubstreamVideoParameters);
            OnvifServerSerializer.Serialize(ref writer, obj.AudioParameters);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, ChannelParameters obj)
        {
            int flds;
            MsgPackSerializer.Deserialize(ref reader, out flds);
            VideoParameters _mainVideoParameters;
            // Main and substream video use the same overload, so only position tells them apart.
            OnvifServerSerializer.Deserialize(ref reader, out _mainVideoParameters);
            obj.MainVideoParameters = _mainVideoParameters;
            VideoParameters _substreamVideoParameters;
            OnvifServerSerializer.Deserialize(ref reader, out _substreamVideoParameters);
            obj.SubstreamVideoParameters = _substreamVideoParameters;
            AudioParameters _audioParameters;
            OnvifServerSerializer.Deserialize(ref reader, out _audioParameters);
            obj.AudioParameters = _audioParameters;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out ChannelParameters obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new ChannelParameters();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, MotionData obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            MsgPackSerializer.Serialize(ref writer, 0);
            MsgPackSerializer.Serialize(ref writer, obj.ChannelId);
            // The enum is cast to uint; Deserialize reads a uint and casts it back.
            MsgPackSerializer.Serialize(ref writer, ((uint)(obj.Stream)));
            MsgPackSerializer.Serialize(ref writer, obj.Timestamp);
            MsgPackSerializer.Serialize(ref writer, obj.MotionPresent);
            MsgPackSerializer.Serialize(ref writer, obj.Width);
            MsgPackSerializer.Serialize(ref writer, obj.Height);
            // List<byte> overload: nil, or a count followed by one MessagePack value per byte.
            OnvifServerSerializer.Serialize(ref writer, obj.GridData);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, MotionData obj)
        {
            int flds;
            MsgPackSerializer.Deserialize(ref reader, out flds);
            int _channelId;
            MsgPackSerializer.Deserialize(ref reader, out _channelId);
            obj.ChannelId = _channelId;
            uint __stream;
            MsgPackSerializer.Deserialize(ref reader, out __stream);
            // The cast accepts any uint, so a value with no named member stays as that number.
            EStream _stream = ((EStream)(__stream));
            obj.Stream = _stream;
            double _timestamp;
            MsgPackSerializer.Deserialize(ref reader, out _timestamp);
            obj.Timestamp = _timestamp;
            bool _motionPresent;
            MsgPackSerializer.Deserialize(ref reader, out _motionPresent);
            obj.MotionPresent = _motionPresent;
            int _width;
            MsgPackSerializer.Deserialize(ref reader, out _width);
            obj.Width = _width;
            int _height;
            MsgPackSerializer.Deserialize(ref reader, out _height);
            obj.Height = _height;
            List<byte> _gridData;
            OnvifServerSerializer.Deserialize(ref reader, out _gridData);
            // GridData ends up null if nil was sent.
            obj.GridData = _gridData;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out MotionData obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new MotionData();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, TrackData obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            MsgPackSerializer.Serialize(ref writer, 0);
            // Type as a uint before the two dates.
            MsgPackSerializer.Serialize(ref writer, ((uint)(obj.Type)));
            MsgPackSerializer.Serialize(ref writer, obj.DateFrom);
            MsgPackSerializer.Serialize(ref writer, obj.DateUntil);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, TrackData obj)
        {
            int flds;
            MsgPackSerializer.Deserialize(ref reader, out flds);
            uint __type;
            MsgPackSerializer.Deserialize(ref reader, out __type);
            TrackDataType _type = ((TrackDataType)(__type));
            obj.Type = _type;
            double _dateFrom;
            MsgPackSerializer.Deserialize(ref reader, out _dateFrom);
            obj.DateFrom = _dateFrom;
            double _dateUntil;
            MsgPackSerializer.Deserialize(ref reader, out _dateUntil);
            obj.DateUntil = _dateUntil;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out TrackData obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            // A fresh TrackData starts its dates at -1 from the initializers, and the reads
            // overwrite both.
            obj = new TrackData();
            Deserialize(ref reader, obj);
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, RecordingData obj)
        {
            if (obj == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            MsgPackSerializer.Serialize(ref writer, 0);
            MsgPackSerializer.Serialize(ref writer, obj.Id);
            MsgPackSerializer.Serialize(ref writer, obj.ChannelId);
            // The stream type goes over as a uint and is cast back on read.
            MsgPackSerializer.Serialize(ref writer, ((uint)(obj.StreamType)));
            MsgPackSerializer.Serialize(ref writer, obj.DateFrom);
            MsgPackSerializer.Serialize(ref writer, obj.DateUntil);
            // Tracks sit between the dates and Status, so the status is read only after all
            // tracks.
            OnvifServerSerializer.Serialize(ref writer, obj.Tracks);
            // Status goes over as a uint.
            MsgPackSerializer.Serialize(ref writer, ((uint)(obj.Status)));
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, RecordingData obj)
        {
            int flds;
            MsgPackSerializer.Deserialize(ref reader, out flds);
            string _id;
            MsgPackSerializer.Deserialize(ref reader, out _id);
            obj.Id = _id;
            int _channelId;
            MsgPackSerializer.Deserialize(ref reader, out _channelId);
            obj.ChannelId = _channelId;
            uint __streamType;
            MsgPackSerializer.Deserialize(ref reader, out __streamType);
            EStream _streamType = ((EStream)(__streamType));
            obj.StreamType = _streamType;
            double _dateFrom;
            MsgPackSerializer.Deserialize(ref reader, out _dateFrom);
            obj.DateFrom = _dateFrom;
            double _dateUntil;
            MsgPackSerializer.Deserialize(ref reader, out _dateUntil);
            obj.DateUntil = _dateUntil;
            List<TrackData> _tracks;
            OnvifServerSerializer.Deserialize(ref reader, out _tracks);
            obj.Tracks = _tracks;
            uint __status;
            MsgPackSerializer.Deserialize(ref reader, out __status);
            // The cast has no range check, so an unnamed number is kept as is.
            RecordingStatusType _status = ((RecordingStatusType)(__status));
            obj.Status = _status;
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out RecordingData obj)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                obj = null;
                return;
            }
            obj = new RecordingData();
            Deserialize(ref reader, obj);
        }
        
        /// <summary>
        /// List layout shared by every list overload here: nil for null, otherwise the count
        /// followed by each item through its own overload, so a null item becomes nil.
        /// </summary>
        public static void Serialize(ref MessagePack.MessagePackWriter writer, List<DeviceChannelConfiguration> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // For example, three channels write 3 and then three framed channel records.
            MsgPackSerializer.Serialize(ref writer, col.Count);
            foreach (var v in col)
                Serialize(ref writer, v);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out List<DeviceChannelConfiguration> col)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                col = null;
                return;
            }
            col = new List<DeviceChannelConfiguration>();
            int count;
            // The count is used as capacity; a negative count makes the List constructor throw
            // ArgumentOutOfRangeException.
            MsgPackSerializer.Deserialize(ref reader, out count);
            col = new List<DeviceChannelConfiguration>(count);
            for (int i = 0; (i < count); i = (i + 1))
            {
                DeviceChannelConfiguration v;
                // An item may be null when the stream holds nil for it.
                Deserialize(ref reader, out v);
                col.Add(v);
            }
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, Dictionary<int, ServerConfiguration> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // Map layout: the count, then for each entry the int key and the framed value, in
            // enumeration order.
            MsgPackSerializer.Serialize(ref writer, col.Count);
            foreach (var kv in col)
            {
                MsgPackSerializer.Serialize(ref writer, kv.Key);
                Serialize(ref writer, kv.Value);
            }
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out Dictionary<int, ServerConfiguration> col)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                col = null;
                return;
            }
            col = new Dictionary<int, ServerConfiguration>();
            int count;
            MsgPackSerializer.Deserialize(ref reader, out count);
            // A negative count makes the Dictionary constructor throw ArgumentOutOfRangeException.
            col = new Dictionary<int, ServerConfiguration>(count);
            for (int i = 0; (i < count); i = (i + 1))
            {
                int k;
                MsgPackSerializer.Deserialize(ref reader, out k);
                ServerConfiguration v;
                Deserialize(ref reader, out v);
                // Add throws ArgumentException on a repeated key, so a stream with two entries for
                // the same server id fails the whole read.
                col.Add(k, v);
            }
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, Dictionary<int, DeviceStatus> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // The GetDeviceStatus reply uses this overload; a null status value is written as nil
            // for its entry.
            MsgPackSerializer.Serialize(ref writer, col.Count);
            foreach (var kv in col)
            {
                MsgPackSerializer.Serialize(ref writer, kv.Key);
                Serialize(ref writer, kv.Value);
            }
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out Dictionary<int, DeviceStatus> col)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                col = null;
                return;
            }
            col = new Dictionary<int, DeviceStatus>();
            int count;
            MsgPackSerializer.Deserialize(ref reader, out count);
            col = new Dictionary<int, DeviceStatus>(count);
            for (int i = 0; (i < count); i = (i + 1))
            {
                int k;
                MsgPackSerializer.Deserialize(ref reader, out k);
                DeviceStatus v;
                Deserialize(ref reader, out v);
                // A duplicate key makes Add throw ArgumentException, so the read fails.
                col.Add(k, v);
            }
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, Dictionary<int, ChannelParameters> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // SetChannelsParameters uses this overload to send the per-channel parameters.
            MsgPackSerializer.Serialize(ref writer, col.Count);
            foreach (var kv in col)
            {
                MsgPackSerializer.Serialize(ref writer, kv.Key);
                Serialize(ref writer, kv.Value);
            }
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out Dictionary<int, ChannelParameters> col)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                col = null;
                return;
            }
            col = new Dictionary<int, ChannelParameters>();
            int count;
            MsgPackSerializer.Deserialize(ref reader, out count);
            col = new Dictionary<int, ChannelParameters>(count);
            for (int i = 0; (i < count); i = (i + 1))
            {
                int k;
                MsgPackSerializer.Deserialize(ref reader, out k);
                ChannelParameters v;
                Deserialize(ref reader, out v);
                // A repeated channel key makes Add throw ArgumentException.
                col.Add(k, v);
            }
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, List<byte> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // Each byte is its own MessagePack value; for example, [0, 1, 1] writes 3, 0, 1, 1.
            MsgPackSerializer.Serialize(ref writer, col.Count);
            foreach (var v in col)
                MsgPackSerializer.Serialize(ref writer, v);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out List<byte> col)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                col = null;
                return;
            }
            col = new List<byte>();
            int count;
            MsgPackSerializer.Deserialize(ref reader, out count);
            col = new List<byte>(count);
            int i;
            // One variable is reused for every element and read by ref; byte is a value type, so
            // each Add stores its own copy.
            byte v = default;
            for (i = 0; (i < count); i = (i + 1))
            {
                MsgPackSerializer.Deserialize(ref reader, ref v);
                col.Add(v);
            }
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, List<TrackData> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // Track list: nil, or a count followed by framed TrackData records.
            MsgPackSerializer.Serialize(ref writer, col.Count);
            foreach (var v in col)
                Serialize(ref writer, v);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out List<TrackData> col)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                col = null;
                return;
            }
            col = new List<TrackData>();
            int count;
            MsgPackSerializer.Deserialize(ref reader, out count);
            col = new List<TrackData>(count);
            for (int i = 0; (i < count); i = (i + 1))
            {
                TrackData v;
                Deserialize(ref reader, out v);
                col.Add(v);
            }
        }
        
        public static void Serialize(ref MessagePack.MessagePackWriter writer, List<RecordingData> col)
        {
            if (col == null)
            {
                MsgPackSerializer.SerializeNil(ref writer);
                return;
            }
            // The OnRequestServerRecordings reply uses this overload to carry the recordings back.
            MsgPackSerializer.Serialize(ref writer, col.Count);
            foreach (var v in col)
                Serialize(ref writer, v);
        }
        
        public static void Deserialize(ref MessagePack.MessagePackReader reader, out List<RecordingData> col)
        {
            if (MsgPackSerializer.IsNilRead(ref reader))
            {
                col = null;
                return;
            }
            col = new List<RecordingData>();
            int count;
            MsgPackSerializer.Deserialize(ref reader, out count);
            // The count sizes the list; each recording is read through the framed RecordingData
            // overload, including its nested track list.
            col = new List<RecordingData>(count);
            for (int i = 0; (i < count); i = (i + 1))
            {
                RecordingData v;
                Deserialize(ref reader, out v);
                col.Add(v);
            }
        }
    }
}
