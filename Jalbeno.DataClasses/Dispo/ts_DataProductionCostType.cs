/*
 * Row of table ProductionCostTypes holding a name, whether the type is a cost or an income,
 * whether it is charged per performance, and an optional CostTypeId.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A kind of production cost or income, charged per production or per performance (table ProductionCostTypes).</summary>
    [ts_Table("ProductionCostTypeId", "ProductionCostTypes", "ProductionCostType")]
    public class ts_DataProductionCostType : ts_DataBase
    {
        public int ProductionCostTypeId => Get<int>("ProductionCostTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>
        /// The column is a short; reads cast it to CostTypes and writes cast back, so an undefined
        /// stored number still comes through as that number.
        /// </summary>
        public CostTypes IsIncome { get => (CostTypes)Get<short>("IsIncome"); set => Set("IsIncome", (short)value); }
        /// <summary>
        /// Views the same column as CostIncome; both casts go by number, so each CostIncome member
        /// maps to the CostTypes member of equal value.
        /// </summary>
        public CostIncome CostOrIncome { get => (CostIncome)IsIncome; set => IsIncome = (CostTypes)value; }
        /// <summary>
        /// Writes store the enum as a byte.
        /// </summary>
        public CostsPer ProPerformance { get => Get<CostsPer>("IsProPerformance"); set => Set("IsProPerformance", (byte)value); }
        public int? CostTypeId { get => Get<int?>("CostTypeId"); set => Set("CostTypeId", value); }

        public override string ToString() => Name;
    }
}
