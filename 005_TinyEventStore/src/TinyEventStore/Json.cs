using System.Text.Json;
using System.Text.Json.Serialization;

namespace TinyEventStore
{
    /// <summary>How events, headers and stored values are written to the database: JSON with F# types.</summary>
    public static class Json
    {
        public static readonly JsonSerializerOptions serializerOptions = CreateOptions();

        private static JsonSerializerOptions CreateOptions()
        {
            var options = new JsonSerializerOptions();
            options.Converters.Add(new JsonFSharpConverter());
            return options;
        }

        public static string serialize<T>(T value) => JsonSerializer.Serialize(value, serializerOptions);

        public static T deserialize<T>(string json) => JsonSerializer.Deserialize<T>(json, serializerOptions);
    }
}
