/*
 * Checks that a saved text resolves against a fixed now: relative offsets in days, weeks or
 * months, or a fixed date, all give midnight of that day, unreadable text gives today, and a
 * parsed value writes back as the text it came from.
 */
using System;
using Jalbeno.Core;
using Xunit;

namespace Jalbeno.Tests.Core;

public class SavablePointInTimeTests
{
    private static readonly DateTime Now = new DateTime(2024, 3, 31, 15, 30, 0);

    [Theory]
    [InlineData("-7d", "2024-03-24")]
    [InlineData("-2w", "2024-03-17")]
    [InlineData("-1m", "2024-02-29")]
    [InlineData("0d", "2024-03-31")]
    [InlineData("2023-12-01", "2023-12-01")]
    [InlineData("", "2024-03-31")]
    [InlineData("yesterday", "2024-03-31")]
    public void ResolvesToTheStartOfTheNamedDay(string saved, string expected)
    {
        Assert.Equal(DateTime.Parse(expected), SavablePointInTime.GetPointInTime(saved).CalculateTargetDate(Now));
    }

    [Theory]
    [InlineData("-7d")]
    [InlineData("3m")]
    [InlineData("2023-12-01")]
    public void IsSavedAsTheTextItWasReadFrom(string saved)
    {
        Assert.Equal(saved, SavablePointInTime.GetPointInTime(saved).ToString());
    }
}
