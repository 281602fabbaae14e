/*
 * Holds a bonus kind as a row read and written by column name, linked through the data cache to a
 * time account and an optional fixed cost unit. Its default amounts are loaded once and kept in a
 * field. Lookups keep the amounts whose period contains the date and whose percentage bound the
 * working percentage reaches, and return the one with the highest bound. For an activity, filtered
 * amounts that match it win, and the unfiltered ones are used only when none of those is valid.
 */
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A kind of bonus booked on duty-roster days, counted on a time account (table Bonuses).</summary>
    [ts_Table("BonusId", "Bonuses", "Bonus")]
    public class ts_DataBonus : ts_DataBase
    {
        /// <summary>Whether a bonus entry may be booked on a cost unit (Bonuses.IsCostUnitAsignable).</summary>
        public enum CostUnitAssignableMode
        {
            NotAssignable = 0,
            /// <summary>
            /// Never is another name for NotAssignable: both are 0, so they compare equal.
            /// </summary>
            Never = NotAssignable,
            Assignable = 1,
        }

        public int BonusId => Get<int>("BonusId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName => Name;
        public string LongName { get => Get<string>("LongName"); set => Set("LongName", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Unit { get => Get<string>("Unit"); set => Set("Unit", value); }
        public short? Sort { get => Get<short?>("Sort"); set => Set("Sort", value); }
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        /// <summary>
        /// The stored column keeps its own spelling, which differs from the property's name.
        /// </summary>
        public CostUnitAssignableMode IsCostUnitAssignable { get => Get<CostUnitAssignableMode>("IsCostUnitAsignable"); set => Set("IsCostUnitAsignable", value); }
        /// <summary>
        /// A null in the column reads as false.
        /// </summary>
        public bool IsPresenceBonus { get => Get<bool?>("IsPresenceBonus") ?? false; set => Set("IsPresenceBonus", value); }
        public int Module { get => Get<int>("Module"); set => Set("Module", value); }
        public float Multiplier { get => Get<float>("Multiplier"); set => Set("Multiplier", value); }
        public bool IsDayFeeMultiplier { get => Get<bool>("IsDayFeeMultiplier"); set => Set("IsDayFeeMultiplier", value); }
        public int? FixCostUnitId { get => Get<int?>("FixCostUnitId"); set => Set("FixCostUnitId", value); }

        /// <summary>The cost unit the bonus is always booked on, if any.</summary>
        public ts_DataCostUnit FixCostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(FixCostUnitId);

        public override string ToString() => Name;

        public Jalbeno.DataClasses.Dispo.CostUnitType? FixCostUnitType { get => Get<Jalbeno.DataClasses.Dispo.CostUnitType?>("FixCostUnitType"); set => Set("FixCostUnitType", value); }
        public ts_DataTimeAccount Account => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);

        private System.Collections.Generic.List<ts_DataBonusDefaultAmount> m_defaultAmounts;
        /// <summary>
        /// Filled on first read and then kept: a new row starts with an empty list, and a stored
        /// one reads its amounts over its own connection, else the current one.
        /// </summary>
        public System.Collections.Generic.IList<ts_DataBonusDefaultAmount> DefaultAmounts => m_defaultAmounts ??= IsNew ? new System.Collections.Generic.List<ts_DataBonusDefaultAmount>()
            : new ts_DataBonusDefaultAmount_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The default amount valid on the day for the working percentage (the one with the highest percentage bound reached); 0 without one.</summary>
        public double GetDefaultAmountForDate(System.DateTime date, double workingPercent)
            => BestAmount(DefaultAmounts.Where(n => !n.HasFilter), date, workingPercent);

        /// <summary>As GetDefaultAmountForDate on the activity's day; amounts for the activity's kind come before general ones.</summary>
        public double GetDefaultAmountForActivity(Jalbeno.DataClasses.Dispo.ts_DataActivity activity, double workingPercent)
        {
            // Validity is checked here as well, so a matching filter whose amounts are out of
            // period or above the percentage gives an empty list and the general amounts are used
            // instead.
            var matching = DefaultAmounts.Where(n => n.HasFilter && n.Filter.CheckActivityRule(activity) && Valid(n, activity.Date, workingPercent)).ToList();
            return matching.Count > 0 ? BestAmount(matching, activity.Date, workingPercent) : GetDefaultAmountForDate(activity.Date, workingPercent);
        }

        /// <summary>
        /// A null bound counts as 0 and holds for any percentage from 0 on; with bound 50, a
        /// working percentage of 40 fails.
        /// </summary>
        private static bool Valid(ts_DataBonusDefaultAmount n, System.DateTime date, double workingPercent)
            => n.ValidPeriod.ContainsDate(date) && (n.ValidFromPercent ?? 0) <= workingPercent;

        /// <summary>
        /// Example: amounts 10.0 from 0 % and 15.0 from 50 %; at 60 % both hold and the 50 % one
        /// gives 15.0; at 40 % the result is 10.0; with none valid, FirstOrDefault gives 0. Equal
        /// bounds keep their list order.
        /// </summary>
        private static double BestAmount(System.Collections.Generic.IEnumerable<ts_DataBonusDefaultAmount> amounts, System.DateTime date, double workingPercent)
            => amounts.Where(n => Valid(n, date, workingPercent)).OrderByDescending(n => n.ValidFromPercent ?? 0).Select(n => n.DefaultAmount).FirstOrDefault();

        /// <summary>The bonus replaces the contract's fee for the activity.</summary>
        public bool ReplacedContractFee { get => Get<bool>("ReplacedContractFee"); set => Set("ReplacedContractFee", value); }
    }
}
