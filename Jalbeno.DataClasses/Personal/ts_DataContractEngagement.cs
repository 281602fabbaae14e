using System;
using System.Linq;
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
        public int ProbenAnzahlBezahlt { get => Get<short?>("CompensatedRehearselDays") ?? 0; set => Set("CompensatedRehearselDays", (short)value); }
        public short? VstAnzahl { get => Get<short?>("ProjectedPerformanceCount"); set => Set("ProjectedPerformanceCount", value); }

        /// <summary>The engagement's period; an empty start or end is open.</summary>
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");
        public DatePeriod DatePeriod => DatePeriod.GetDatePeriodFromDateTimePeriod(Period);

        public ts_DataContract Contract
        {
            get => ts_evt.DataCache.GetLoadedRow<ts_DataContract_C, ts_DataContract>(Connection, ContractId);
            set => ContractId = value.ContractId;
        }

        public ts_DataRole Role
        {
            get => RoleId is int id ? ts_evt.DataCache.GetLoadedRow<ts_DataRole_C, ts_DataRole>(Connection, id) : null;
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

        private System.Collections.Generic.IList<ts_DataContractSalaryRules> m_salaryRules;
        /// <summary>The salary rules of this engagement, read on first use.</summary>
        public System.Collections.Generic.IList<ts_DataContractSalaryRules> ContractSalaryRules => m_salaryRules ??= IsNew ? new System.Collections.Generic.List<ts_DataContractSalaryRules>()
            : new ts_DataContractSalaryRules_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The engagement's rule of the cost type (and unit, when given): the one in force today, else the first.</summary>
        private ts_DataContractSalaryRules GetFeeRule(MaturityCostType costType, eVAbrechnung? feeUnit)
        {
            var rules = ContractSalaryRules.Where(n => n.HasSalary && n.CostType == costType && (feeUnit == null || n.SalaryPro == feeUnit))
                .OrderBy(n => n.StartDate ?? DateTime.MinValue).ToList();
            return rules.FirstOrDefault(n => n.EffectivPeriod.ContainsDate(DateTime.Today)) ?? rules.FirstOrDefault();
        }

        /// <summary>The fee of the cost type (of that unit, when given); in the contract's currency unless inContractCurrency is false. 0 without such a rule.</summary>
        public double GetFee(MaturityCostType costType, bool inContractCurrency = true, eVAbrechnung? feeUnit = null)
        {
            var value = GetFeeRule(costType, feeUnit)?.SalaryValue ?? 0;
            return inContractCurrency ? value * (Contract?.CurrencyRate ?? 1) : value;
        }

        /// <summary>What the fee of the cost type is paid per; null without such a rule.</summary>
        public eVAbrechnung? GetFeeUnit(MaturityCostType costType) => GetFeeRule(costType, null)?.SalaryPro;

        internal void SetContractSalaryRules(System.Collections.Generic.IList<ts_DataContractSalaryRules> rules) => m_salaryRules = rules;

        /// <summary>How many rehearsals one performance pays for (they are not paid separately).</summary>
        public int RehearsalsCompensatedByPerformance { get => Get<int>("RehearsalsCompensatedByPerformance"); set => Set("RehearsalsCompensatedByPerformance", value); }

        public string GetPrittyPeriod() => Period.PrettyPrint(string.Empty);

        /// <summary>
        /// The day fee of the contract on the day, from its salary rules (and its engagements') in force then: a daily
        /// amount, else a monthly one spread over the month's days, else the daily rate of the rule's salary level; 0 without one.
        /// </summary>
        public static double GetDayFeeByDate(ts_DataContract contract, DateTime date)
        {
            if (contract == null) return 0;
            var rules = contract.ContractSalaryRules.Concat(contract.ContractEngagements.SelectMany(n => n.ContractSalaryRules))
                .Where(n => !n.IsFee && n.EffectivPeriod.ContainsDate(date)).ToList();
            var daily = rules.FirstOrDefault(n => n.HasSalary && n.SalaryPro == eVAbrechnung.Daily);
            if (daily != null) return daily.SalaryValue.Value;
            var monthly = rules.FirstOrDefault(n => n.HasSalary && n.SalaryPro == eVAbrechnung.Month);
            if (monthly != null) return Math.Round(monthly.SalaryValue.Value / DateTime.DaysInMonth(date.Year, date.Month), 2);
            return rules.Where(n => n.SalaryLevel != null).Select(n => n.SalaryLevel.GetSalaryLevelDataByDate(date)).FirstOrDefault(n => n != null)?.DailyRate ?? 0;
        }

        /// <summary>The budgeted costs of the engagement (ProductionCosts booked on it).</summary>
        public System.Collections.Generic.IList<ts_DataProductionCosts> Budget => IsNew ? null : new ts_DataProductionCosts_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The role (with its production) or the production the engagement is for.</summary>
        public string DisplayValue => Role != null && GetProduction() != null ? $"{Role.Name} ({GetProduction().Title})" : Name;
    }
}
