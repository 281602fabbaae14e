/*
 * Maps one row of SeatingPlanPriceCategories. Each row links one seating plan to one price
 * category by their keys, under its own key. It has no ToString override.
 */
namespace Jalbeno.DataClasses.Dispo.Ticketing
{
    /// <summary>A price category offered in a seating plan (table SeatingPlanPriceCategories).</summary>
    [ts_Table("SeatingPlanPriceCategoryId", "SeatingPlanPriceCategories", "SeatingPlanPriceCategory")]
    public class ts_DataSeatingPlan_PriceCategory : ts_DataBase
    {
        public int SeatingPlanPriceCategoryId => Get<int>("SeatingPlanPriceCategoryId");
        public int SeatingPlanId { get => Get<int>("SeatingPlanId"); set => Set("SeatingPlanId", value); }
        public int PriceCategoryId { get => Get<int>("PriceCategoryId"); set => Set("PriceCategoryId", value); }
    }
}
