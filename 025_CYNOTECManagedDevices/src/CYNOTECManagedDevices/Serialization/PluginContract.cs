using System;
using System.Collections.Generic;

namespace CYNOTECManagedDevices
{
    /// <summary>The device model: feature data (JSON) keyed by DeviceModelFeature names.</summary>
    public class Model
    {
        public Dictionary<string, string> DataDict { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>Entry class of a device plug-in (Plugins/&lt;Name&gt;/&lt;Name&gt;.dll), created by DeviceOnvif.</summary>
    public interface IOnvifPluginFactory
    {
        IOnvifDevicePlugin CreateDevicePlugin(IOnvifPluginCallBack callback);
    }

    /// <summary>A device plug-in: extra events or configuration for one ONVIF device.</summary>
    public interface IOnvifDevicePlugin
    {
        void SetModel(Model model);
        Services GetServices();
        void ActivateChannel(int channelId, bool activate);
        void PushMetadata(int channelId, string metadata);
        ConfigurationData GetConfigurationData(int channelId, ConfigurationFlags flags);
        void SetDeviceConfig(string deviceTitle, NetworkConfig config, List<DigitalOutputConfig> digitalOutputConfigList, string advancedConfig);
        void Terminate();
    }

    /// <summary>What DeviceOnvif gives its plug-ins to report events, errors and log lines.</summary>
    public interface IOnvifPluginCallBack
    {
        void ProcessEvents(int channelId, DeviceEvents deviceEvents);
        void OnChannelError(int channelId, int errorCode, string description);
        void Log(int channelId, Logging.LogLevel level, Exception exception, string message);
    }

    /// <summary>What a plug-in needs from DeviceOnvif.</summary>
    public class Services
    {
        public ConfigurationFlags ConfigurationFlags { get; set; }
        public bool RtspMetadataSubscription { get; set; }
    }

    /// <summary>A detected object; the box is relative to the frame (0..1).</summary>
    public class DetectionRect
    {
        public string ClassId { get; set; }
        public string ClassName { get; set; }
        public string Identifier { get; set; }
        public string Value { get; set; }
        public string Attributes { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Weight { get; set; }
        public int DisplayTimeLive { get; set; }
        public int DisplayTimeArchive { get; set; }
        public int Delay { get; set; }

        /// <summary>Clips the box to the frame.</summary>
        public void Normalize()
        {
            double left = Math.Max(0, Math.Min(1, X)), top = Math.Max(0, Math.Min(1, Y));
            double right = Math.Max(0, Math.Min(1, X + Width)), bottom = Math.Max(0, Math.Min(1, Y + Height));
            X = left;
            Y = top;
            Width = right - left;
            Height = bottom - top;
        }

        public bool IsEmpty() => Width <= 0 || Height <= 0;
    }

    /// <summary>Keys of the additional information a VCA event carries ("key:value" lines).</summary>
    public static class VcaEventAdditionalInfoFields
    {
        public const string ObjectId = "ObjectId";
        public const string ClassId = "ClassId";
        public const string ClassName = "ClassName";
        public const string LicensePlate = "LicensePlate";
        public const string LprCarMaker = "LprCarMaker";
        public const string LprCarColor = "LprCarColor";
        public const string LprCarType = "LprCarType";
        public const string LprCarCountry = "LprCarCountry";
        public const string LprCarDirection = "LprCarDirection";
        public const string Speed = "Speed";
    }

    /// <summary>Object classes of detected objects (the ClassId of a DetectionRect is the number).</summary>
    public enum ObjectClassType
    {
        undefined_1 = -1,
        person = 1,
        vehicle = 2,
        licenseplate = 3,
    }

    public enum ObjectClass
    {
        Undefined = ObjectClassType.undefined_1,
        Person = ObjectClassType.person,
        Vehicle = ObjectClassType.vehicle,
        LicensePlate = ObjectClassType.licenseplate,
    }

    public enum VcaObjectClass
    {
        Undefined = ObjectClass.Undefined,
        Person = ObjectClass.Person,
        Vehicle = ObjectClass.Vehicle,
        LicensePlate = ObjectClass.LicensePlate,
    }
}

namespace Logging
{
    /// <summary>Log levels with NLog's ordinals; Info is the plug-ins' name for Information.</summary>
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4,
        Critical = 5,
        None = 6,
        Info = Information,
    }
}
