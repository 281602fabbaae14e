using System.Text.Json;
using Jalbeno.Core.Settings;

namespace Jalbeno.ApiServer.Settings;

/// <summary>
/// The stored layout of one web table, kept as JSON among the settings of the request's signed-in user under the
/// table's key (through the request's <see cref="ISettingsService"/>).
/// </summary>
public class SettingsAdapter
{
    private const string Section = "TableSettings";

    private readonly string _key;

    public SettingsAdapter(string key)
    {
        _key = key;
    }

    /// <summary>Null when the user has stored no layout for this table.</summary>
    public MantineReactTableSettings? GetUserSetting()
    {
        var json = Settings.GetUserSetting<string>(new SettingsInfo(Section, _key), null, noGlobalFallback: true);
        return string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize<MantineReactTableSettings>(json);
    }

    public void SetUserSetting(MantineReactTableSettings settings)
    {
        Settings.SetUserSetting(new SettingsInfo(Section, _key), JsonSerializer.Serialize(settings));
    }

    private static ISettingsService Settings =>
        new HttpContextAccessor().HttpContext!.RequestServices.GetRequiredService<ISettingsService>();
}
