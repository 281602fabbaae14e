/*
 * Reads and writes per-user and global settings, addressed by type, by a SettingsInfo, or by both,
 * in generic and Type-based forms. Depending on the overload, a getter may return null, return a
 * given default, or create a new instance.
 */
using System;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Settings
{
  public interface ISettingsService
  {
    [CanBeNull]
    T GetUserSetting<T>(bool noFallback = false);
    T GetUserSetting<T>(T defaultValue);
    /// <summary>
    /// The new() constraint lets these overloads build an instance instead of returning null.
    /// </summary>
    T GetUserSettingOrNew<T>()
      where T : new();

    T GetUserSettingOrNew<T>(SettingsInfo settingsInfo)
      where T : new();

    [CanBeNull]
    T GetUserSetting<T>(SettingsInfo settingsInfo, bool noFallback = false);
    /// <summary>
    /// Here the flag is named noGlobalFallback, while the other user getters call theirs
    /// noFallback.
    /// </summary>
    T GetUserSetting<T>(SettingsInfo settingsInfo, [CanBeNull] T defaultValue, bool noGlobalFallback = false);

    void SetUserSetting<T>(T setting);
    void SetUserSetting<T>(SettingsInfo settingsInfo, [CanBeNull] T setting);
    void SetUserSetting(Type settingType, SettingsInfo settingsInfo, object setting);

    [CanBeNull]
    T GetGlobalSetting<T>();
    T GetGlobalSettingOrNew<T>()
      where T : new();

    [CanBeNull]
    T GetGlobalSetting<T>(SettingsInfo settingsInfo, [CanBeNull] T defaultValue);

    void SetGlobalSetting<T>(T setting);
    void SetGlobalSetting<T>(SettingsInfo settingsInfo, T setting);

    object GetUserSetting(Type settingsType, SettingsInfo settingsInfo, object defaultValue, bool noFallback = false);
    object GetGlobalSetting(Type settingsType, SettingsInfo settingsInfo, [CanBeNull] object defaultValue);
    void SetGlobalSetting(Type settingsType, SettingsInfo settingsInfo, [CanBeNull] object settings);
  }
}
