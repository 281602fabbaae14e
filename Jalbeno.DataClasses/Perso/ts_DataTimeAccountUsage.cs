using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// How a contract's time account is put out (table TimeAccountUsages): its output behaviour and the value from which
    /// the account's month value is paid out. The table holds only the contract and the account; the behaviour and the
    /// threshold are read where stored and are none (0) otherwise.
    /// </summary>
    [ts_Table("TimeAccountUsageId", "TimeAccountUsages", "TimeAccountUsage")]
    public class ts_DataTimeAccountUsage : ts_DataBase
    {
        public int TimeAccountUsageId => Get<int>("TimeAccountUsageId");
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public TimeAccountOutputBehavior OutputBehavior { get => Get<TimeAccountOutputBehavior>("OutputBehavior"); set => Set("OutputBehavior", value); }
        /// <summary>The value (hours) above which the month value is paid out; null: all of it.</summary>
        public double? PayFrom { get => Get<double?>("PayFrom"); set => Set("PayFrom", value); }

        public ts_DataTimeAccount TimeAccount => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);

        /// <summary>The part of the value the rule pays out: what lies above PayFrom (all of a positive value without one).</summary>
        public double GetRuleResult(double value)
        {
            var from = PayFrom.GetValueOrDefault();
            return value > from ? value - from : 0;
        }

        /// <summary>The part of the value that stays after the rule's payout.</summary>
        public double GetOutput(double value) => value - GetRuleResult(value);

        public override string ToString() => PayFrom.HasValue ? $"{OutputBehavior} > {PayFrom}" : OutputBehavior.ToString();
    }
}
