using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>
    /// One line standing for several positions that are paid alike (same order, wage type, cost unit, cost center,
    /// budget item, currency, payment type, tax, value and duty mark; with dates and descriptions unless these are
    /// ignored): the quantities add up, the casts join, the dates span from StartDate to ServiceDate.
    /// </summary>
    public class CompactCashCommandPosition : ICashCommandPosition
    {
        private readonly IList<ICashCommandPosition> m_positions;

        public CompactCashCommandPosition(IEnumerable<ICashCommandPosition> positions)
        {
            m_positions = positions.OrderBy(n => n.Sort).ToList();
            var first = m_positions[0];
            var dates = m_positions.Where(n => n.ServiceDate.HasValue).Select(n => n.ServiceDate.Value).ToList();
            ServiceDate = dates.Count == 0 ? null : dates.Max();
            StartDate = dates.Count == 0 || dates.Min() == dates.Max() ? ts_DateTime.BaseDatePeriod.Start : dates.Min();
            Description = string.Join(", ", m_positions.Select(n => n.Description).Where(n => !string.IsNullOrEmpty(n)).Distinct());
            Remarks = string.Join(", ", m_positions.Select(n => n.Remarks).Where(n => !string.IsNullOrEmpty(n)).Distinct());
            Casts = m_positions.SelectMany(n => n.Casts).ToList();
            Sort = first.Sort;
            CashValue = first.CashValue;
        }

        public IEnumerable<ICashCommandPosition> Positions => m_positions;
        public int Sort { get; }
        public double Quantity => m_positions.Sum(n => n.Quantity);
        public double SumOfQuantity => m_positions.Sum(n => n.SumOfQuantity);
        public double CashValue { get; }
        public double TotalCashValue => CashValue * Quantity;
        public double TotalCashValueWithTax => m_positions.Sum(n => n.TotalCashValueWithTax);
        /// <summary>Cleared when all its positions are; setting it sets all of them.</summary>
        public bool IsCleared
        {
            get => m_positions.All(n => n.IsCleared);
            set { foreach (var position in m_positions) position.IsCleared = value; }
        }
        public string Description { get; }
        public string Remarks { get; }
        public DateTime? ServiceDate { get; }
        public DateTime StartDate { get; }
        public PaymentType PaymentType => m_positions[0].PaymentType;
        public ts_DataTaxes Tax => m_positions[0].Tax;
        public ts_DataCurrency ForeignCurrency => m_positions[0].ForeignCurrency;
        public ts_DataWageType WageType => m_positions[0].WageType;
        public ts_DataCostUnit CostUnit => m_positions[0].CostUnit;
        public ts_DataCostCenter CostCenter => m_positions[0].CostCenter;
        public ts_DataBudgetItem BudgetItem => m_positions[0].BudgetItem;
        public ts_DataCashCommand CashCommand => m_positions[0].CashCommand;
        public IList<ts_DataCashCommandPos_Cast> Casts { get; }
        public string DutyMark => m_positions[0].DutyMark;
        public double DutyValue => m_positions.Sum(n => n.DutyValue);

        /// <summary>Saves all its positions; stops at the first that fails.</summary>
        public bool Save(out string message)
        {
            message = string.Empty;
            foreach (var position in m_positions)
                if (!position.Save(out message)) return false;
            return true;
        }
    }
}
