using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The working cycle (working time model) a contract follows over a period, entered at an offset day of the cycle (table ContractWorkingTimeModels).</summary>
    [ts_Table("ContractWorkingTimeModelId", "ContractWorkingTimeModels", "ContractWorkingTimeModel")]
    public class ts_DataContractWorkingTimeModel : ts_DataBase
    {
        public int ContractWorkingTimeModelId => Get<int>("ContractWorkingTimeModelId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int WorkingTimeModelId { get => Get<int>("WorkingTimeModelId"); set => Set("WorkingTimeModelId", value); }
        /// <summary>The day of the cycle the period starts on (0 = its first day).</summary>
        public int Offset { get => Get<int>("Offset"); set => Set("Offset", value); }
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value.HasValue ? DateOnly.FromDateTime(value.Value) : null); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value.HasValue ? DateOnly.FromDateTime(value.Value) : null); }

        public Zeitraum Period => GetPeriod("StartDate", "EndDate");

        /// <summary>The cycle (working time model) the contract follows.</summary>
        public ts_DataWorkingTimeModel WorkingCycle => Jalbeno.DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkingTimeModel_C, ts_DataWorkingTimeModel>(WorkingTimeModelId);
        /// <summary>Whether the offset is a day of the cycle (0 to its length - 1).</summary>
        public bool IsOffsetValid => WorkingCycle is { } cycle && Offset >= 0 && Offset < cycle.WorkingTimeModelDays.Count;
        public bool IsUsingDayOffCreditsFromDutyRosterEntries => WorkingCycle?.IsUsingDayOffCreditsFromDutyRosterEntries ?? false;
        /// <summary>The day of the cycle that falls on the date; null without cycle days.</summary>
        public ts_DataWorkingTimeModelDay GetCycleEntry(DateTime date) => WorkingTimeModelTools.GetCycleEntry(this, date);
    }
}
