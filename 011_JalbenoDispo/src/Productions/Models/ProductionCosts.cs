/*
 * Groups one category's cost entries, one ProductionCost per given cost type, and adds up their
 * performance totals, plan values and differences. Rehearsal fee, dues and agency are zero, so
 * Production can sum these lists alongside its fee lists.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Dispo.Productions.Models
{
   /// <summary>
    /// Costs of one category
    /// </summary>
    public class ProductionCosts
    {
        /// <summary>
        /// One entry per cost type, in the order given.
        /// </summary>
        public ProductionCosts(Production production, IEnumerable<ts_DataProductionCostType> costTypes, string title, ts_DataProduction dataProduction)
        {
            // The cost types are enumerated once here, and an empty sequence leaves every sum at
            // zero.
            CostsProduction = costTypes.Select(ct => new ProductionCost(ct, production, dataProduction)).ToList();
            Title = title;
        }

        public IList<ProductionCost> CostsProduction { get; private set; }

        public double PerformanceTotalFee => CostsProduction.Sum(f => f.PerformanceTotalFee);
        public double RehearsalTotalFee => 0;
        public double Dues => 0;
        public int Agency => 0;
        /// <summary>
        /// This is the same as PerformanceTotalFee because the other amounts are zero.
        /// </summary>
        public double Total => CostsProduction.Sum(f => f.PerformanceTotalFee);

        /// <summary>
        /// Entries without a calculation value count as 0. For example, plans of 100 and none give
        /// 100.
        /// </summary>
        public double TotalPlan => CostsProduction.Sum(f => f.PerformanceTotalCalculationValue ?? 0);
        public double TotalDiff => CostsProduction.Sum(f => f.Diff);
        public string Title { get; private set; }
    }
}
