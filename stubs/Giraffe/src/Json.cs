// Stand-in for Giraffe's Json module: the serializer the handlers write and read JSON with.
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Giraffe;

public static class Json
{
    public interface ISerializer
    {
        string SerializeToString<T>(T x);
        byte[] SerializeToBytes<T>(T x);
        T Deserialize<T>(string json);
        Task<T> DeserializeAsync<T>(Stream stream);
    }

    /// <summary>System.Text.Json with web defaults (camelCase) and F# records, unions, options and lists.</summary>
    public sealed class Serializer : ISerializer
    {
        public static readonly JsonSerializerOptions DefaultOptions = CreateOptions();
        public static readonly Serializer Default = new(DefaultOptions);
        private readonly JsonSerializerOptions _options;

        public Serializer(JsonSerializerOptions options) => _options = options;

        public static JsonSerializerOptions CreateOptions()
        {
            var o = new JsonSerializerOptions(JsonSerializerDefaults.Web);
            o.Converters.Add(new JsonFSharpConverter());
            return o;
        }

        public string SerializeToString<T>(T x) => JsonSerializer.Serialize(x, _options);
        public byte[] SerializeToBytes<T>(T x) => JsonSerializer.SerializeToUtf8Bytes(x, _options);
        public T Deserialize<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);
        public async Task<T> DeserializeAsync<T>(Stream stream) => await JsonSerializer.DeserializeAsync<T>(stream, _options);
    }
}
