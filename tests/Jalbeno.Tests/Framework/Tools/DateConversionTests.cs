/*
 * Tests conversions between the date-only types Date and DatePeriod and the DateTime-based
 * Zeitraum. A one-day period keeps its single day and converts back unchanged, an open end becomes
 * DateTime.MaxValue and stays open, a Date compares with a DateTime as that day's midnight, and a
 * rest gap between periods counts as overlap when it is too short.
 */
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Framework.Tools;

public class DateConversionTests
{
    [Fact]
    public void OneDayDatePeriodBecomesItsDayAsZeitraumAndBack()
    {
        var day = new Date(2025, 3, 31);
        // The implicit conversion gives Start and End both at midnight, yet the period covers the
        // whole day: 23:00 lies inside, the next midnight does not.
        Zeitraum period = new DatePeriod(day, day);

        Assert.Equal(new DateTime(2025, 3, 31), period.Start);
        Assert.Equal(period.Start, period.End);
        Assert.Equal(1, period.NumDays);
        Assert.True(period.ContainsDate(new DateTime(2025, 3, 31, 23, 0, 0)));
        Assert.False(period.ContainsDate(new DateTime(2025, 4, 1)));
        Assert.Equal(new DatePeriod(day, day), period.GetDatePeriodFromDateTimePeriod());
    }

    [Fact]
    public void OpenEndStaysOpen()
    {
        // BaseEnd marks an open end.
        var from = new DatePeriod(new Date(2025, 9, 1), DatePeriod.BaseEnd);
        Zeitraum period = from;

        Assert.Equal(DateTime.MaxValue, period.End);
        Assert.True(period.IsOpen);
        Assert.True(period.ContainsDate(new DateTime(2100, 1, 1)));
        Assert.Equal(from, period.GetDatePeriodFromDateTimePeriod());
    }

    [Fact]
    public void DateComparesWithDateTimeAsItsMidnight()
    {
        var day = new Date(2025, 3, 3);
        DateTime? start = new DateTime(2025, 3, 3);

        Assert.True(start == day);
        Assert.True(new DateTime(2025, 3, 3, 10, 0, 0) > day);
        Assert.True(new DateTime(2025, 3, 2, 23, 59, 0) < day);
    }

    [Theory]
    [InlineData(22, 8, 11, true)]   // 22:00 to 08:00 the next day: 10 h rest, 11 h needed
    [InlineData(21, 8, 11, false)]  // exactly 11 h rest is enough
    [InlineData(22, 8, 0, false)]   // no rest needed, no overlap
    public void RestGapBetweenPeriodsCountsAsOverlapWhenTooShort(int firstEndHour, int secondStartHour, int restHours, bool tooShort)
    {
        // The second shift starts at 08:00 on the 4th: an end at 22:00 leaves 10 hours, under the
        // 11 needed, so it counts as overlap; an end at 21:00 leaves exactly 11, which is enough.
        // Checking both directions shows the order does not matter.
        var first = new Zeitraum(new DateTime(2025, 3, 3, 10, 0, 0), new DateTime(2025, 3, 3, firstEndHour, 0, 0));
        var second = new Zeitraum(new DateTime(2025, 3, 4, secondStartHour, 0, 0), new DateTime(2025, 3, 4, 14, 0, 0));

        Assert.Equal(tooShort, first.OverlapsWith(second, TimeSpan.FromHours(restHours)));
        Assert.Equal(tooShort, second.OverlapsWith(first, TimeSpan.FromHours(restHours)));
    }
}
