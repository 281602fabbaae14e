using System;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The default amount of a bonus over a period, from a working percentage on, optionally for some activities only (table BonusDefaultAmounts).</summary>
    [ts_Table("BonusDefaultAmountId", "BonusDefaultAmounts", "BonusDefaultAmount")]
    public class ts_DataBonusDefaultAmount : ts_DataBase
    {
        private FeeRuleSettings m_filter;

        public int BonusDefaultAmountId => Get<int>("BonusDefaultAmountId");
        public int BonusId { get => Get<int>("BonusId"); set => Set("BonusId", value); }
        public Zeitraum ValidPeriod => GetPeriod("ValidFrom", "ValidTo");
        /// <summary>The working percentage from which on the amount holds (null: any).</summary>
        public double? ValidFromPercent { get => Get<double?>("ValidFromPercent"); set => Set("ValidFromPercent", value.HasValue ? (decimal?)value.Value : null); }
        public double DefaultAmount { get => Get<double>("DefaultAmount"); set => Set("DefaultAmount", value); }
        public bool HasFilter => !string.IsNullOrEmpty(Get<string>("FilterSettings"));
        /// <summary>The activities the amount is for (FilterSettings; none: all).</summary>
        public FeeRuleSettings Filter => m_filter ??= FeeRuleSettings.Parse(Get<string>("FilterSettings"));
    }
}
