using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Productions.Models
{
    /// <summary>
    /// One production cost entry
    /// </summary>
    public class ProductionCost : IProductionModel
    {
        /// <summary>
        /// Income entries are shown and summed as negative values, for example 500 projected income
        /// becomes -500.
        /// </summary>
        readonly bool m_isIncome;
        readonly bool m_perProd;
        IList<ts_DataProductionCosts> m_costs;

        public ProductionCost(ts_DataProductionCostType costType, Production production, ts_DataProduction dataProduction)
        {
            m_isIncome = costType.CostOrIncome == CostIncome.Income;
            m_perProd = costType.ProPerformance == CostsPer.PerProduction;
            CostType = costType;
            Production = production;
            ProductionData = dataProduction;
            ReloadCosts();
        }

        public void ReloadCosts()
        {
            // Only costs of this cost type whose period overlaps the season period are kept; call
            // again after costs change.
            var all = ProductionData.Costs.Where(c => c.Cost == CostType).ToList();
            m_costs = all.Where(c => Production.Season.Period.OverlapsWith(c.Period)).ToList();
        }

        /// <summary>
        /// The production data entity of this cost entry
        /// </summary>
        public ts_DataProduction ProductionData { get; }

        /// <summary>
        /// The data model of the currently loaded production
        /// </summary>
        public Production Production { get; }

        /// <summary>
        /// The cost data entity of this cost entry
        /// </summary>
        public ts_DataProductionCostType CostType { get; }

        /// <summary>
        /// The ProjectedCosts of all costs
        /// </summary>
        double CostValueInternal => m_costs.Sum(n => n.ProjectedCosts);

        /// <summary>
        /// The cost value that will be displayed in the form
        /// </summary>
        public double CostValue => m_isIncome ? CostValueInternal * -1 : CostValueInternal;

        /// <summary>
        /// The calculations value of all costs
        /// </summary>
        double? CalculationValueInternal
        {
            get
            {
                double? result = null;
                // A sum of exactly zero is treated as no calculation value, so entries that cancel
                // out show as empty.
                double all = m_costs.Where(n => n.CalculationValue.HasValue).Sum(n => n.CalculationValue.Value);
                if(all != 0)
                {
                    result = all;
                }
                return result;
            }
        }

        /// <summary>
        /// The calculations value that will be displayed in the form
        /// </summary>
        public double? CalculationValue => m_isIncome && CalculationValueInternal.HasValue ? CalculationValueInternal.Value * -1 : CalculationValueInternal;

        /// <summary>
        /// The note of the cost entry
        /// </summary>
        public string Note => m_costs.Where(n => !string.IsNullOrEmpty(n.Note)).JoinToString(", ", n => n.Note);
        /// <summary>
        /// The total value of the production cost entry
        /// </summary>
        public double PerformanceTotalFee => m_perProd ? CostValue : (CostValue * Production.PerformanceCount);

        /// <summary>
        /// The plan value of the total value cost
        /// </summary>
        public double? PerformanceTotalCalculationValue => CalculationValue == null ? null : (m_perProd ? CalculationValue : (CalculationValue * Production.PerformanceCount));

        /// <summary>
        /// Text of the cost entry
        /// </summary>
        public string CostText => CostType.Name;

        /// <summary>
        /// The difference between the total value and the total plan value
        /// </summary>
        public double Diff => PerformanceTotalFee - (PerformanceTotalCalculationValue ?? 0);

        /// <summary>
        /// Saves the production cost entry
        /// </summary>
        public bool Save(out string message)
        {
            // Nothing is written here; the call always reports success with an empty message.
            message = string.Empty;
            return true;
        }

        public void Delete()
        {
        }
    }
}
