/*
 * Tests week and month arithmetic on DateTime, Zeitraum, YearMonth and PeriodMonth. Weeks run
 * Monday to Sunday, and calendar weeks and their years follow ISO 8601. A month can also be taken
 * as its month-week period, which runs Monday to Sunday and ends the day before the next month's
 * period begins, so a late day of one month can belong to the following month.
 */
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Framework.Tools;

public class WeekAndMonthTests
{
    [Theory]
    [InlineData("2025-03-10", "2025-03-10")] // a Monday stays
    [InlineData("2025-03-13", "2025-03-10")]
    [InlineData("2025-03-16", "2025-03-10")] // Sunday belongs to the week begun on Monday
    public void WeeksStartAtTheMondayOnOrBefore(string date, string monday)
    {
        // Both lookups return the date itself when it already has the weekday: Thursday 13.3.
        // gives Monday 10.3. and Sunday 16.3.
        Assert.Equal(DateTime.Parse(monday), DateTime.Parse(date).GetLastWeekday(DayOfWeek.Monday));
        Assert.Equal(DateTime.Parse(monday).AddDays(6), DateTime.Parse(date).GetNextWeekday(DayOfWeek.Sunday));
    }

    [Theory]
    [InlineData("2024-12-30", 2025, 1)]
    [InlineData("2021-01-01", 2020, 53)]
    [InlineData("2025-06-15", 2025, 24)]
    public void CalendarWeeksFollowIso(string date, int year, int week)
    {
        var day = DateTime.Parse(date);

        // The ISO year can differ from the calendar year: 30.12.2024 lies in week 1 of 2025,
        // 1.1.2021 in week 53 of 2020.
        Assert.Equal(week, day.GetKWfromDate());
        Assert.Equal(year, day.GetYearFromDateByKW());
        Assert.Equal(new YearWeek(day).Period.Start, day.GetLastWeekday(DayOfWeek.Monday));
    }

    [Fact]
    public void WeekCountsAndWeekSplitFollowCalendarWeeks()
    {
        var wednesdayToNextFriday = new Zeitraum(new DateTime(2025, 3, 12), new DateTime(2025, 3, 21));

        // Wednesday 12.3. to Friday 21.3. touches two calendar weeks; SplitByWeeks(1) cuts after
        // Sunday 16.3. and keeps the partial weeks at both ends as they are.
        Assert.Equal(2, wednesdayToNextFriday.GetOverlapWeeks());
        Assert.Equal(new[]
        {
            new Zeitraum(new DateTime(2025, 3, 12), new DateTime(2025, 3, 16)),
            new Zeitraum(new DateTime(2025, 3, 17), new DateTime(2025, 3, 21)),
        }, wednesdayToNextFriday.SplitByWeeks(1));
        // RapportMatrix.GetWeekIndexByDate: Monday to the Sunday two weeks later is three weeks.
        Assert.Equal(3, new Zeitraum(new DateTime(2025, 3, 10), new DateTime(2025, 3, 30)).GetTotalWeeks());
    }

    [Fact]
    public void MonthArithmeticCrossesTheYear()
    {
        var december = new YearMonth(2024, 12);

        // Adding months carries into the next year. GetMonthDifference counts from the argument to
        // the instance, so February 2025 lies two months after December 2024, and PeriodMonth
        // counts both end months, giving 14 from December 2024 to January 2026.
        Assert.Equal(new YearMonth(2025, 1), december.AddMonths(1));
        Assert.Equal(new YearMonth(2024, 1), december.AddMonths(-11));
        Assert.Equal(2, new YearMonth(2025, 2).GetMonthDifference(december));
        Assert.Equal(new DateTime(2025, 2, 28), december.AddMonths(2).LastDay);
        Assert.Equal(14, new PeriodMonth(december, new YearMonth(2026, 1)).GetTotalMonth());
    }

    [Fact]
    public void MonthWeekPeriodsRunFromMondayToSundayWithoutGaps()
    {
        // March 2025 starts on a Saturday, April on a Tuesday.
        var march = new YearMonth(2025, 3);

        // With true, March runs from Monday 24.2. to Sunday 30.3., and April's period begins the
        // very next day.
        Assert.Equal(new Zeitraum(new DateTime(2025, 2, 24), new DateTime(2025, 3, 30)), march.GetZeitraum(true));
        Assert.Equal(march.AddMonths(1).GetFirstDate(true), march.GetLastDate(true).AddDays(1));
        // RapportManager: 31.3. already lies in April's month-week period.
        Assert.Equal(new YearMonth(2025, 4), new YearMonth(new DateTime(2025, 3, 31), true));
        // With false the calendar month counts, so 31.3. stays in March.
        Assert.Equal(march, new YearMonth(new DateTime(2025, 3, 31), false));
    }
}
