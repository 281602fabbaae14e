/*
 * Creates a schema holding one rehearsal from 19:00 to 22:00 on a stage 60 travel minutes away,
 * plus a role in journey group 1. It then asks the cast code for that role's duty times at the
 * activity and checks the departure and arrival times. The fixture lets the context create the
 * tables and then drops every foreign key, so rows can be inserted without the rows they
 * reference. It saves the master rows first so their generated ids can go into the activity, and
 * exposes the activity and role ids to the test, which opens its own context on the same options.
 */
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.DataTypes.Enums;
using LazyCache;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using Npgsql;
using Xunit;

namespace Jalbeno.Tests.Data;

/// <summary>
/// A schema of its own: a rehearsal 19:00-22:00 on a tour stage 60 minutes away, and a role of a journey group.
/// </summary>
public sealed class CastTravelTestDatabase : IAsyncLifetime
{
    const string Schema = "jalbeno_test_cast_travel";

    /// <summary>
    /// The JALBENO_TEST_DB environment variable, when it is set, replaces the default connection
    /// string.
    /// </summary>
    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB")
                                    ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The search path sends unqualified table names to this schema first and to public after it.
    /// </summary>
    public DbContextOptions<JalbenoContext> Options { get; } =
        new DbContextOptionsBuilder<JalbenoContext>().UseNpgsql($"{Server};Search Path={Schema},public").Options;

    public int ActivityId, RoleId;

    public async Task InitializeAsync()
    {
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        await using var ctx = new JalbenoContext(Options);
        await ctx.EnsureJalbenoSchemaAsync();
        // This PL/pgSQL block loops over every foreign key constraint in the schema and drops it.
        // As a result, the role's journey group 1 and the activity's other references need no rows
        // of their own.
        await ExecuteAsync($"""
            DO $$ DECLARE r record; BEGIN
              FOR r IN SELECT c.conrelid::regclass AS t, c.conname FROM pg_constraint c JOIN pg_namespace n ON n.oid = c.connamespace
                       WHERE n.nspname = '{Schema}' AND c.contype = 'f' LOOP
                EXECUTE format('ALTER TABLE %s DROP CONSTRAINT %I', r.t, r.conname);
              END LOOP;
            END $$;
            """);
        var production = new Production { Title = "Tosca" };
        var tour = new Location { Name = "Gastspiel", ShortName = "GS", NameEn = "", ShortNameEn = "", FontFormatString = "", Locality = 1, TravelMinutes = 60 };
        var type = new ActivityType { Name = "Probe", ShortName = "P", PrintName = "P", ShortPrintName = "P", NameEn = "", ShortNameEn = "", Category = ActivityTypeCategory.Rehearsal };
        var status = new ActivityStatus { Name = "fest", PrintName = "fest" };
        var role = new Role { Name = "Tosca", ShortName = "To", JourneyGroupId = 1 };
        ctx.AddRange(production, tour, type, status, role);
        // The rows are saved before the activity is built, because the activity needs the ids the
        // database generated for them.
        await ctx.SaveChangesAsync();
        var activity = new Activity
        {
            ProductionId = production.ProductionId, LocationId = tour.LocationId, ActivityTypeId = type.ActivityTypeId, ActivityStatusId = status.ActivityStatusId,
            Date = new DateOnly(2026, 3, 16), StartTime = new DateTime(2026, 3, 16, 19, 0, 0), EndTime = new DateTime(2026, 3, 16, 22, 0, 0),
            ArtisticNote = "", TechnicalNote = "",
        };
        ctx.Add(activity);
        await ctx.SaveChangesAsync();
        (ActivityId, RoleId) = (activity.ActivityId, role.RoleId);
    }

    /// <summary>
    /// CASCADE removes the tables together with the schema.
    /// </summary>
    public Task DisposeAsync() => ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");

    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }
}

public class CastTravelTests(CastTravelTestDatabase db) : IClassFixture<CastTravelTestDatabase>
{
    [Fact]
    public void ReturnTravelFollowsTheEndOfTheActivity()
    {
        using var ctx = new JalbenoContext(db.Options);
        // IgnoreQueryFilters reads the rows regardless of any global query filters the context
        // applies.
        var activity = ctx.Activities.IgnoreQueryFilters().Single(a => a.ActivityId == db.ActivityId);
        var role = ctx.Roles.IgnoreQueryFilters().Single(r => r.RoleId == db.RoleId);
        var rules = new CastRuleManager(ctx, new CachingService(), NullLogger<CastRuleManager>.Instance);

        var times = Cast.GetCastTimes(ctx, rules, activity, role, 0);

        // Departure is the 19:00 start minus the stage's 60 travel minutes, giving 18:00. Arrival
        // is the 22:00 end plus 60 minutes, giving 23:00.
        Assert.Contains(times, t => t.Reason == DutyTimeReason.DepartureTime && t.Time == new DateTime(2026, 3, 16, 18, 0, 0));
        Assert.Contains(times, t => t.Reason == DutyTimeReason.ArrivalTime && t.Time == new DateTime(2026, 3, 16, 23, 0, 0));
    }
}
