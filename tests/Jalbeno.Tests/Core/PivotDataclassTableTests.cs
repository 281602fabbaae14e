/*
 * Checks that Matrixplan groups items by a row key and a column key, folds each cell's items with
 * the given accumulator, sorts string keys, and returns 0 for a cell with no items.
 */
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Core;

/// <summary>The pivot behind the cost-unit working-time and extra-pay reports.</summary>
public class PivotDataclassTableTests
{
    [Fact]
    public void ItemsOfOneRowAndColumnKeyAddUpInOneCellAndStringKeysAreSorted()
    {
        var minutes = new List<(string CostUnit, string Month, int Minutes)>
        {
            ("B", "02", 30), ("A", "01", 60), ("B", "02", 45), ("A", "02", 15),
        };

        var plan = PivotDataclassTable.Matrixplan(minutes, m => m.CostUnit, m => m.Month, (m, sum) => m.Minutes + sum);

        Assert.Equal(new[] { "A", "B" }, plan.RowKeys);
        Assert.Equal(new[] { "01", "02" }, plan.ColumnKeys);
        // B/02 holds 30 and 45 folded from 0: 30 + 0 = 30, then 45 + 30 = 75.
        Assert.Equal(75, plan.GetData("B", "02"));
        Assert.Equal(0, plan.GetData("B", "01"));
        Assert.Equal(new[] { 60, 15 }, plan.GetRowData("A"));
    }
}
