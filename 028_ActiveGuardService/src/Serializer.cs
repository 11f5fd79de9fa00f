using Newtonsoft.Json;

namespace ActiveGuard.Service
{
    public static class Serializer
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static T Deserialize<T>(string json, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static string Serialize<T>(T @object, Formatting formatting)
        {
            return JsonConvert.SerializeObject(@object, formatting);
        }

        public static string Serialize<T>(T @object, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(@object, settings);
        }

        public static string Serialize<T>(T @object)
        {
            var formatting = Formatting.None;
#if DEBUG
            formatting = Formatting.Indented;
#endif
            return Serialize(@object, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = formatting
            });
        }

        public static bool TryDeserialize<T>(string json, out T @object)
        {
            try
            {
                @object = Deserialize<T>(json);
                return true;
            }
            catch
            {
                @object = default;
                return false;
            }
        }
    }
}
