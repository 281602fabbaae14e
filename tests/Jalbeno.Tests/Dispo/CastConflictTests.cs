/*
 * Builds a schema through the EF model and drops its foreign keys, so the seed needs only the rows
 * it uses. It then adds five rehearsals with person 1 cast in each and stores rest-period
 * settings. The tests read one cast through the legacy classes and pass it to
 * CastService.GetUnsavableCasts. They check an overlap on the same day, a free day a week later
 * and a tour stage rest period. The fixture sets the global ts_evt connection and the DispoTools
 * cache, and resets both when it is disposed.
 */
using Jalbeno.Core;
using Jalbeno.Core.History;
using Jalbeno.Core.Management.Options;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework;
using Jalbeno.Tests.DataClasses;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Xunit;
using LegacyCast = Jalbeno.DataClasses.Dispo.ts_DataCast;
using LegacyCasts = Jalbeno.DataClasses.Dispo.ts_DataCast_C;

namespace Jalbeno.Tests.Dispo;

/// <summary>
/// A schema of its own for the cast checks: person 1 cast in a rehearsal 10-14, in a rehearsal 13-16 the same day and in
/// one a week later (2026-03-02 and 03-09), and in rehearsals 10-12 and 14-16 on a tour stage (03-16).
/// </summary>
public sealed class DispoCastTestDatabase : IAsyncLifetime
{
    /// <summary>
    /// The same name is used for the EF search path, the legacy connection and the SQL.
    /// </summary>
    const string Schema = "jalbeno_test_dispo_cast";

    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// Unqualified names resolve in the test schema first, then in public.
    /// </summary>
    readonly DbContextOptions<JalbenoContext> _options =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    /// <summary>
    /// CastIds of the seeded casts, filled by InitializeAsync and used by the tests to read their
    /// cast.
    /// </summary>
    public int Morning, Overlapping, NextWeek, TourAfternoon;
    public TsDBA Connection { get; } = new($"{Server};Search Path={Schema}");

    public async Task InitializeAsync()
    {
        // This connection has no search path, so the SQL names the schema explicitly.
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(_options);
        await ctx.EnsureJalbenoSchemaAsync();
        // Dropping every foreign key in the schema lets the casts refer to person 1, which has no
        // row.
        await ExecuteAsync($"""
            DO $$ DECLARE r record; BEGIN
              FOR r IN SELECT c.conrelid::regclass AS t, c.conname FROM pg_constraint c JOIN pg_namespace n ON n.oid = c.connamespace
                       WHERE n.nspname = '{Schema}' AND c.contype = 'f' LOOP
                EXECUTE format('ALTER TABLE %s DROP CONSTRAINT %I', r.t, r.conname);
              END LOOP;
            END $$;
            """);
        var production = new Production { Title = "Tosca" };
        var location = new Location { Name = "Großes Haus", ShortName = "GH", NameEn = "", ShortNameEn = "", FontFormatString = "" };
        var type = new ActivityType { Name = "Probe", ShortName = "P", PrintName = "P", ShortPrintName = "P", NameEn = "", ShortNameEn = "", Category = Jalbeno.DataTypes.Enums.ActivityTypeCategory.Rehearsal };
        var status = new ActivityStatus { Name = "fest", PrintName = "fest" };
        var role = new Role { Name = "Tosca", ShortName = "To" };
        // Locality 1 marks the stage the tour rest-period test relies on.
        var tour = new Location { Name = "Gastspiel", ShortName = "GS", NameEn = "", ShortNameEn = "", FontFormatString = "", Locality = 1 };
        ctx.AddRange(production, location, tour, type, status, role);
        // Saving first gives the rows their generated ids, which NewActivity reads.
        await ctx.SaveChangesAsync();
        // Without a location the activity is placed on the main stage.
        Activity NewActivity(int day, int from, int to, Location? at = null) => new()
        {
            ProductionId = production.ProductionId, LocationId = (at ?? location).LocationId, ActivityTypeId = type.ActivityTypeId, ActivityStatusId = status.ActivityStatusId,
            Date = new DateOnly(2026, 3, day), StartTime = new DateTime(2026, 3, day, from, 0, 0), EndTime = new DateTime(2026, 3, day, to, 0, 0),
            ArtisticNote = "", TechnicalNote = "",
        };
        // Mar 2 10-14 and 13-16 overlap by an hour. Mar 9 13-16 stands alone. On the tour stage on
        // Mar 16, 10-12 and 14-16 are two hours apart.
        var activities = new[] { NewActivity(2, 10, 14), NewActivity(2, 13, 16), NewActivity(9, 13, 16), NewActivity(16, 10, 12, tour), NewActivity(16, 14, 16, tour) };
        ctx.AddRange(activities);
        await ctx.SaveChangesAsync();
        // The activities were saved first, so their ActivityIds are set here.
        var casts = activities.Select(a => new Cast { ActivityId = a.ActivityId, RoleId = role.RoleId, PersonId = 1 }).ToArray();
        ctx.AddRange(casts);
        await ctx.SaveChangesAsync();
        (Morning, Overlapping, NextWeek, TourAfternoon) = (casts[0].CastId, casts[1].CastId, casts[2].CastId, casts[4].CastId);
        // The setting below is stored after this line, so it goes into this schema.
        ts_evt.aktConnection = Connection;
        ts_evt.ClearCache();
        // The rest periods and the daily limit the check reads (stored, so that it needs not save its defaults; read afresh).
        new SettingsService().SetGlobalSetting(new DispositionSettings { RestPeriodBeforeRehearsalMinutes = 60, RestPeriodBeforeTourPerformanceMinutes = 240 });
        // Clearing DispoTools' cache makes the check reread the settings just stored.
        DispoTools.ClearCachedData();
    }

    public Task DisposeAsync()
    {
        // The global state is reset before the schema is dropped, so later fixtures do not read
        // from it.
        ts_evt.aktConnection = null;
        ts_evt.ClearCache();
        DispoTools.ClearCachedData();
        return ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");
    }

    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }

}

/// <summary>The cast conflict check an activity check runs (CastService.GetUnsavableCasts, the casts of the time range read from the database).</summary>
[Collection(nameof(TsEvtCollection))]
public class CastConflictTests : IClassFixture<DispoCastTestDatabase>
{
    readonly DispoCastTestDatabase _db;

    public CastConflictTests(DispoCastTestDatabase db)
    {
        _db = db;
        ts_evt.aktConnection = db.Connection;
    }

    /// <summary>
    /// Reads through the global connection; Single fails unless exactly one cast has the id.
    /// </summary>
    internal static LegacyCast Read(int castId) => new LegacyCasts(ts_evt.aktConnection, castId).Single();

    /// <summary>
    /// Each test gets a service built from new dependency objects.
    /// </summary>
    static CastService NewService() => new(new ActivityDepartmentInformationService(new ProductionDepartmentInformationService()), new HistoryService(new SettingsService()));

    [Fact]
    public void TheCastOverlappingAnotherCastOfThePersonIsReported()
    {
        // The 13-16 cast overlaps the 10-14 cast of the same person by an hour.
        var cast = Read(_db.Overlapping);

        var messages = NewService().GetUnsavableCasts(new[] { cast }, null, true, false);

        // One entry with one message is expected, a recommendation that still lets saving proceed.
        var message = Assert.Single(Assert.Single(messages).Value);
        Assert.Equal(MessageType.Recommended, message.Type);
        Assert.True(message.CanProceed);
    }

    [Fact]
    public void ACastAWeekLaterIsFree()
    {
        // No other cast of person 1 falls on Mar 9, so no entry is returned.
        Assert.Empty(NewService().GetUnsavableCasts(new[] { Read(_db.NextWeek) }, null, true, false));
    }

    [Fact]
    public void ACastTwoHoursAfterAnotherOnATourStageBreaksTheTourRestPeriod()
    {
        // The 14-16 cast starts two hours after 10-12 on the tour stage, short of the 240 minutes
        // stored for tour rest.
        var messages = NewService().GetUnsavableCasts(new[] { Read(_db.TourAfternoon) }, null, true, false);

        // The description begins with the 240 minutes written as 04:00h.
        Assert.StartsWith("04:00h ", Assert.Single(Assert.Single(messages).Value).Description);
    }
}
