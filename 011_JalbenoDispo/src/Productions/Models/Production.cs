using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Productions.Models
{
    /// <summary>
    /// Contains the data of one production with the calculated fees and costs
    /// </summary>
    public class Production
    {
        /// <summary>
        /// The production whose roles and costs are listed; Season and Title come from here.
        /// </summary>
        readonly ts_DataProduction m_production;
        /// <summary>
        /// Activities are counted for this production, not m_production, when no expected count is
        /// set.
        /// </summary>
        readonly ts_DataProduction m_mainProduction;
        /// <summary>
        /// May be null; then the performance count is always taken from the activities in the
        /// season period.
        /// </summary>
        readonly ts_DataProductionInSeason m_prodSeasons;
        readonly IEnumerable<ts_DataOwnerGroup> m_groups;
        /// <summary>
        /// Cached result of the activity count so the query runs at most once per instance.
        /// </summary>
        private int m_calculatedPerfCount;
        private bool m_perfCountAlreadyCalculated;

        /// <summary>
        /// Creates the fee lists with all defined roles
        /// </summary>
        private void CreateFeeLists([NotNull] ts_DataProduction production, [NotNull] ts_DataSeason season, ProductionCostFilter filter, [NotNull] IList<ts_DataActivity> performances)
        {
            // Without either fee flag no fee list is added, so Fees stays as it is.
            if (!filter.ShowPerformanceFees && !filter.ShowProductionFees)
            {
                return;
            }

            // Only roles of this production whose type is shown in the budget and whose owner
            // group is one of m_groups.
            var prodRoles = production.Roles.Where(r => r.ProductionId == production.ProductionId
                && r.RoleType.ShowEmptyInBudget
                && r.OwnerGroup.EqualsAny(m_groups)).ToList();

            var prodFeeRoles = prodRoles.Where(role => role.IsProductionTeam).OrderBy(role => role.Pos).ToList(); // we assume that all production specific roles are assigned to this production
            // Every remaining role is a performance fee role, so each filtered role lands in
            // exactly one of the two lists.
            var perfFeeRoles = prodRoles.Except(prodFeeRoles).OrderBy(role => role.Pos);

            if (filter.ShowProductionFees)
            {
                // Production fees come first when both are shown; the order of Fees follows these
                // checks.
                Fees.Add(new ProductionFees(prodFeeRoles.ToList(), season, Resources.Production_TitleProductionFees, performances, m_groups, filter.ShowGuestNN));
            }

            if (filter.ShowPerformanceFees)
            {
                Fees.Add(new ProductionFees(perfFeeRoles.ToList(), season, Resources.Production_TitlePerformanceFees, performances, m_groups, filter.ShowGuestNN));
            }
        }

        /// <summary>
        /// Creates the cost lists with all defined roles
        /// </summary>
        private void CreateCostLists(ts_DataProduction production, ProductionCostFilter filter)
        {
            // No cost type list is loaded when none of the four cost or income flags is set.
            if (!filter.ShowPerformanceIncomes && !filter.ShowProductionincomes && !filter.ShowPerformanceCosts && !filter.ShowProductionCosts)
            {
                return;
            }

            var costTypes = ts_evt.DataCache.GetMasterDataList<ts_DataProductionCostType_C, ts_DataProductionCostType>();

            if (filter.ShowProductionCosts)
            {
                // Each list takes cost types of one combination of per production or per
                // performance and cost or income, so a type appears in at most one list.
                Costs.Add(new ProductionCosts(this, costTypes.Where(ct => ct.ProPerformance == CostsPer.PerProduction
                        && ct.CostOrIncome == CostIncome.Cost), Resources.Production_TitleFixCosts, production));
            }

            if (filter.ShowPerformanceCosts)
            {
                Costs.Add(new ProductionCosts(this, costTypes.Where(ct => ct.ProPerformance == CostsPer.PerPerformance
                        && ct.CostOrIncome == CostIncome.Cost), Resources.Production_TitlePerCosts, production));
            }

            if (filter.ShowProductionincomes)
            {
                Costs.Add(new ProductionCosts(this, costTypes.Where(ct => ct.ProPerformance == CostsPer.PerProduction
                        && ct.CostOrIncome == CostIncome.Income), Resources.Production_TitleFixIncome, production));
            }

            if (filter.ShowPerformanceIncomes)
            {
                Costs.Add(new ProductionCosts(this, costTypes.Where(ct => ct.ProPerformance == CostsPer.PerPerformance 
                        && ct.CostOrIncome == CostIncome.Income), Resources.Production_TitlePerIncome, production));
            }
        }

        /// <summary>
        /// The amount of performance of this production
        /// </summary>
        public int PerformanceCount
        {
            // An expected count above zero wins over the counted activities; zero or less falls
            // back to counting.
            get
            {
                // calculated by season's expected performances count
                if (m_prodSeasons != null && m_prodSeasons.ExpectedPerformanceCount > 0)
                {
                    return m_prodSeasons.ExpectedPerformanceCount;
                }

                // The cached count is never refreshed, so activities added later are not seen by
                // this instance.
                if (!m_perfCountAlreadyCalculated)
                {
                    // calculated by including period range, filtered for performance activities
                    var types = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(at => at.IsPerformance);
                    // Counts performance type activities in the season period, with parent and
                    // child productions left out.
                    m_calculatedPerfCount = new ts_DataActivity_C(ts_evt.aktConnection,
                                                                  new ActivityFilter(Season.Period)
                                                                      {
                                                                          Production = m_mainProduction,
                                                                          Categories = types,
                                                                          IncludeParentChildProductions = false
                                                                      }).Count;
                    m_perfCountAlreadyCalculated = true;
                }
                return m_calculatedPerfCount;
            }
        }


        /// <summary>
        /// The total fee amount of all fees
        /// </summary>
        public double PerformanceTotalFee => Fees.Sum(f => f.PerformanceTotalFee) + Costs.Sum(f => f.PerformanceTotalFee);
        /// <summary>
        /// The total fee amount of all rehearsal fees
        /// </summary>
        public double RehearsalTotalFee => Fees.Sum(f => f.RehearsalTotalFee) + Costs.Sum(f => f.RehearsalTotalFee);
        /// <summary>
        /// The total amount of dues of all fees
        /// </summary>
        public double Dues => Fees.Sum(f => f.Dues) + Costs.Sum(c => c.Dues);
        /// <summary>
        /// The total amount of agencies of all fees
        /// </summary>
        public double Agency => Fees.Sum(f => f.Agency) + Costs.Sum(c => c.Agency);
        /// <summary>
        /// The total amount of all fees
        /// </summary>
        public double Total => Fees.Sum(f => f.Total) + Costs.Sum(c => c.Total);

        /// <summary>
        /// The total amount of all fees if the role is fixed
        /// </summary>
        public double TotalPlan => Fees.Sum(f => f.Plan) + Costs.Sum(c => c.TotalPlan);
        /// <summary>
        /// Returns the difference between the Total and TotalPlan value
        /// </summary>
        public double TotalDiff => Total - TotalPlan;

        /// <summary>
        /// List with all defices fees
        /// </summary>
        public List<ProductionFees> Fees { get; private set; }

        /// <summary>
        /// List with all defined costs
        /// </summary>
        public List<ProductionCosts> Costs { get; private set; }

        /// <summary>
        /// The title of the production
        /// </summary>
        public string Title => m_production.Title;

        /// <summary>
        /// List with the performance count of all season weeks
        /// </summary>
        public Dictionary<Tuple<int, int>, int> PerformanceCounts { get; private set; }

        /// <summary>
        /// The season of the production
        /// </summary>
        public ts_DataSeason Season { get; }
    }
}
