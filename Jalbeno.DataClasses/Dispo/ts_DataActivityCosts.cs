using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A cost or income of an activity for a cost type: planned and calculated amount (table ActivityCosts).</summary>
    [ts_Table("ActivityCostId", "ActivityCosts", "ActivityCost")]
    public class ts_DataActivityCosts : ts_DataBase
    {
        public int ActivityCostId => Get<int>("ActivityCostId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int ProductionCostTypeId { get => Get<int>("ProductionCostTypeId"); set => Set("ProductionCostTypeId", value); }
        /// <summary>The projected amount; 0 when none is entered (the callers sum it).</summary>
        public double ProjectedCosts { get => Get<double?>("ProjectedCosts") ?? 0; set => Set("ProjectedCosts", (decimal)value); }
        public double? CalculationValue { get => Get<double?>("CalculationValue"); set => Set("CalculationValue", value.HasValue ? (decimal?)value.Value : null); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        /// <summary>The cost type.</summary>
        public ts_DataProductionCostType Cost => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionCostType_C, ts_DataProductionCostType>(ProductionCostTypeId);
    }
}
