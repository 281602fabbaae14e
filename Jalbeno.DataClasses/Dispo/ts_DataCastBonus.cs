/*
 * A cast bonus row whose properties read and write named columns. Its cast, bonus and budget item
 * are looked up by their key columns. The budget item can only be read, not assigned.
 */
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A bonus paid for one cast (table CastBonus).</summary>
    [ts_Table("CastBonusId", "CastBonus", "CastBonuses")]
    public class ts_DataCastBonus : ts_DataBase
    {
        public int CastBonusId => Get<int>("CastBonusId");
        public int CastId { get => Get<int>("CastId"); set => Set("CastId", value); }
        public int BonusId { get => Get<int>("BonusId"); set => Set("BonusId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>
        /// Read as a double but stored as a decimal, so a NaN, an infinity or a value beyond
        /// decimal range makes the conversion throw an OverflowException.
        /// </summary>
        public double BonusValue { get => Get<double>("BonusValue"); set => Set("BonusValue", (decimal)value); }
        public int? BudgetItemId { get => Get<int?>("BudgetItemId"); set => Set("BudgetItemId", value); }

        /// <summary>
        /// Assigning null stores key 0 instead of throwing. The cast comes from the loaded rows of
        /// this row's connection, while the bonus comes from the cache by key.
        /// </summary>
        public ts_DataCast Cast { get => ts_evt.DataCache.GetLoadedRow<ts_DataCast_C, ts_DataCast>(Connection, CastId); set => CastId = value?.CastId ?? 0; }
        public ts_DataBonus Bonus { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBonus_C, ts_DataBonus>(BonusId); set => BonusId = value?.BonusId ?? 0; }
        public ts_DataBudgetItem BudgetItem => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBudgetItem_C, ts_DataBudgetItem>(BudgetItemId);
    }
}
