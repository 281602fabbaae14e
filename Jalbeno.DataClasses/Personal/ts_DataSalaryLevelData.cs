using System;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The rates of a salary level for a period (table SalaryLevelData); an empty start or end is open.</summary>
    [ts_Table("SalaryLevelDataId", "SalaryLevelData")]
    public class ts_DataSalaryLevelData : ts_DataBase
    {
        public int SalaryLevelDataId => Get<int>("SalaryLevelDataId");
        public int SalaryLevelId { get => Get<int>("SalaryLevelId"); set => Set("SalaryLevelId", value); }
        public DateTime? ValidFrom { get => Get<DateTime?>("ValidFrom"); set => Set("ValidFrom", value?.Date); }
        public DateTime? ValidTo { get => Get<DateTime?>("ValidTo"); set => Set("ValidTo", value?.Date); }
        public double HourlyRate { get => Get<double>("HourlyRate"); set => Set("HourlyRate", value); }
        public double DailyRate { get => Get<double>("DailyRate"); set => Set("DailyRate", value); }
        public double MonthlyRate { get => Get<double>("MonthlyRate"); set => Set("MonthlyRate", value); }
        public double ServiceRate { get => Get<double>("ServiceRate"); set => Set("ServiceRate", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public Zeitraum ValidPeriod => GetPeriod("ValidFrom", "ValidTo");

        private FeeRuleSettings m_feeRuleSettings;
        /// <summary>The fee rules of the rates (SalaryLevelData.FeeRuleSettings, stored as XML).</summary>
        public FeeRuleSettings FeeRuleSettings
        {
            get => m_feeRuleSettings ??= FeeRuleSettings.Parse(Get<string>("FeeRuleSettings"));
            set { m_feeRuleSettings = value; Set("FeeRuleSettings", value?.Serialize()); }
        }

        /// <summary>Whether one of the fee rules pays by a number of activities.</summary>
        public bool HasFeeRuleByActivityCount => FeeRuleSettings.FeeRules.Any(n => n.ActivityCount.HasValue);
    }
}
