/*
 * Maps a cost-type row to typed properties by column name, with the category read as an enum and
 * the name used as display text.
 */
namespace Jalbeno.DataClasses.CostManagement
{
    /// <summary>A cost type (table CostTypes): costs of persons, of material, or maturities of contracts.</summary>
    [ts_Table("CostTypeId", "CostTypes", "CostType")]
    public class ts_DataCostTypes : ts_DataBase
    {
        /// <summary>
        /// The values are given explicit numbers, so the enum does not depend on member order.
        /// </summary>
        public enum CostTypeCategories
        {
            Person = 0,
            Material = 1,
            Maturity = 2,
        }

        public int CostTypeId => Get<int>("CostTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public CostTypeCategories CostTypeCategory { get => Get<CostTypeCategories>("CostTypeCategory"); set => Set("CostTypeCategory", value); }
        public string ExportCode { get => Get<string>("ExportCode"); set => Set("ExportCode", value); }
        /// <summary>
        /// Nullable, so an unset value stays distinguishable from an explicit false.
        /// </summary>
        public bool? IsCostUnitRequired { get => Get<bool?>("IsCostUnitRequired"); set => Set("IsCostUnitRequired", value); }

        /// <summary>
        /// Returns Name as stored, which may be null.
        /// </summary>
        public override string ToString() => Name;
    }
}
