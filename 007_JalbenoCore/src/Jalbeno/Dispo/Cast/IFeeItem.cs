/*
 * Read-only view of one fee entry: its date, cost center, period, contract, time account and
 * amount, with a calculatory flag, tax values and social and agency cost shares.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
  public interface IFeeItem
  {
    DateTime Date { get; }
    ts_DataCostCenter CostCenter { get; }
    Zeitraum Period { get; }
    ts_DataContract Contract { get; }
    ts_DataTimeAccount Account { get; }
    double Fee { get; }
    bool IsCalculatory { get; }
    double SalesTaxValue { get; }
    double AgencySalesTaxValue { get; }
    /// <summary>
    /// Marked nullable, unlike the tax values above, which are non-nullable doubles.
    /// </summary>
    [CanBeNull]
    ts_DataTaxes SalesTax { get; }
    double SocialCosts { get; }
    double AgencyCosts { get; }
    /// <summary>
    /// Each reference from here on, including the casts list itself, may be null and needs a check
    /// before use.
    /// </summary>
    [CanBeNull]
    ts_DataRole Role { get; }
    [CanBeNull]
    ts_DataCostUnit CostUnit { get; }
    [CanBeNull]
    ts_DataBudgetItem BudgetItem { get; }
    [CanBeNull]
    IList<ts_DataCast> Casts { get; }
    [CanBeNull]
    ts_DataBonus Bonus { get; }
    [CanBeNull]
    ts_DataActivity Activity { get; }

  }
}
