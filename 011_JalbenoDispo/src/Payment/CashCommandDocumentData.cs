/*
 * Wraps a cash command and derives budget item groups from its positions. The groups are computed
 * lazily on the first read of BudgetItemGroups and then cached for the object's lifetime.
 */
using System;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Payment
{
    public class CashCommandDocumentData
    {
        private readonly ts_DataCashCommand m_cashCommand;
        private readonly System.Lazy<System.Collections.Generic.IList<BudgetItemGroup>> m_budgetItemGroups;

        public CashCommandDocumentData(ts_DataCashCommand cashCommand)
        {
            m_cashCommand = cashCommand;
            // Lazy defers the grouping until BudgetItemGroups is read, and the cash command must
            // be non-null by then, since the grouping reads its Positions.
            m_budgetItemGroups = new System.Lazy<System.Collections.Generic.IList<BudgetItemGroup>>(LoadBudgetItemGroups);
        }

        [NotNull]
        public System.Collections.Generic.IList<BudgetItemGroup> BudgetItemGroups
        {
            get { return m_budgetItemGroups.Value; }
        }

        private static System.Collections.Generic.IList<BudgetItemGroup> GetBudgetItemGroups(
            ts_DataCashCommand cashCommand)
        {
            // Positions that share budget item, foreign currency, payment type and tax rate form
            // one group, with a missing Tax counting as 0. For example, two positions taxed at 19
            // and one untaxed position yield two groups, one with Tax 19 and one with Tax 0.
            // Positions inside a group are ordered by Sort. Groups are ordered by budget item
            // number, then payment type, then currency; a null budget item sorts as an empty
            // string and so comes first.
            return cashCommand.Positions.GroupBy(p => new Tuple<ts_DataBudgetItem, ts_DataCurrency, PaymentType, float>(
                    p.BudgetItem, p.ForeignCurrency, p.PaymentType, p.Tax == null ? 0f : p.Tax.SalesTaxValue))
                .Select(g => new BudgetItemGroup()
                {
                    BudgetItem = g.Key.Item1, Currency = g.Key.Item2, PaymentType = g.Key.Item3, Tax = g.Key.Item4,
                    Positions = g.OrderBy(n => n.Sort).ToList()
                })
                .OrderBy(n => n.BudgetItem == null ? string.Empty : n.BudgetItem.Number).ThenBy(n => n.PaymentType)
                .ThenBy(n => n.Currency).ToList();
        }

        public ts_DataCashCommand CashCommand
        {
            get { return m_cashCommand; }
        }

        private System.Collections.Generic.IList<BudgetItemGroup> LoadBudgetItemGroups()
        {
            return GetBudgetItemGroups(m_cashCommand);
        }
    }
}
