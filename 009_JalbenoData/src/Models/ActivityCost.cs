/*
 * Holds one cost line for an activity under a production cost type, with projected costs, actual
 * costs, a calculation value and a note.
 */
namespace Jalbeno.Data.Models {

    public class ActivityCost
    {
        public int ActivityCostId { get; set; }

        public int ProductionCostTypeId { get; set; }

        public int ActivityId { get; set; }

        public decimal? ProjectedCosts { get; set; }

        /// <summary>
        /// ActualCosts is a float while ProjectedCosts and CalculationValue are decimals, so
        /// comparing or summing them needs a conversion.
        /// </summary>
        public float? ActualCosts { get; set; }

        public DateTime Lm { get; set; }

        public int? Um { get; set; }

        public DateTime Lc { get; set; }

        public int? Uc { get; set; }

        public decimal? CalculationValue { get; set; }

        public string? Note { get; set; }

        public virtual Activity Activity { get; set; } = null!;

        public virtual ProductionCostType ProductionCostType { get; set; } = null!;
    }
}
