/*
 * Exposes disposition settings as static properties backed by two lazily filled caches: a global
 * DispositionSettings object and a per-user flag for the daily schedule interface. The first read
 * of DispositionSettings, whether direct or through any pass-through property, loads the object
 * from the settings service. If nothing is stored, it builds one from older flat keys in the
 * DispoSettings section and saves it. Both caches live for the process until ClearCachedData
 * resets them, after which the next read reloads from storage.
 */
using System;
using Jalbeno.Core.Management.Options;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.InversionOfControl;

namespace Jalbeno.Core
{
    public class DispoTools
    {
        /// <summary>
        /// Cached global settings object; null means it has not been loaded yet or was cleared.
        /// </summary>
        private static DispositionSettings m_castRestPeriodSettings;
        /// <summary>
        /// Null means the value has not been read yet; the nullable type lets a cached false be
        /// told apart from a value that is not loaded.
        /// </summary>
        private static bool? m_useDailyScheduleInterface;

        /// <summary>
        /// The section and keys below hold the older flat values; only the fallback path and the
        /// per-user flag read them.
        /// </summary>
        private const string SettingsSection = "DispoSettings";

        private const string DayStartSettingsKeyDayStartOffset = "DayStartOffset";

        private const string UseDailyScheduleInterfaceKey = "UseDailyScheduleInterface";

        private const string FirstStudyCastRankKey = "FirstStudyCastRank";

        private const string AbsenceValuesByActivitiesKey = "AbsenceValuesByActivities";

        private const string AllowRoomOverlappingKey = "AllowRoomOverlapping";
        private const string ShowOptionalOverlappingsInfoKey = "ShowOptionalOverlappingsInfo";

        public static DispositionSettings DispositionSettings
        {
            get
            {
                if (m_castRestPeriodSettings == null)
                {
                    // Later reads reuse this cached reference until ClearCachedData resets it.
                    m_castRestPeriodSettings = new SettingsService().GetGlobalSetting<DispositionSettings>();

                    // cast rest period settings could be empty, if there was already a setting before with a null value
                    // in this case, use all fallback values (e.g. compatibility with old versions)
                    if (m_castRestPeriodSettings == null)
                    {
                        // Each field falls back to its older flat key, or to a fixed default when
                        // that key is absent too. For DayStartOffsetMinutes, a missing
                        // DayStartOffset key falls back to the older DayStart time, which itself
                        // defaults to the base date plus five hours, so the default is 300
                        // minutes.
                        m_castRestPeriodSettings = new DispositionSettings
                        {
                            DayStartOffsetMinutes =
                                ts_DataSetting_C.GetGlobalSetting<int>(SettingsSection, DayStartSettingsKeyDayStartOffset,
                                    (int)ts_DataSetting_C
                                        .GetGlobalSetting(SettingsSection, "DayStart",
                                            ts_DateTime.BaseDatePeriod.Start.AddHours(5))
                                        .Subtract(ts_DateTime.BaseDatePeriod.Start)
                                        .TotalMinutes),
                            FirstStudyCastRank = ts_DataSetting_C.GetGlobalSetting(SettingsSection, FirstStudyCastRankKey, 1),
                            AbsenceValuesByActivity = ts_DataSetting_C.GetGlobalSetting(SettingsSection, AbsenceValuesByActivitiesKey, false),
                            AllowRoomOverlappings = ts_DataSetting_C.GetGlobalSetting(SettingsSection, AllowRoomOverlappingKey, false),
                            ShowOptionalOverlappingsInfo = ts_DataSetting_C.GetGlobalSetting(SettingsSection, ShowOptionalOverlappingsInfoKey, false),
                            // new setting
                            IgnoreManualCasts = true
                        };

                        // Stores the rebuilt object so later loads find it instead of rebuilding
                        // it.
                        SaveSettings();
                    }
                }
                return m_castRestPeriodSettings;

            }
        }
        public static bool UseDailyScheduleInterface
        {
            get
            {
                if (m_useDailyScheduleInterface == null)
                {
                    // Read from the per-user store, not the global one, defaulting to false.
                    m_useDailyScheduleInterface = ts_DataSetting_C.GetUserSetting(SettingsSection,
                        UseDailyScheduleInterfaceKey, false);
                }

                return m_useDailyScheduleInterface.Value;
            }
            set
            {
                // Writes only when the value changes; while the cache is null, any value counts as
                // different and is written.
                if (m_useDailyScheduleInterface != value)
                {
                    m_useDailyScheduleInterface = value;
                    ts_DataSetting_C.SetUserSetting(SettingsSection, UseDailyScheduleInterfaceKey, value);
                }
            }
        }
        /// <summary>
        /// This and the pass-through properties below read from DispositionSettings, so whichever
        /// is used first triggers loading.
        /// </summary>
        public static TimeSpan DayStartOffset => DispositionSettings.DayStartOffset;

        public static void SaveSettings()
        {
            // Resolves the service through the dependency container on each call and writes the
            // currently cached object as the global setting.
            ISettingsService settingsService = Dependency.Resolve<ISettingsService>();
            settingsService.SetGlobalSetting(m_castRestPeriodSettings);
        }

        public static int FirstStudyCastRank => DispositionSettings.FirstStudyCastRank;

        public static TimeSpan NightRestPeriod => DispositionSettings.NightRestPeriod;

        public static TimeSpan RestPeriodBeforePerformance => DispositionSettings.RestPeriodBeforePerformance;

        public static TimeSpan RestPeriodBeforeRehearsal => DispositionSettings.RestPeriodBeforeRehearsal;

        public static TimeSpan RestPeriodBeforeTourPerformance => DispositionSettings.RestPeriodBeforeTourPerformance;

        public static TimeSpan MaxDailyWorkingTime => DispositionSettings.MaxDailyWorkingTime;
        public static bool AllowRoomOverlappings => DispositionSettings.AllowRoomOverlappings;
        public static bool IgnoreManualCasts => DispositionSettings.IgnoreManualCasts;

        public static void ClearCachedData()
        {
            // Drops both caches so the next property read reloads the values from storage.
            m_useDailyScheduleInterface = null;
            m_castRestPeriodSettings = null;
        }
    }
}
