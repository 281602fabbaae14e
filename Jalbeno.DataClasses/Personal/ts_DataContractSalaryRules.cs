using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.TimeAccountSettings;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A salary rule of a contract, or of one of its engagements (table ContractSalaryRules): an amount per unit (or a
    /// salary level) booked on a fee-and-salary time account over an optional period; the account's settings say which
    /// kind of cost it is.
    /// </summary>
    [ts_Table("ContractSalaryRuleId", "ContractSalaryRules", "ContractSalaryRule")]
    public class ts_DataContractSalaryRules : ts_DataBase
    {
        public int ContractSalaryRuleId => Get<int>("ContractSalaryRuleId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        /// <summary>Null: the rule holds for the whole contract.</summary>
        public int? ContractEngagementId { get => Get<int?>("ContractEngagementId"); set => Set("ContractEngagementId", value); }
        public int AccountId { get => Get<int>("AccountId"); set => Set("AccountId", value); }
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value.HasValue ? DateOnly.FromDateTime(value.Value) : null); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value.HasValue ? DateOnly.FromDateTime(value.Value) : null); }
        /// <summary>How many activities are not paid (the first ones; a limit rule pays from the next one on).</summary>
        public int NumberUnpaid { get => Get<int>("NumberUnpaid"); set => Set("NumberUnpaid", (byte)value); }
        /// <summary>What the amount is paid per.</summary>
        public ts_DataContractEngagement.eVAbrechnung? SalaryPro { get => Get<ts_DataContractEngagement.eVAbrechnung?>("SalaryPro"); set => Set("SalaryPro", value.HasValue ? (short?)value.Value : null); }
        public double? SalaryValue { get => Get<double?>("SalaryValue"); set => Set("SalaryValue", value.HasValue ? (decimal?)value.Value : null); }
        /// <summary>Only calculated (for budgets), not paid.</summary>
        public bool IsCalculatory { get => Get<bool>("IsCalculatory"); set => Set("IsCalculatory", value); }
        public int? SalaryLevelId { get => Get<int?>("SalaryLevelId"); set => Set("SalaryLevelId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public ts_DataContract Contract => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);
        private ts_DataContractEngagement m_engagement;
        public ts_DataContractEngagement ContractEngagement => ContractEngagementId is not int id ? null
            : m_engagement?.ContractEngagementId == id ? m_engagement : m_engagement = ts_evt.DataCache.GetLoadedRow<ts_DataContractEngagement_C, ts_DataContractEngagement>(Connection, id);
        public ts_DataTimeAccount Account => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(AccountId);
        public ts_DataSalaryLevel SalaryLevel => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSalaryLevel_C, ts_DataSalaryLevel>(SalaryLevelId);

        /// <summary>The rule's own period (open sides are open).</summary>
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");

        /// <summary>The period the rule is in force: its own period within the engagement's (or, for a contract rule, the contract's).</summary>
        public Zeitraum EffectivPeriod
        {
            get
            {
                var own = Period;
                var outer = ContractEngagement?.Period ?? Contract?.Period ?? own;
                var start = own.Start > outer.Start ? own.Start : outer.Start;
                var end = own.End < outer.End ? own.End : outer.End;
                return new Zeitraum(start, end);
            }
        }

        public DatePeriod DatePeriod => DatePeriod.GetDatePeriodFromDateTimePeriod(EffectivPeriod);

        private FeeAndSalarySettings AccountSettings => Account?.Settings as FeeAndSalarySettings;

        /// <summary>The kind of cost the rule books, from its account's settings (a salary without such settings).</summary>
        public MaturityCostType CostType => AccountSettings?.MaturityCostType ?? MaturityCostType.Salary;

        /// <summary>The activity types the rule pays for, from its account's settings (all types when it names none).</summary>
        public IList<ts_DataActivityType> ActivityTypes => AccountSettings?.ActivityTypes ?? ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>();

        /// <summary>An amount and its unit are given.</summary>
        public bool HasSalary => SalaryValue.HasValue && SalaryPro.HasValue;
        public bool HasSalaryOrSalaryLevel => HasSalary || SalaryLevelId.HasValue;

        /// <summary>The rule pays fees (for activities), not a salary.</summary>
        public bool IsFee => CostType != MaturityCostType.Salary && CostType != MaturityCostType.SalaryFee && CostType != MaturityCostType.SalaryHour;

        public string UnitText => GetPaymentTypeText(SalaryPro, CostType);

        /// <summary>The text of what an amount of the cost type is paid per ("per performance", "per month", "lump sum", ...).</summary>
        public static string GetPaymentTypeText(ts_DataContractEngagement.eVAbrechnung? feeUnit, MaturityCostType costType)
        {
            switch (feeUnit)
            {
                case null: return string.Empty;
                case ts_DataContractEngagement.eVAbrechnung.Month: return "per month";
                case ts_DataContractEngagement.eVAbrechnung.LumpSum: return "lump sum";
                case ts_DataContractEngagement.eVAbrechnung.Daily: return "per day";
                case ts_DataContractEngagement.eVAbrechnung.Weekly: return "per week";
                case ts_DataContractEngagement.eVAbrechnung.Stunden: return "per hour";
                case ts_DataContractEngagement.eVAbrechnung.Abwesend: return "per day of absence";
                case ts_DataContractEngagement.eVAbrechnung.DiaetenReise: return "per travel day";
                case ts_DataContractEngagement.eVAbrechnung.RoleSplitAsFee: return "split by role";
            }
            switch (costType)
            {
                case MaturityCostType.Vst:
                case MaturityCostType.NvPerformance:
                case MaturityCostType.NvPerformanceOvernight:
                case MaturityCostType.NvTravelPerformance:
                    return "per performance";
                case MaturityCostType.Probe: return "per rehearsal";
                case MaturityCostType.Cover: return "per cover";
                default: return "per activity";
            }
        }

        public override string ToString() => $"{Account} {SalaryValue} {UnitText}";
    }
}
