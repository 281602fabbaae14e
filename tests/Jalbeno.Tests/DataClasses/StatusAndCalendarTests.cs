/*
 * Runs three kinds of checks against the shared DataClassesTestDatabase fixture: the person-status
 * filter picks entries that overlap a period, the calendar-day cache joins holidays, school
 * holidays and calendar memos, and a single status entry counts its days inside a period. The
 * constructor points the global ts_evt connection at the fixture's database, and the calendar test
 * reads through ts_evt's cache. Being in TsEvtCollection keeps these tests from running in
 * parallel with other classes that set that global.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests.DataClasses;

[Collection(nameof(TsEvtCollection))]
public class StatusAndCalendarTests : IClassFixture<DataClassesTestDatabase>
{
    readonly DataClassesTestDatabase _db;

    public StatusAndCalendarTests(DataClassesTestDatabase db)
    {
        _db = db;
        // Code that reads through ts_evt, such as BasicCache below, uses this connection.
        ts_evt.aktConnection = db.Connection;
    }

    [Fact]
    public async Task PersStatusFilterSelectsEntriesOverlappingThePeriodAndLeavesCanceledOutUnlessAskedFor()
    {
        // approved 0x0A, request 0x05, canceled 0x69
        await DataClassesTestDatabase.ExecuteAsync("""
            INSERT INTO "PersonStatuses" ("PersonId", "StartDate", "EndDate", "ApprovalStatus", "Note") VALUES
                (1, '2031-01-01', '2031-01-05', 10, 'a'), (1, '2031-01-10', '2031-01-12', 105, 'b'), (1, '2031-02-01', '2031-02-02', 10, 'c'),
                (2, '2031-01-03', '2031-01-04', 5, 'd'), (2, '2030-12-20', '2030-12-31', 10, 'e');
            """);
        // Traced against the seed: a (Jan 1-5) and d (Jan 3-4) overlap Jan 4-20, b (Jan 10-12)
        // overlaps but is canceled, c lies in February and e ends on Dec 31.
        var january = new Zeitraum(new DateTime(2031, 1, 4), new DateTime(2031, 1, 20));

        // The test expects Summary to carry the Note column; sorting makes the result independent
        // of the order the query returns rows in.
        string Notes(PersStatusFilter filter) => string.Join(",", new ts_DataPersStatus_C(_db.Connection, filter).Select(n => n.Summary).OrderBy(n => n));

        // Without WithCanceled the canceled entry b is dropped, so only a and d remain.
        Assert.Equal("a,d", Notes(new PersStatusFilter { Period = january }));
        Assert.Equal("a,b,d", Notes(new PersStatusFilter { Period = january, WithCanceled = true }));
        // PersIds restricts the filter to person 1, so d (person 2) drops out as well.
        Assert.Equal("a", Notes(new PersStatusFilter { Period = january, PersIds = "1" }));
    }

    [Fact]
    public async Task CalendarDayKnowsItsHolidayAndSchoolHolidays()
    {
        await DataClassesTestDatabase.ExecuteAsync("""
            INSERT INTO "Holidays" ("Date", "Name") VALUES ('2031-05-01', 'Tag der Arbeit');
            INSERT INTO "SchoolHolidays" ("Name", "StartDate", "EndDate") VALUES ('Pfingstferien', '2031-04-28', '2031-05-02');
            INSERT INTO "Calendars" ("Date", "Memo") VALUES ('2031-05-01', 'Maifest');
            """);
        // The rows were inserted after the cache may already have been filled, so it is cleared
        // before GetCalenderDay reads them.
        ts_evt.ClearCache();

        // The 15:00 time of day still resolves to May 1.
        var may1 = ts_evt.BasicCache.GetCalenderDay(new DateTime(2031, 5, 1, 15, 0, 0));
        Assert.Equal(("Tag der Arbeit", "Pfingstferien", "Maifest"), (may1.Holiday?.Name, may1.SchoolHolidays?.Name, may1.Calendar?.Memo));
        // May 2 is the last day of the school holidays, so the end date counts as inside.
        var may2 = ts_evt.BasicCache.GetCalenderDay(new DateTime(2031, 5, 2));
        Assert.Equal((false, true), (may2.IsHoliday, may2.IsSchoolHolidays));
        // May 3 has no holiday, no school holidays and no calendar row, so Calendar is null.
        var may3 = ts_evt.BasicCache.GetCalenderDay(new DateTime(2031, 5, 3));
        Assert.Equal((false, false, null), (may3.IsHoliday, may3.IsSchoolHolidays, may3.Calendar));
    }

    /// <summary>
    /// Traced: entry 1-4 and period 3-10 share days 3 and 4, giving 2; a manual count of 2 over 4
    /// days with 2 of them inside gives 2 x 2 / 4 = 1.
    /// </summary>
    [Theory]
    [InlineData(1, 4, null, 3, 10, 2.0)]   // two of the entry's days lie in the period
    [InlineData(1, 4, 2.0, 3, 10, 1.0)]    // a manual count of 2 days, spread over 4 days: half of it
    [InlineData(5, 6, 1.5, 1, 10, 1.5)]    // entry inside the period: the whole manual count
    [InlineData(1, 2, null, 5, 10, 0.0)]   // no shared day
    public void OverlappingDaysCountTheEntrysDaysInsideThePeriod(int startDay, int endDay, double? manual, int periodStart, int periodEnd, double expected)
    {
        // ManualDayCount, when set, is apportioned by the share of the entry's days that fall in
        // the period instead of counting the days themselves.
        var status = new ts_DataPersStatus
        {
            StartDate = new DateTime(2031, 3, startDay), EndDate = new DateTime(2031, 3, endDay), ManualDayCount = manual,
        };
        Assert.Equal(expected, status.GetOverlappingDaysByDateTimePeriode(new Zeitraum(new DateTime(2031, 3, periodStart), new DateTime(2031, 3, periodEnd))));
    }
}
