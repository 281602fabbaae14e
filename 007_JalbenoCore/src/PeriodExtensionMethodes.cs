using System;
using System.Collections.Generic;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core;

public static class PeriodExtensionMethodes
{
    /// <summary>
    /// Split the Period into weekly TimePeriods
    /// </summary>
    /// <param name="period"></param>
    /// <param name="periodCount">Period count in weeks (day to day, not sunday to sunday)</param>
    /// <param name="allowShortPeriod">Allow shorter time period, if period end is reached</param>
    /// <param name="allowPartialWeeks">Period end and start will not partitioned into whole weeks</param>
    /// <returns></returns>
    public static IEnumerable<Zeitraum> SplitByWeeks(this Zeitraum period, uint periodCount, bool allowShortPeriod, bool allowPartialWeeks = false)
    {
        // Rounds the period out to the bounds of its first and last week.
        var start = new YearWeek(period.Start.Date);
        var end = new YearWeek(period.End.Date);
       
        DateTime lastPossibleSunday = end.Period.End.Date;
        var foundSunday = start.Period.Start.Date;
        DateTime nextSunday;

        for (; foundSunday < lastPossibleSunday; foundSunday = nextSunday.AddDays(1))
        {
            // A block spans 7 * periodCount days from its start, e.g. 13 days are added for
            // periodCount 2.
            nextSunday = foundSunday.AddDays(6 + 7 * (periodCount - 1));

            // The final block is cut off at the end of the last week.
            if (nextSunday > lastPossibleSunday)
            {
                nextSunday = lastPossibleSunday;
            }
            else if (!allowShortPeriod)
            {
                // When short blocks are not allowed and too few days remain for another full
                // block, this block is extended to the end.
                var daysHad = (lastPossibleSunday - nextSunday).TotalDays;
                var daysMustHave = 7 * periodCount;

                if (daysHad < daysMustHave)
                {
                    nextSunday = lastPossibleSunday;
                }
            }

            var periodStart = foundSunday;
            var periodEnd = nextSunday;

            // Clips only the first and last blocks back to the requested dates.
            if (allowPartialWeeks)
            {
                if (periodStart < period.Start.Date)
                {
                    periodStart = period.Start.Date;
                }
                if (periodEnd > period.End.Date)
                {
                    periodEnd = period.End.Date;
                }
            }
            yield return new Zeitraum(periodStart, periodEnd);
        }
    }

    /// <summary>
    /// Makes the end exclusive by moving it one day later, so a date period covers its last day in
    /// full.
    /// </summary>
    public static Zeitraum GetDateTimePeriod(this Zeitraum datePeriod)
    {
        return new Zeitraum(datePeriod.Start, datePeriod.End.AddDays(1));
    }
}
