using System.Text;
using System.Text.Json;

namespace Jalbeno.Update.Config;

/// <summary>What the update folder offers the clients: the version of its update, read from <see cref="DefaultFileName"/>.</summary>
public class UpdateInfo
{
    public const string DefaultFileName = "UpdateInfo.json";

    public Version? UpdateVersion { get; set; }

    public static UpdateInfo LoadFromFile(string path, Encoding encoding) =>
        JsonSerializer.Deserialize<UpdateInfo>(File.ReadAllText(path, encoding)) ?? new UpdateInfo();
}
