using System;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The working time of a contract type over a period: target minutes per weekday and target numbers of services (table ContractTypePeriods).</summary>
    [ts_Table("ContractTypePeriodId", "ContractTypePeriods", "ContractTypePeriod")]
    public class ts_DataContractTypePeriod : ts_DataBase
    {
        public int ContractTypePeriodId => Get<int>("ContractTypePeriodId");
        public int ContractTypeId { get => Get<int>("ContractTypeId"); set => Set("ContractTypeId", value); }
        public Zeitraum Period => GetPeriod("Start", "End");
        public double DebitServicesCount { get => Get<double>("DebitServicesCount"); set => Set("DebitServicesCount", value); }
        public double DebitServicesCountPerMonth { get => Get<double>("DebitServicesCountPerMonth"); set => Set("DebitServicesCountPerMonth", value); }
        public double DebitServicesCountPerSeason { get => Get<double>("DebitServicesCountPerSeason"); set => Set("DebitServicesCountPerSeason", value); }

        private static readonly string[] DayColumns = { "SunMinutes", "MonMinutes", "TueMinutes", "WedMinutes", "ThuMinutes", "FriMinutes", "SatMinutes" };

        /// <summary>The target minutes of the weekday.</summary>
        public int GetMinutes(DayOfWeek day) => Get<int>(DayColumns[(int)day]);

        /// <summary>The target minutes of the weekday; for a weekday without minutes the largest of the week.</summary>
        public int GetWorkingMinutesOfWeekdayOrMaxIfEmpty(DayOfWeek day) => GetMinutes(day) is var minutes && minutes > 0 ? minutes : DayColumns.Max(n => Get<int>(n));

        public int WeekMinutes => DayColumns.Sum(n => Get<int>(n));
        public int NumberOfWorkdays => DayColumns.Count(n => Get<int>(n) > 0);
    }
}
