namespace Jalbeno.Core.Settings;

using Framework.Annotations;

public partial struct SettingsInfo
{
    /// <summary>A setting of a section and key; the context (at most 15 characters) tells apart several values of one key.</summary>
    public SettingsInfo(string section, string key, [CanBeNull] string? context)
    {
        Section = section;
        Key = key;
        Context = context;
    }
}
