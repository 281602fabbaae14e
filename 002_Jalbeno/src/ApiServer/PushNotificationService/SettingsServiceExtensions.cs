using Jalbeno.Core.Settings;

namespace Jalbeno.ApiServer.PushNotificationService;

public static class SettingsServiceExtensions
{
    /// <summary>
    /// The stored global setting, else the one <paramref name="create"/> makes; with autoSave that one is stored, so
    /// later calls read the same values back.
    /// </summary>
    public static T GetGlobalSettingOrNew<T>(this ISettingsService settingsService, Func<T> create, bool autoSave = false)
        where T : class
    {
        var setting = settingsService.GetGlobalSetting<T>();
        if (setting != null)
            return setting;

        setting = create();
        if (autoSave)
            settingsService.SetGlobalSetting(setting);
        return setting;
    }
}
