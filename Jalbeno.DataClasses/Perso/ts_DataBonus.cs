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
        public CostUnitAssignableMode IsCostUnitAssignable { get => Get<CostUnitAssignableMode>("IsCostUnitAsignable"); set => Set("IsCostUnitAsignable", value); }
        public bool IsPresenceBonus { get => Get<bool?>("IsPresenceBonus") ?? false; set => Set("IsPresenceBonus", value); }
        public int Module { get => Get<int>("Module"); set => Set("Module", value); }
        public float Multiplier { get => Get<float>("Multiplier"); set => Set("Multiplier", value); }
        public bool IsDayFeeMultiplier { get => Get<bool>("IsDayFeeMultiplier"); set => Set("IsDayFeeMultiplier", value); }
        public int? FixCostUnitId { get => Get<int?>("FixCostUnitId"); set => Set("FixCostUnitId", value); }

        /// <summary>The cost unit the bonus is always booked on, if any.</summary>
        public ts_DataCostUnit FixCostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(FixCostUnitId);

        public override string ToString() => Name;
    }
}
