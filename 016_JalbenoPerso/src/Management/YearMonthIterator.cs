/*
 * Yields each month from startMonth through endMonth inclusive, and nothing when the difference is
 * negative. For example, March to May yields March, April and May.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Management;

public static class YearMonthIterator
{
    public static IEnumerable<YearMonth> GetYearMonths(YearMonth startMonth, YearMonth endMonth)
    {
        var monthDifference = endMonth.GetMonthDifference(startMonth);

        if (monthDifference < 0)
            yield break;

        for (var i = 0; i <= monthDifference; i++)
            yield return startMonth.AddMonths(i);
    }
}
