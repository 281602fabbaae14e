using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A period a contract is worked part time (table ContractPartTimePeriods): its work percent and regular minutes per weekday.</summary>
    [ts_Table("ContractPartTimePeriodId", "ContractPartTimePeriods", "ContractPartTimePeriod")]
    public class ts_DataContractPartTimePeriods : ts_DataBase
    {
        public int ContractPartTimePeriodId => Get<int>("ContractPartTimePeriodId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value.HasValue ? DateOnly.FromDateTime(value.Value) : null); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value.HasValue ? DateOnly.FromDateTime(value.Value) : null); }
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");
        public double WorkPercent { get => Get<float>("WorkPercent"); set => Set("WorkPercent", (float)value); }

        /// <summary>The regular working minutes of the weekday in the period (WorkingMinutesDay0 = Sunday).</summary>
        public int GetWorkingMinutes(DayOfWeek day) => Get<int>("WorkingMinutesDay" + (int)day);
        public int WeekMinutes => GetWorkingMinutes(DayOfWeek.Sunday) + GetWorkingMinutes(DayOfWeek.Monday) + GetWorkingMinutes(DayOfWeek.Tuesday)
            + GetWorkingMinutes(DayOfWeek.Wednesday) + GetWorkingMinutes(DayOfWeek.Thursday) + GetWorkingMinutes(DayOfWeek.Friday) + GetWorkingMinutes(DayOfWeek.Saturday);

        /// <summary>The regular working minutes of each weekday in the period.</summary>
        public System.Collections.Generic.Dictionary<DayOfWeek, int> DayDictionaryOfWorkingTime
            => System.Linq.Enumerable.ToDictionary(Enum.GetValues<DayOfWeek>(), d => d, GetWorkingMinutes);
        /// <summary>Whether the week's time is worked on variable days: no weekday has minutes of its own.</summary>
        public bool VariableWorkingDays => WeekMinutes == 0;

        /// <summary>The number of weekdays with regular working minutes in the period.</summary>
        public int WorkingDaysCount => System.Linq.Enumerable.Count(Enum.GetValues<DayOfWeek>(), d => GetWorkingMinutes(d) > 0);
        /// <summary>Whether the period is a parental leave (no work at all).</summary>
        public bool IsParentalLeavePeriod => WorkPercent == 0;
        /// <summary>Whether the holiday entitlement is cut pro rata in the period: the table has no column for it, so in every period but a parental leave.</summary>
        public bool CalculateEntitlementProRata => !IsParentalLeavePeriod;

        /// <summary>Whether the contract's row is hidden from duty rosters in the period; the table has no column for it, so it never is.</summary>
        public bool HideInDutyRoster => false;
        /// <summary>The regular minutes of a week in the period (the report formulas' name for <see cref="WeekMinutes"/>).</summary>
        public int RegularWorkingTimeMinutes => WeekMinutes;
        /// <summary>The services a month the contract owes in the period.</summary>
        public int DebitServicesCountPerMonth { get => Get<int>("DebitServicesCountPerMonth"); set => Set("DebitServicesCountPerMonth", value); }
    }
}
