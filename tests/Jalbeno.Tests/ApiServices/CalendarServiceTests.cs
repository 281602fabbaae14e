/*
 * Checks CalendarService's status appointments against a schema of its own, which each test
 * instance drops, recreates with the JalbenoContext tables and drops again at the end. The test
 * seeds two persons and three absences, then asks for two days for one of those persons. It checks
 * that one entry comes back for each requested date, that the day outside every absence has no
 * entry, and that the other day lists only that person's approved absence.
 */
using Jalbeno.AppServer.Calendar;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.DataTypes.Enums;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.ApiServices;

/// <summary>The calendar's status appointments (api/CalendarAppointments/my-status) over a schema of their own.</summary>
public class CalendarServiceTests : IAsyncLifetime
{
    /// <summary>
    /// The name differs from the workflow fixture's schema, and this schema is dropped with CASCADE
    /// before and after each test.
    /// </summary>
    const string Schema = "jalbeno_test_api_calendar";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// One options instance serves both the seeding context and the reading context, so both work
    /// in the test schema, which comes first on the search path.
    /// </summary>
    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    public async Task InitializeAsync()
    {
        // Dropping first means each test starts from an empty schema even if an earlier run left
        // one behind.
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        await ctx.EnsureJalbenoSchemaAsync();
    }

    public Task DisposeAsync() => ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");

    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }

    [Fact]
    public async Task EachDateListsTheStatusesOfThePersonOnItButNoCanceledOnesNorThoseOfOthers()
    {
        // Assigned inside the seeding block and used after that context is disposed.
        int personId;
        await using (var ctx = new JalbenoContext(_options))
        {
            var status = new ActivityStatus { Name = "a", PrintName = "a" };
            var castStatus = new CastStatus { Name = "a" };
            var salutation = new Salutation { Name = "Frau" };
            var yearClose = new YearCloseType { Name = "Jahr" };
            var vacation = new ShiftType { Name = "Urlaub", TimeAccount = new TimeAccount { Name = "Urlaub", YearCloseType = yearClose } };
            var ill = new ShiftType { Name = "Krank", TimeAccount = new TimeAccount { Name = "Krank", YearCloseType = yearClose } };
            ctx.AddRange(status, castStatus, salutation, vacation, ill);
            await ctx.SaveChangesAsync();
            var group = new OwnerGroup { Name = "Haus", DefaultActivityStatusId = status.ActivityStatusId, DefaultPerformanceCastStatusId = castStatus.CastStatusId };
            ctx.Add(group);
            await ctx.SaveChangesAsync();
            Person NewPerson(string name) => new() { FirstName = name, LastName = name, KeyName = name, MatchCode = name, CompanyName = "", SalutationId = salutation.SalutationId, OwnerGroupId = group.OwnerGroupId };
            var rita = NewPerson("reger");
            var other = NewPerson("other");
            ctx.AddRange(rita, other);
            await ctx.SaveChangesAsync();
            // Every status lies in the same month, with fromDay and toDay as its first and last
            // day.
            PersonStatus NewStatus(Person p, ShiftType type, int fromDay, int toDay, eStatusStatus approval) =>
                new() { PersonId = p.PersonId, ShiftTypeId = type.ShiftTypeId, StartDate = new DateOnly(2026, 3, fromDay), EndDate = new DateOnly(2026, 3, toDay), ApprovalStatus = approval };
            // The first person has an approved vacation over days 2 to 4 and a canceled illness on
            // day 3; the other person has an approved illness on day 3. Day 1 falls in none of
            // them, while day 3 falls in all three.
            ctx.AddRange(NewStatus(rita, vacation, 2, 4, eStatusStatus.approved),
                NewStatus(rita, ill, 3, 3, eStatusStatus.canceled),
                NewStatus(other, ill, 3, 3, eStatusStatus.approved));
            await ctx.SaveChangesAsync();
            personId = rita.PersonId;
        }

        // A fresh context for the read, so nothing comes from the seeding context's tracked
        // entities.
        await using var read = new JalbenoContext(_options);
        var result = await new CalendarService(read, null!, null!).GetCalendarAppointmentsFromPersonStatusForDatesAndPerson(
            [new DateOnly(2026, 3, 1), new DateOnly(2026, 3, 3)], Absents.PersonId.NewPersonId(personId));

        // One entry per requested date, in the order requested.
        Assert.Equal([new DateOnly(2026, 3, 1), new DateOnly(2026, 3, 3)], result.Select(r => r.Item1));
        // Day 1 lies outside every status, so it has no appointments.
        Assert.Empty(result[0].Item2);
        // On day 3 only the vacation remains: the canceled illness and the other person's illness
        // are left out, and the title is the shift type's name.
        var appointment = Assert.Single(result[1].Item2);
        Assert.Equal("Urlaub", appointment.Titel);
        Assert.Equal(CalendarService.eCalendarAppointmentSource.PersonStatus, appointment.Source);
    }
}
