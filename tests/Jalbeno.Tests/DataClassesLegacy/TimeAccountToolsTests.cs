using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Xunit;

namespace Jalbeno.Tests.DataClassesLegacy;

public class TimeAccountToolsTests
{
    [Theory]
    [InlineData(100, 120, 240, 0)]   // below the lower bound: nothing
    [InlineData(120, 120, 240, 0)]   // at the lower bound: nothing
    [InlineData(200, 120, 240, 80)]  // inside: the part above the lower bound
    [InlineData(300, 120, 240, 120)] // above the upper bound: capped at to - from
    [InlineData(300, 120, null, 180)] // no upper bound
    public void GetValueInBoundsCountsThePartBetweenTheBounds(int value, int from, int? to, int expected)
        => Assert.Equal(expected, TimeAccountTools.GetValueInBounds(value, from, to));

    [Fact]
    public void FreeDayChangeIsDueWhenTheOtherDaysOfTheWeekLackFreeDays()
    {
        var settings = new DebitActualTimeAccountSettings { MinCountFreeDaysPerWeek = 2 };
        // Days from Monday 2026-12-07 (true: worked); index 2 is Wednesday 2026-12-09, the days after index 6 are the next week.
        var oneOtherFree = new[] { true, true, false, true, true, true, false, /* next week */ false, false };
        var twoOtherFree = new[] { true, false, false, true, true, true, false };

        Assert.True(DebitActualTimeAccountTools.GetDebitActualFreeDayChangeByMinCountFreeDay(oneOtherFree, 2, settings, new DateTime(2026, 12, 9)));
        Assert.False(DebitActualTimeAccountTools.GetDebitActualFreeDayChangeByMinCountFreeDay(twoOtherFree, 2, settings, new DateTime(2026, 12, 9)));
    }

    [Fact]
    public void StoredSettingsAreReadBackAsTheClassTheirRootElementNames()
    {
        var xml = TimeAccountSettingsSerializer.Serialize(new WeeklyOvertimeSettings { FromMinutes = 2400, UntilMinutes = 3000, IgnoredTimeAccountIds = { 7 } });

        var read = Assert.IsType<WeeklyOvertimeSettings>(TimeAccountSettingsSerializer.Deserialize(xml));
        Assert.Equal((2400, 3000), (read.FromMinutes, read.UntilMinutes));
        Assert.Equal(new[] { 7 }, read.IgnoredTimeAccountIds);
        Assert.Null(TimeAccountSettingsSerializer.Deserialize("<NoSuchSettingsClass><A>1</A></NoSuchSettingsClass>"));
    }
}
