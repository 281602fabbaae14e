using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A cost or income of a production for a cost type: planned and calculated amount (table ProductionCosts).</summary>
    [ts_Table("ProductionCostId", "ProductionCosts", "ProductionCost")]
    public class ts_DataProductionCosts : ts_DataBase
    {
        public int ProductionCostId => Get<int>("ProductionCostId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int ProductionCostTypeId { get => Get<int>("ProductionCostTypeId"); set => Set("ProductionCostTypeId", value); }
        /// <summary>The projected amount; 0 when none is entered (the callers sum it).</summary>
        public double ProjectedCosts { get => Get<double?>("ProjectedCosts") ?? 0; set => Set("ProjectedCosts", (decimal)value); }
        public double? CalculationValue { get => Get<double?>("CalculationValue"); set => Set("CalculationValue", value.HasValue ? (decimal?)value.Value : null); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        /// <summary>The cost type.</summary>
        public ts_DataProductionCostType Cost
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionCostType_C, ts_DataProductionCostType>(ProductionCostTypeId);
            set => ProductionCostTypeId = value.ProductionCostTypeId;
        }
        public ts_DataProduction Production
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
            set => ProductionId = value.ProductionId;
        }
        /// <summary>The day the amount is calculated for.</summary>
        public System.DateTime? CalculationDate { get => Get<System.DateTime?>("CalculationDate"); set => Set("CalculationDate", value); }
        /// <summary>The last day the amount applies (open when null).</summary>
        public System.DateTime? End { get => Get<System.DateTime?>("End"); set => Set("End", value); }
        /// <summary>From the calculation day to the last day; open sides are unbounded.</summary>
        public Jalbeno.Framework.Tools.Zeitraum Period => GetPeriod("CalculationDate", "End");
    }
}
