/*
 * Checks that shift slots taken from a duty roster row read and write that row, and that the
 * fixed-start period helpers find the cycle of months or weeks a day falls in.
 */
using Jalbeno.DataClasses.Formulas.Settings;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.Perso;

public class DutyRosterShiftAndPeriodTests
{
    [Fact]
    public void ShiftTimesAndNoteSetOnASlotAreWrittenToTheRosterRowAndClearShiftEmptiesTimesButKeepsTheNoteWhenAsked()
    {
        var row = new ts_DataDutyRoster { Date = new DateTime(2024, 3, 4) };
        // A second GetShift call below must see what is set here, so the values have to land on
        // the row, not only on the returned slot.
        var late = row.GetShift(ts_Schicht.ts_S2);
        // The period runs past midnight, from 22:00 into the next day.
        late.Period = new Zeitraum(new DateTime(2024, 3, 4, 22, 0, 0), new DateTime(2024, 3, 5, 6, 0, 0));
        late.Note = "Nacht";

        var reread = row.GetShift(ts_Schicht.ts_S2);
        Assert.Equal(new Zeitraum(new DateTime(2024, 3, 4, 22, 0, 0), new DateTime(2024, 3, 5, 6, 0, 0)), reread.Period);
        Assert.Equal("Nacht", reread.Note);
        // Setting slot S2 must leave slot S1 empty.
        Assert.Null(row.GetShift(ts_Schicht.ts_S1).Period);

        // With these arguments the times are expected to go and the note to stay.
        reread.ClearShift(true, false);
        Assert.Null(row.GetShift(ts_Schicht.ts_S2).Period);
        Assert.Equal("Nacht", row.GetShift(ts_Schicht.ts_S2).Note);
    }

    /// <summary>
    /// The last case shows a cycle crossing the year: from September 2024, February 2025 is the
    /// sixth month, so the start lies in the year before.
    /// </summary>
    [Theory]
    [InlineData(5, 1, 3, true, 4, 5)]   // quarters from January: May lies in April-June, summed up to May
    [InlineData(5, 1, 3, false, 4, 6)]  // ... or up to the quarter's end
    [InlineData(2, 9, 6, false, 9, 2)]  // half-years from September: February lies in September-February
    public void FixStartPeriodForMonthRunsFromTheCyclesFirstMonthToTheCurrentOrLastMonth(int month, int startMonth, int monthCount, bool currentMonthEnd, int firstMonth, int lastMonth)
    {
        var day = new DateTime(2025, month, 10);
        var result = PeriodTypeTools.GetFixStartPeriodForMonth(new Zeitraum(day, day), startMonth, monthCount, false, currentMonthEnd);

        Assert.Equal(firstMonth, result.Start.Month);
        Assert.Equal(1, result.Start.Day);
        Assert.Equal(lastMonth, result.End.Month);
        // The end is the last day of the end month, for example 30 for June.
        Assert.Equal(DateTime.DaysInMonth(result.End.Year, lastMonth), result.End.Day);
        Assert.True(result.Start <= day && day <= result.End);
    }

    [Fact]
    public void FixStartPeriodForWeekCountsWholeWeekCyclesFromTheWeekOfTheStartMonthsFirstDay()
    {
        // 1 January 2025 is a Wednesday: the cycles of 4 weeks start on Monday 30 December 2024.
        var result = PeriodTypeTools.GetFixStartPeriodForWeek(new DateTime(2025, 2, 2), 1, 4);

        // From Monday 30 December 2024 one 4-week cycle takes 28 days, so the second cycle starts
        // on 27 January and holds 2 February.
        Assert.Equal(new DateTime(2025, 1, 27), result.Start);
        // Only the date part is compared, since End may carry a time of day.
        Assert.Equal(new DateTime(2025, 2, 23), result.End.Date);
    }
}
