using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace CYNOTECManagedDevices.Serialization
{
    /// <summary>JSON serializer for the device model and for what drivers return to the server.</summary>
    public class Serializer
    {
        public static readonly Serializer Default = new Serializer(Formatting.None);

        public static readonly Serializer DefaultIndented = new Serializer(Formatting.Indented);

        private readonly JsonSerializerSettings _settings;

        public Serializer(Formatting formatting)
        {
            _settings = new JsonSerializerSettings
            {
                Formatting = formatting,
                NullValueHandling = NullValueHandling.Ignore,
                Converters = { new StringEnumConverter() },
            };
        }

        internal JsonSerializerSettings Settings => _settings;

        public string Serialize(object value) => JsonConvert.SerializeObject(value, _settings);

        public T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json, _settings);

        public bool TryDeserialize<T>(string json, out T value)
        {
            try
            {
                value = Deserialize<T>(json);
                return true;
            }
            catch (JsonException)
            {
                value = default;
                return false;
            }
        }
    }

    /// <summary>Channel and device configuration text: one JSON object whose top-level keys are DeviceModelFeature names.</summary>
    public class ConfigSerializer
    {
        public static readonly ConfigSerializer Default = new ConfigSerializer();

        /// <summary>The element under key, or default when the text is empty or has no such key.</summary>
        public T GetElement<T>(string json, string key)
        {
            if (string.IsNullOrWhiteSpace(json))
                return default;
            var element = JObject.Parse(json)[key];
            if (element == null || element.Type == JTokenType.Null)
                return default;
            return element.ToObject<T>(JsonSerializer.Create(Serializer.Default.Settings));
        }

        public string Serialize(IDictionary<string, object> elements) => Serializer.Default.Serialize(elements);
    }

    /// <summary>Keys of the device model's data dictionary and of the configuration text.</summary>
    public static class DeviceModelFeature
    {
        public const string DeviceOnvif = "DeviceOnvif";
        public const string DevicePlugins = "DevicePlugins";
        public const string DeviceModelFilter = "DeviceModelFilter";
        public const string DeviceMelteTix = "DeviceMelteTix";
        public const string ChannelOnvif = "ChannelOnvif";
        public const string ChannelRtsp = "ChannelRtsp";
        public const string ChannelEdge = "ChannelEdge";
        public const string ChannelEvents = "ChannelEvents";
        public const string ChannelRstpDevice = "ChannelRstpDevice";
        public const string ChannelVideoFile = "ChannelVideoFile";

        /// <summary>
        /// True when the model name matches one of the Include patterns (all pass when there are none)
        /// and none of the Exclude patterns; '*' stands for any text, case is ignored.
        /// </summary>
        public static bool CheckDeviceModelFilter(string modelName, DeviceModelFilter filter)
        {
            if (filter == null)
                return true;
            modelName = modelName ?? string.Empty;
            bool Matches(string pattern) => Regex.IsMatch(modelName, "^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
            if (filter.Include != null && filter.Include.Count > 0 && !filter.Include.Any(Matches))
                return false;
            return filter.Exclude == null || !filter.Exclude.Any(Matches);
        }
    }

    public class DeviceModelFilter
    {
        public List<string> Include { get; set; }
        public List<string> Exclude { get; set; }
    }

    public class PluginsConfiguration
    {
        public List<PluginConfiguration> Plugins { get; set; }
    }

    /// <summary>A device plug-in, loaded from Plugins/&lt;Name&gt;/&lt;Name&gt;.dll beside this library.</summary>
    public class PluginConfiguration
    {
        public string Name { get; set; }
    }

    public static class Helpers
    {
        /// <summary>GZip, then base64.</summary>
        public static string Compress(string text)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    gzip.Write(bytes, 0, bytes.Length);
                }

                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string Decompress(string text)
        {
            using (var input = new GZipStream(new MemoryStream(Convert.FromBase64String(text)), CompressionMode.Decompress))
            using (var reader = new StreamReader(input, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>The device refused the credentials.</summary>
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException()
            : base("Unauthorized")
        {
        }
    }
}
