/*
 * Adds a GetGlobalSetting overload that passes default(T) as the fallback, for example null for
 * reference types or 0 for int.
 */
namespace Jalbeno.Core.Settings;

#region

using Jalbeno.Framework.Annotations;

#endregion

public static class SettingsServiceExtensions
{
    #region Public Methods and Operators

    [CanBeNull]
    public static T GetGlobalSetting<T>(this ISettingsService settingsService, SettingsInfo settingsInfo)
    {
        return settingsService.GetGlobalSetting(settingsInfo, default(T));
    }

    #endregion
}
