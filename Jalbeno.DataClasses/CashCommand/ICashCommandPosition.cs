using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>A line of a payment order as documents and exports read it: a stored position or several merged ones.</summary>
    public interface ICashCommandPosition
    {
        int Sort { get; }
        double Quantity { get; }
        /// <summary>The summed quantity of the positions a compact line stands for.</summary>
        double SumOfQuantity { get; }
        double CashValue { get; }
        /// <summary>CashValue times Quantity.</summary>
        double TotalCashValue { get; }
        /// <summary>TotalCashValue with the sales tax added.</summary>
        double TotalCashValueWithTax { get; }
        /// <summary>Whether the line was paid out (sent to payroll).</summary>
        bool IsCleared { get; set; }
        string Description { get; }
        string Remarks { get; }
        DateTime? ServiceDate { get; }
        /// <summary>The first service date of a compact line spanning several dates; BaseDatePeriod.Start otherwise.</summary>
        DateTime StartDate { get; }
        PaymentType PaymentType { get; }
        ts_DataTaxes Tax { get; }
        ts_DataCurrency ForeignCurrency { get; }
        ts_DataWageType WageType { get; }
        ts_DataCostUnit CostUnit { get; }
        ts_DataCostCenter CostCenter { get; }
        ts_DataBudgetItem BudgetItem { get; }
        ts_DataCashCommand CashCommand { get; }
        IList<ts_DataCashCommandPos_Cast> Casts { get; }
        /// <summary>Mark of an absence (duty) line; empty for other lines.</summary>
        string DutyMark { get; }
        double DutyValue { get; }
        bool Save(out string message);
    }
}
