/*
 * Reads and writes user and global settings through ts_DataSetting_C and locates each value by the
 * section, key and context of a SettingsInfo. Overloads without an explicit SettingsInfo derive it
 * from the SettingsInfoAttribute of the setting type through GetSettingsInfo, which caches the
 * result by type name and throws for unmarked types. User reads fall back to the global value when
 * the user lookup returns exactly the default. A no-fallback flag turns this off, and
 * GetUserSetting<T>(T defaultValue) never falls back.
 */
namespace Jalbeno.Core.Settings;

using Framework.Annotations;
using Properties;
using DataClasses;
using DataClasses.AttributeClasses;
using System;
using System.Collections.Concurrent;
using Jalbeno.Framework.Extensions;

public class SettingsService : ISettingsService
{
    /// <summary>
    /// Keyed by Type.FullName. Only Section and Key are filled in, so cached entries carry a null
    /// Context.
    /// </summary>
    private readonly ConcurrentDictionary<string, SettingsInfo> m_settingsInfoCache;

    public SettingsService()
    {
        m_settingsInfoCache = new ConcurrentDictionary<string, SettingsInfo>();
    }

    #region ISettingsService Members

    [CanBeNull]
    public T? GetUserSetting<T>(bool noFallback = false)
    {
        // GetSettingsInfo throws ArgumentException instead of returning null when T has no
        // SettingsInfoAttribute.
        var settingsInfo = GetSettingsInfo(typeof(T));
        if (settingsInfo == null)
        {
            return default(T);
        }

        return GetUserSetting<T>(settingsInfo.Value, noFallback);
    }

    /// <summary>
    /// Passing true skips the global fallback. For a value type T the null test never holds, so
    /// default(T) is returned as read.
    /// </summary>
    public T GetUserSettingOrNew<T>() where T : new()
    {
        var result = GetUserSetting<T>(true);

        if (result == null)
        {
            return new T();
        }

        return result;
    }

    public T GetUserSettingOrNew<T>(SettingsInfo settingsInfo) where T : new()
    {
        var result = GetUserSetting<T>(settingsInfo, true);

        if (result == null)
        {
            return new T();
        }

        return result;
    }

    /// <summary>
    /// Unlike the other user reads, this overload never consults the global value.
    /// </summary>
    public T? GetUserSetting<T>(T defaultValue)
    {
        var settingsInfo = GetSettingsInfo(typeof(T));
        if (settingsInfo == null)
        {
            return default(T);
        }

        return ts_DataSetting_C.GetUserSetting(
            settingsInfo.Value.Section,
            settingsInfo.Value.Key,
            settingsInfo.Value.Context,
            defaultValue);
    }

    public T? GetUserSetting<T>(SettingsInfo settingsInfo, bool noFallback = false)
    {
        return GetUserSetting(settingsInfo, default(T), noFallback);
    }

    [CanBeNull]
    public T? GetUserSetting<T>(SettingsInfo settingsInfo, [CanBeNull] T defaultValue, bool noGlobalFallback = false)
    {
        var result = ts_DataSetting_C.GetUserSetting(
            settingsInfo.Section,
            settingsInfo.Key,
            settingsInfo.Context,
            defaultValue);

        // Equality with the default counts as not found. With defaultValue 0 and a stored user
        // value of 0, the global value is read and returned instead; a null default with a null
        // result also matches.
        if (Equals(result, defaultValue) && !noGlobalFallback)
        {
            return ts_DataSetting_C.GetGlobalSetting(
                settingsInfo.Section,
                settingsInfo.Key,
                settingsInfo.Context,
                defaultValue);
        }

        return result;
    }

    /// <summary>
    /// Same user-then-global lookup as the generic overload, with the value type given at run time.
    /// </summary>
    [CanBeNull]
    public object? GetUserSetting(Type settingsType, SettingsInfo settingsInfo, [CanBeNull] object defaultValue,
        bool noFallback = false)
    {
        var result = ts_DataSetting_C.GetUserSetting(settingsType, settingsInfo.Section, settingsInfo.Key,
            settingsInfo.Context, defaultValue);

        if (Equals(result, defaultValue) && !noFallback)
        {
            return ts_DataSetting_C.GetGlobalSetting(settingsType, settingsInfo.Section, settingsInfo.Key,
                settingsInfo.Context, defaultValue);
        }

        return result;
    }

    /// <summary>
    /// typeof(T) is the compile-time type, so passing a derived instance through a base-typed T
    /// uses the attribute of the base type.
    /// </summary>
    public void SetUserSetting<T>(T? setting)
    {
        var settingsInfo = GetSettingsInfo(typeof(T));
        if (settingsInfo == null)
        {
            return;
        }

        SetUserSetting(settingsInfo.Value, setting);
    }

    public void SetUserSetting<T>(SettingsInfo settingsInfo, [CanBeNull] T? setting)
    {
        ts_DataSetting_C.SetUserSetting(settingsInfo.Section, settingsInfo.Key, settingsInfo.Context, setting);
    }

    public void SetUserSetting(Type settingType, SettingsInfo settingsInfo, object setting)
    {
        ts_DataSetting_C.SetUserSetting(settingType, settingsInfo.Section, settingsInfo.Key, settingsInfo.Context,
            setting);
    }

    public T? GetGlobalSetting<T>()
    {
        var settingsInfo = GetSettingsInfo(typeof(T));
        if (settingsInfo == null)
        {
            return default(T);
        }

        return GetGlobalSetting(settingsInfo.Value, default(T));
    }

    public T GetGlobalSettingOrNew<T>() where T : new()
    {
        // Reads only the global value, with default(T) as the default; for a value type the null
        // test never holds.
        var result = this.GetGlobalSetting<T>();

        if (result == null)
        {
            return new T();
        }

        return result;
    }

    [CanBeNull]
    public T? GetGlobalSetting<T>(SettingsInfo settingsInfo, T defaultValue)
    {
        return ts_DataSetting_C.GetGlobalSetting(
            settingsInfo.Section,
            settingsInfo.Key,
            settingsInfo.Context,
            defaultValue);
    }

    public object? GetGlobalSetting(Type settingsType, SettingsInfo settingsInfo, [CanBeNull] object? defaultValue)
    {
        return ts_DataSetting_C.GetGlobalSetting(settingsType, settingsInfo.Section, settingsInfo.Key,
            settingsInfo.Context, defaultValue);
    }

    public void SetGlobalSetting(Type settingsType, SettingsInfo settingsInfo, [CanBeNull] object? settings)
    {
        ts_DataSetting_C.SetGlobalSetting(settingsType, settingsInfo.Section, settingsInfo.Key, settingsInfo.Context,
            settings);
    }

    public void SetGlobalSetting<T>(T? setting)
    {
        var settingsInfo = GetSettingsInfo(typeof(T));
        if (settingsInfo == null)
        {
            return;
        }

        SetGlobalSetting(settingsInfo.Value, setting);
    }

    public void SetGlobalSetting<T>(SettingsInfo settingsInfo, T setting)
    {
        ts_DataSetting_C.SetGlobalSetting(settingsInfo.Section, settingsInfo.Key, settingsInfo.Context, setting);
    }

    #endregion

    private SettingsInfo? GetSettingsInfo(Type settingsType)
    {
        var key = settingsType.FullName!;
        if (m_settingsInfoCache.TryGetValue(key, out var settingsInfo))
        {
            return settingsInfo;
        }

        // The attribute supplies only Section and Key, and the exception message is formatted with
        // the full name of the type.
        var attribute = settingsType.GetAttribute<SettingsInfoAttribute>();
        if (attribute == null)
        {
            throw new ArgumentException(string.Format(Resources.SettingsService_GetSettingsInfo_GivenTypeHasNoSettingsAttributeException, key));
        }

        var result = new SettingsInfo
        {
            Section = attribute.Section,
            Key = attribute.Key,
        };
        // Concurrent callers may both build an entry for the same type; the indexer keeps the one
        // written last.
        m_settingsInfoCache[key] = result;
        return result;
    }
}
