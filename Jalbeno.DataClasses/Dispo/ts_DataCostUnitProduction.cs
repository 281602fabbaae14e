/*
 * Row of CostUnitProductions tying one cost unit to one production; the two object properties read
 * through the data cache by id and, when set, write back only the id.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The link of a cost unit to a production it belongs to (table CostUnitProductions).</summary>
    [ts_Table("CostUnitProductionId", "CostUnitProductions", "CostUnitProduction")]
    public class ts_DataCostUnitProduction : ts_DataBase
    {
        public int CostUnitProductionId => Get<int>("CostUnitProductionId");
        public int CostUnitId { get => Get<int>("CostUnitId"); set => Set("CostUnitId", value); }
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }

        public ts_DataProduction Production
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
            // Only the id is stored; assigning null throws when ProductionId is read from it.
            set => ProductionId = value.ProductionId;
        }

        public ts_DataCostUnit CostUnit
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);
            // As with Production, only CostUnitId is stored.
            set => CostUnitId = value.CostUnitId;
        }
    }
}
