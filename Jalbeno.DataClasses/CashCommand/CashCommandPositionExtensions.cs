using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.CashCommand
{
    public static class CashCommandPositionExtensions
    {
        /// <summary>
        /// Merges the positions that are paid alike into one line each (see <see cref="CompactCashCommandPosition"/>),
        /// in the order of their first position; with ignoreDateAndDescription, service date and text don't separate lines.
        /// </summary>
        public static IEnumerable<ICashCommandPosition> CreateCompactPositions(this IEnumerable<ICashCommandPosition> positions, bool ignoreDateAndDescription)
            => positions.GroupBy(n => (n.CashCommand, n.WageType, n.CostUnit, n.CostCenter, n.BudgetItem, n.ForeignCurrency, n.PaymentType, n.Tax,
                                       n.CashValue, n.DutyMark ?? string.Empty,
                                       ignoreDateAndDescription ? null : n.ServiceDate, ignoreDateAndDescription ? null : n.Description ?? string.Empty))
                        .Select(g => (ICashCommandPosition)new CompactCashCommandPosition(g))
                        .OrderBy(n => n.Sort);
    }
}
