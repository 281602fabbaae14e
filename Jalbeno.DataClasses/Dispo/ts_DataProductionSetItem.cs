/*
 * Links one production to one production set. Both ends are looked up in the data cache by their
 * keys.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A production in a production set (table ProductionSetItems).</summary>
    [ts_Table("ProductionSetItemId", "ProductionSetItems", "ProductionSetItem")]
    public class ts_DataProductionSetItem : ts_DataBase
    {
        /// <summary>
        /// Primary key; read only.
        /// </summary>
        public int ProductionSetItemId => Get<int>("ProductionSetItemId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int ProductionSetId { get => Get<int>("ProductionSetId"); set => Set("ProductionSetId", value); }
        /// <summary>
        /// Resolved again on each read from ProductionSetId, so changing the key changes the set
        /// returned.
        /// </summary>
        public ts_DataProductionSet ProductionSet => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionSet_C, ts_DataProductionSet>(ProductionSetId);
        /// <summary>
        /// Resolved again on each read from ProductionId.
        /// </summary>
        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
    }
}
