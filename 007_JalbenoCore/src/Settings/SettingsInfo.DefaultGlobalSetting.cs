namespace Jalbeno.Core.Settings;

using Jalbeno.DataClasses;

public partial struct SettingsInfo
{
    /// <summary>Where a known global setting of the data layer is stored (<see cref="ts_DataSetting_C.GetDefaultGlobalSetting"/>).</summary>
    public static implicit operator SettingsInfo(ts_DataSetting_C.DefaultGlobalSetting setting) => new SettingsInfo(setting.Section, setting.Key);
}
