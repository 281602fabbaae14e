using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The engagement of a contract for a role or a production over a period (table ContractEngagements).</summary>
    [ts_Table("ContractEngagementId", "ContractEngagements", "ContractEngagement")]
    public class ts_DataContractEngagement : ts_DataBase
    {
        /// <summary>What a fee of the engagement is paid per; the German names are the same units as the callers name them.</summary>
        public enum eVAbrechnung
        {
            PrintRate = 0,
            Month = 1,
            Monat = Month,
            Monthly = Month,
            Monatsgagen = Month,
            LumpSum = 2,
            Pauschale = LumpSum,
            Daily = 3,
            Tag = Daily,
            Tagessatzwerte = Daily,
            Weekly = 4,
            Stunden = 5,
            Stunde = Stunden,
            Abwesend = 6,
            DiaetenReise = 7,
            RoleSplitAsFee = 8,
        }

        public int ContractEngagementId => Get<int>("ContractEngagementId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int? RoleId { get => Get<int?>("RoleId"); set => Set("RoleId", value); }
        public int? ProductionId { get => Get<int?>("ProductionId"); set => Set("ProductionId", value); }
        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value.HasValue ? DateOnly.FromDateTime(value.Value) : null); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value.HasValue ? DateOnly.FromDateTime(value.Value) : null); }
        /// <summary>Rehearsal days paid (CompensatedRehearselDays) and performances planned (ProjectedPerformanceCount).</summary>
        public short? ProbenAnzahlBezahlt { get => Get<short?>("CompensatedRehearselDays"); set => Set("CompensatedRehearselDays", value); }
        public short? VstAnzahl { get => Get<short?>("ProjectedPerformanceCount"); set => Set("ProjectedPerformanceCount", value); }

        /// <summary>The engagement's period; an empty start or end is open.</summary>
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");
        public DatePeriod DatePeriod => DatePeriod.GetDatePeriodFromDateTimePeriod(Period);

        public ts_DataContract Contract
        {
            get => new ts_DataContract_C(Connection ?? ts_evt.aktConnection, ContractId).Find(_ => true);
            set => ContractId = value.ContractId;
        }

        public ts_DataRole Role
        {
            get => RoleId is int id ? new ts_DataRole_C(Connection ?? ts_evt.aktConnection, id).Find(_ => true) : null;
            set => RoleId = value?.RoleId;
        }

        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);

        /// <summary>The production engaged for: the engagement's own, otherwise its role's.</summary>
        public ts_DataProduction GetProduction() => Production ?? Role?.Production;
        public ts_DataProduction EffectiveProduction => GetProduction();

        /// <summary>The role's name; the production's title for an engagement without role.</summary>
        public string Name => Role?.Name ?? Production?.Title;

        public ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);

        /// <summary>The cost unit costs of the engagement are booked on: its own, otherwise its contract's, when bookable in the period.</summary>
        public ts_DataCostUnit GetEffectivCostUnit(Zeitraum period)
        {
            var unit = CostUnit ?? Contract?.CostUnit;
            return unit != null && unit.BookablePeriod.OverlapsWith(period) ? unit : null;
        }

        public override string ToString() => Name;
    }
}
