/*
 * Tests Zeitraum comparisons and day arithmetic. Whether touching periods overlap depends on the
 * PeriodComparisonType passed. A one-day period counts its whole day, an open end means
 * DateTime.MaxValue and lists no days, and a period splits into full months and loose days.
 */
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Framework.Tools;

public class ZeitraumTests
{
    /// <summary>
    /// All dates fall in 2025; the hour defaults to midnight.
    /// </summary>
    private static DateTime D(int month, int day, int hour = 0) => new(2025, month, day, hour, 0, 0);

    [Fact]
    public void PeriodsSharingTheirBorderDayTouchButDoNotRealOverlap()
    {
        var january = new Zeitraum(D(1, 1), D(1, 31));
        var fromJanuary31 = new Zeitraum(D(1, 31), D(2, 28));

        // Both periods hold 31 January: the default comparison and Days count that shared day as
        // overlap, ExcludingAllBorders does not. The overlapping period is that single day, while
        // RealOverlapping finds none and returns null.
        Assert.True(january.OverlapsWith(fromJanuary31));
        Assert.True(january.OverlapsWith(fromJanuary31, PeriodComparisonType.Days));
        Assert.False(january.OverlapsWith(fromJanuary31, PeriodComparisonType.ExcludingAllBorders));
        Assert.Equal(new Zeitraum(D(1, 31), D(1, 31)), january.GetOverlappingPeriod(fromJanuary31));
        Assert.Null(january.GetOverlappingPeriod(fromJanuary31, PeriodComparisonType.RealOverlapping));
    }

    [Fact]
    public void ShiftsMeetingAtTheirTimeTouchOnlyUnderNormalComparison()
    {
        // DailyScheduleService counts statuses touching the day window (Normal); the overlap
        // comparer for resources (Overlapping) needs a real overlap.
        var morning = new Zeitraum(D(3, 3, 10), D(3, 3, 12));
        var afternoon = new Zeitraum(D(3, 3, 12), D(3, 3, 14));

        Assert.True(morning.OverlapsWith(afternoon, PeriodComparisonType.Normal));
        Assert.False(morning.OverlapsWith(afternoon, PeriodComparisonType.Overlapping));
        // Shifts that only meet at 12:00 share no minutes; 11:00–13:00 against 10:00–12:00 shares
        // 60.
        Assert.Equal(0, morning.OverlapsMinutesWith(afternoon));
        Assert.Equal(60, morning.OverlapsMinutesWith(new Zeitraum(D(3, 3, 11), D(3, 3, 13))));
    }

    [Fact]
    public void OneDayPeriodCountsItsDayWholly()
    {
        // Built from one DateTime, the period covers that date's day whatever the hour, and Days
        // holds the day's midnight.
        var day = new Zeitraum(D(8, 5, 15));

        Assert.Equal(1, day.NumDays);
        Assert.Equal(new[] { D(8, 5) }, day.Days);
        Assert.True(day.ContainsDate(D(8, 5, 23)));
        Assert.False(day.ContainsDate(D(8, 6)));
        // The count includes the start day: 3 days from 5.8. end on 7.8.
        Assert.Equal(D(8, 7), new Zeitraum(D(8, 5), 3).End);
        Assert.Equal(1, new DatePeriod(new Date(2025, 8, 5), 1).TotalDays);
    }

    [Fact]
    public void OpenEndContainsEveryLaterDateButListsNoDays()
    {
        // A null end opens the period.
        var open = new Zeitraum(D(1, 1), (DateTime?)null);

        Assert.Equal(DateTime.MaxValue, open.End);
        Assert.True(open.ContainsDate(new DateTime(2999, 12, 31)));
        Assert.False(open.ContainsDate(D(1, 1).AddDays(-1)));
        Assert.Empty(open.Days);
        // An open period prints with the "ab " prefix; the base date period prints as the text
        // passed for it.
        Assert.StartsWith("ab ", open.ToString());
        Assert.Equal("All", ts_DateTime.BaseDatePeriod.PrettyPrint("All"));
    }

    [Fact]
    public void DaysOutOfContractAreTheMonthDaysOutsideTheOverlap()
    {
        // WorkloadDataCalculator: a contract from the 11th in a 30-day month leaves 10 days out.
        var june = new YearMonth(2025, 6).GetZeitraum();
        var contract = new Zeitraum(D(6, 11), new DateTime(2026, 6, 30));

        // June 2025 has 30 days; the contract covers 11.–30.6., 20 of them, so 30 − 20 = 10 days
        // fall outside.
        Assert.Equal(10, 30 - june.GetOverlappingPeriod(contract)!.Value.NumDays);
    }

    [Fact]
    public void FullMonthsAndLooseDaysSplitThePeriod()
    {
        // ContractCosts.CalculateFeeByMonthlyFee: 15.1.-20.3. is February plus 17 + 20 loose days.
        var period = new Zeitraum(D(1, 15), D(3, 20));

        // February is the only full month; 15.–31.1. gives 17 loose days and 1.–20.3. gives 20,
        // together 37, and NumMonths counts all three months touched.
        Assert.Equal(1, period.FullMonth);
        Assert.Equal(37, period.DaysNotInFullMonth);
        Assert.Equal(3, period.NumMonths);
    }
}
