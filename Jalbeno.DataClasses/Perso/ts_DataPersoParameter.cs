using System;
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A working time tariff (table PersoParameters): limits of working time, night and Saturday bounds, rest times.</summary>
    [ts_Table("PersoParameterId", "PersoParameters", "PersoParameter")]
    public class ts_DataPersoParameter : ts_DataBase
    {
        /// <summary>Whether holidays count as working time: always, never (or by a rule of the tariff).</summary>
        public enum ts_FtAufAZ
        {
            Nie = 0,
            Immer = 1,
        }

        /// <summary>How overtime bonuses are counted.</summary>
        public enum ts_UeberStdZu
        {
            Daily = 0,
            Weekly = 1,
            Monthly = 2,
            Monthly4_348 = 3,
            MonthlyOnlyRegularWorkingDays = 4,
            MonthSummaryPlusDay2Week = 5,
            WeeklySealedBy7Days = 6,
            InWorkingTimePeriod = 7,
            DifferenceBetweenTargetAndActualTiming = 8,
            DifferenceBetweenActualAndTargetInWeek = 9,
            DifferenceBetweenActualAndTargetInAccountingPeriod = 10,
            ZA_Woche = 11,
            ZA_Arbeitszyklus = 12,
        }

        public int PersoParameterId => Get<int>("PersoParameterId");
        public string Name { get => Get<string>("AzName"); set => Set("AzName", value); }
        /// <summary>Start and end of night work and start of Saturday work, as hours of the day (22.5 = 22:30).</summary>
        public float BegNachtAz { get => Get<float>("BegNachtAz"); set => Set("BegNachtAz", value); }
        public float EndeNachtAz { get => Get<float>("EndeNachtAz"); set => Set("EndeNachtAz", value); }
        public float BegSamAz { get => Get<float>("BegSamAz"); set => Set("BegSamAz", value); }
        /// <summary>The rest time off between two working days, in minutes (PersoParameters.RuhezeitFrei).</summary>
        public int MinimumFreeTimeMinutes { get => Get<int>("RuhezeitFrei"); set => Set("RuhezeitFrei", value); }

        /// <summary>The settings of the time account for this tariff: the tariff's own, else the account's.</summary>
        public object GetTimeAccountTarifSettings(ts_DataTimeAccount account) => account?.GetTimeAccountTarifSettings(PersoParameterId);

        public int HolidayCompensationRuleSetId { get => Get<int>("HolidayCompensationRuleSetId"); set => Set("HolidayCompensationRuleSetId", value); }
        /// <summary>The holiday compensation rules the parameter set follows; null when none is set.</summary>
        public ts_DataHolidayCompensationRuleSet HolidayCompensationRuleSet => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataHolidayCompensationRuleSet_C, ts_DataHolidayCompensationRuleSet>(HolidayCompensationRuleSetId);

        /// <summary>The statutory breaks of the parameter set (column BreakRules, XML); none when empty.</summary>
        public BreakRules BreakRules => string.IsNullOrEmpty(Get<string>("BreakRules")) ? new BreakRules()
            : Jalbeno.Framework.Tools.ts_Serialization.DeserializeFromXmlString<BreakRules>(Get<string>("BreakRules"));

        /// <summary>The duty roster policies of the parameter set (column PolicySettings, XML); none when empty.</summary>
        public DutyRosterPolicies.DutyRosterPolicySettings PolicySettings
        {
            get => string.IsNullOrEmpty(Get<string>("PolicySettings")) ? new DutyRosterPolicies.DutyRosterPolicySettings()
                : Jalbeno.Framework.Tools.ts_Serialization.DeserializeFromXmlString<DutyRosterPolicies.DutyRosterPolicySettings>(Get<string>("PolicySettings"));
            set => Set("PolicySettings", value == null ? null : Jalbeno.Framework.Tools.ts_Serialization.SerializeToXmlString(typeof(DutyRosterPolicies.DutyRosterPolicySettings), value));
        }

        public override string ToString() => Name;

        /// <summary>The free days per week (PersoParameters.Freitage).</summary>
        public double FreeDaysPerWeek { get => Get<float>("Freitage"); set => Set("Freitage", (float)value); }
        /// <summary>The night rest (PersoParameters.Naruhe, hours) in minutes.</summary>
        public int NightTimeSleepMinutes => (int)Math.Round(Get<float>("Naruhe") * 60);
        /// <summary>The rest time off between two working days in hours.</summary>
        public double MinimumFreeTime => MinimumFreeTimeMinutes / 60.0;
        /// <summary>Whether a holiday counts as working time (PersoParameters.FtPlusMaxAz).</summary>
        public ts_FtAufAZ FtPlusMaxAz { get => Get<ts_FtAufAZ>("FtPlusMaxAz"); set => Set("FtPlusMaxAz", (short)value); }
    }
}
