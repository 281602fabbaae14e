/*
 * Holds cash command positions sharing a budget item and payment type, and derives totals from
 * them: a cent-rounded net sum, tax on it, the transfer share and a grouping by cost unit and cost
 * center. Sum and TransferSum are cached behind flags that only the Positions setter raises;
 * CostUnitGroups is built once on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Payment
{
  public class BudgetItemGroup
  {
    private double m_sum;
    private double m_transferSum;
    private IList<ICashCommandPosition> m_positions;
    private IList<CostUnitGroup> m_costUnitGroups;
    

    [CanBeNull]
    public ts_DataBudgetItem BudgetItem { get; set; }

    public IList<ICashCommandPosition> Positions
    {
      get { return m_positions; }
      set
      {
        // Assigning a new list marks both cached totals stale, so the next read recomputes them;
        // changing items inside the current list does not.
        m_positions = value;
        m_sumIsOutOfDate = true;
        m_transferSumIsOutOfDate = true;
      }
    }

    public PaymentType PaymentType { get; set; }

    public double Sum
    {
      get
      {
        if (m_sumIsOutOfDate)
        {
          m_sum         = GetSum();
          m_sumIsOutOfDate = false;
        }
        return m_sum;
      }
    }

    public double SumWithTax
    {
      get
      {
        return Sum + TaxSum;
      }
    }

    public double TaxSum
    {
      get
      {
        // Tax is a percentage of the rounded Sum, rounded to cents away from zero; for example,
        // Sum 12.50 at Tax 19 gives 2.375, returned as 2.38.
        if (Tax != 0)
        {
          return Math.Round(Sum* Tax / 100 , 2, MidpointRounding.AwayFromZero);
        }
        return 0;
      }
    }

    public double TransferSum
    {
      get
      {
        if (m_transferSumIsOutOfDate)
        {
          m_transferSum    = GetTransferSum();
          m_transferSumIsOutOfDate = false;
        }
        return m_transferSum;
      }
    }

    public IList<CostUnitGroup> CostUnitGroups
    {
      get
      {
        if (m_costUnitGroups == null)
        {
          m_costUnitGroups = GetCostUnitGroups();
        }
        return m_costUnitGroups;
      }
    }

    private IList<CostUnitGroup> GetCostUnitGroups()
    {
      // The key is the pair of cost unit and cost center; Tuple equality compares both items, so
      // positions with equal pairs share one group.
      return m_positions
        .GroupBy (p => new Tuple<ts_DataCostUnit, ts_DataCostCenter> (p.CostUnit, p.CostCenter))
        .Select (group => new CostUnitGroup()
        {
          CostUnit    = group.Key.Item1,
          Positions   = group.ToList(),
          CostCenter  = group.Key.Item2
        })
        .ToList();
    }

    [CanBeNull]
    public ts_DataCurrency Currency { get; set; }
    private bool m_sumIsOutOfDate = true;
    private bool m_transferSumIsOutOfDate = true;

    private double GetSum()
    {
      if (m_positions == null)
      {
        return 0;
      }

      // Each position is rounded to cents before summing, midpoints away from zero: 0.125 × 1
      // counts as 0.13.
      return m_positions.Sum (p => Math.Round ((p.CashValue * p.Quantity), 2, MidpointRounding.AwayFromZero));
    }

    private double GetTransferSum()
    {
      if (m_positions == null)
      {
        return 0;
      }

      // Only Transfer positions count, and this Math.Round uses its default to-even midpoint rule,
      // so 0.125 counts as 0.12 here.
      return m_positions.Where (n => n.PaymentType == PaymentType.Transfer).Sum (p => Math.Round((p.CashValue * p.Quantity), 2));
    }


    public float Tax { get; set; }
  }
}
