using System.Text.Json;
using Jalbeno.DataClasses;

namespace Jalbeno.ApiServer.Settings;

/// <summary>
/// The current user's stored layout of one web table, kept as JSON among the user's settings under the table's key.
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
        var json = ts_DataSetting_C.GetUserSetting<string>(Section, _key);
        return string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize<MantineReactTableSettings>(json);
    }

    public void SetUserSetting(MantineReactTableSettings settings)
    {
        ts_DataSetting_C.SetUserSetting(Section, _key, JsonSerializer.Serialize(settings));
    }
}
